/*
 * Tests single-purpose scene components, one per test. Each test adds components under the
 * inactive root, sets their fields and calls Load to activate them. It then steps 0.1 s frames
 * with Run and checks the resulting state: colours, active flags, animator states, SceneManager's
 * active scene, line widths and CameraDevice's direction. Mark builds styled UI objects, and
 * Receiver records which overload a SendMessage call reached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class ComponentTests : SceneTest
{
    /// <summary>
    /// Uses the label as both the object name and the style label, and adds the UI component T that
    /// the style is applied to.
    /// </summary>
    StyleMarker Mark<T>(StyleMarker.ItemType type, string label) where T : Component
    {
        var marker = Add<StyleMarker>(label);
        marker.itemType = type;
        marker.styleLabel = label;
        marker.gameObject.AddComponent<T>();
        return marker;
    }

    [Fact]
    public void MarkedImageButtonAndTextTakeTheirStyle()
    {
        var styles = Add<StyleManager>("StyleManager");
        var red = new Color(1, 0, 0);
        var sprite = new Sprite();
        var font = new Font();
        var block = new ColorBlock { normalColor = new Color(0, 0, 1) };
        styles.styles.Add(new ImageStyle { styleLabel = "panel", styleColor = red, styleImage = sprite });
        styles.buttonStyles.Add(new ButtonStyle { styleLabel = "ok", buttonImageColor = red, buttonColorBlock = block });
        styles.textStyles.Add(new TextStyle { styleLabel = "title", styleColor = red, styleFont = font });
        var image = Mark<Image>(StyleMarker.ItemType.Image, "panel").GetComponent<Image>();
        // Gets an Image and then a Button, so one button style is checked against both the image
        // colour and the ColorBlock.
        var button = Mark<Image>(StyleMarker.ItemType.Button, "ok");
        button.gameObject.AddComponent<Button>();
        var text = Mark<Text>(StyleMarker.ItemType.Text, "title").GetComponent<Text>();
        Load();

        // The styles are checked only after one frame has run.
        Run(Step);
        Assert.Equal(red, image.color);
        Assert.Same(sprite, image.sprite);
        Assert.Equal(red, button.GetComponent<Image>().color);
        // ColorBlock is a struct, so this compares field values.
        Assert.Equal(block, button.GetComponent<Button>().colors);
        Assert.Equal(red, text.color);
        Assert.Same(font, text.font);
    }

    [Fact]
    public void LabelsAreFoundAndManagersGrouped()
    {
        var manager = Add<GeneralManager>("GeneralManager");
        var shown = Add<ContentLabel>("Shown");
        shown.label = "titulo";
        var hidden = Add<ContentLabel>("Hidden");
        hidden.label = "rodape";
        hidden.gameObject.SetActive(false);
        Load();

        Assert.Same(shown.gameObject, manager.GetLabelObject("titulo"));
        // The inactive ContentLabel is still expected to be found, and an unknown label gives
        // null.
        Assert.Same(hidden.gameObject, manager.GetLabelObject("rodape"));
        Assert.Null(manager.GetLabelObject("outro"));
        var other = Add("OtherManager");
        manager.AddToList(other);
        // AddToList is expected to move the object under the manager's transform.
        Assert.Same(manager.transform, other.transform.parent);
    }

    [Fact]
    public void ScenesChangeAtOnceOrAfterTheirDelay()
    {
        var goTo = Add<GoToScene>("GoTo");
        goTo.targetScene = "Menu";
        var transfer = Add<DelayedSceneTransfer>("Transfer");
        var door = Add<Animator>("Door", transfer.gameObject);
        door.gameObject.SetActive(false);
        var later = Add<ChangeScreenAfterStart>("Later");
        later.targetScene = "Creditos";
        later.delay = 5;
        Load();

        goTo.CallTargetScene();
        // GoToScene loads its target at once, with no frame stepped.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        transfer.GoToScene("Jogo");
        // The transfer is expected to switch its inactive child door on and play Door_Close right
        // away.
        Assert.True(door.gameObject.activeSelf);
        Assert.True(Plays(door, "Door_Close"));
        Run(1.9f);
        // After 19 frames (1.9 s) the scene is still Menu. After 2 more frames it is Jogo, so the
        // transfer's wait ends between 1.9 s and 2.1 s.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("Jogo", SceneManager.GetActiveScene().name);
        Run(3f);
        // Creditos arrives only after 51 frames in total (1.9 + 0.2 + 3 = 5.1 s). At 2.1 s the
        // scene was still Jogo, which fits the delay of 5.
        Assert.Equal("Creditos", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TogglesSwapTheirObjects()
    {
        GameObject a = Add("A"), b = Add("B");
        var pair = Add<ToggleGameObjects>("Pair");
        pair.onActivate.Add(a);
        pair.onDeactivate.Add(b);
        var single = Add<ToggleObject>("Single");
        single.target = b;
        var state = Add<SwitchMenuState>("State");
        var anim = Add<Animator>("Anim");
        state.onActivate.Add(a);
        state.onDeactivate.Add(b);
        state.animations.Add(new SwitchMenuState.AnimationSet { anim = anim, activateAnimation = "Abrir", deactivateAnimation = "Fechar" });
        Load();

        // Added objects start active, so the first Toggle leaves a on and switches b off.
        pair.Toggle();
        Assert.True(a.activeSelf && !b.activeSelf);
        // ToggleObject flips its target, so b goes from off back to on.
        single.Toggle();
        Assert.True(b.activeSelf);
        pair.Toggle();
        // The second Toggle reverses the first: a goes off, and b stays on.
        Assert.True(!a.activeSelf && b.activeSelf);

        Run(Step);
        // After one frame SwitchMenuState is expected in its off state, before any Toggle call: b
        // on, a off and Fechar playing.
        Assert.True(!a.activeSelf && b.activeSelf && Plays(anim, "Fechar"));
        state.Toggle();
        // Each Toggle flips isActive, swaps the two lists and plays the matching animation.
        Assert.True(a.activeSelf && !b.activeSelf && Plays(anim, "Abrir") && state.isActive);
        state.Toggle();
        Assert.True(!a.activeSelf && b.activeSelf && Plays(anim, "Fechar"));
    }

    [Fact]
    public void AnimationsPlayAtStartOnCallAndAfterTheirDelay()
    {
        var atStart = Add<AnimatorPlayAnimation>("AtStart");
        atStart.animationName = "Girar";
        atStart.gameObject.AddComponent<Animator>();
        var onCall = Add<PlayAnimation>("OnCall");
        onCall.animator = Add<Animator>("Called");
        onCall.animationName = "Pular";
        var delayed = Add<DelayedAnimationPlay>("Delayed");
        delayed.animationName = "Acenar";
        delayed.startDelay = 0.5f;
        delayed.gameObject.AddComponent<Animator>();
        var speed = Add<AnimationSpeedChanger>("Speed");
        speed.minimum = 0.5f;
        speed.maximum = 1.5f;
        speed.gameObject.AddComponent<Animator>();
        Load();

        // The first frame is expected to start Girar and to pick a speed in the 0.5 to 1.5 range.
        Run(Step);
        Assert.True(Plays(atStart.GetComponent<Animator>(), "Girar"));
        Assert.InRange(speed.GetComponent<Animator>().speed, 0.5f, 1.5f);
        onCall.PlayTargetAnimation();
        Assert.True(Plays(onCall.animator, "Pular"));
        // At 0.1 s the 0.5 s start delay has not passed.
        Assert.False(Plays(delayed.GetComponent<Animator>(), "Acenar"));
        Run(0.4f);
        // At 0.5 s, after 5 frames, Acenar is playing.
        Assert.True(Plays(delayed.GetComponent<Animator>(), "Acenar"));
    }

    [Fact]
    public void IdleVariationPlaysOneOfItsNamesAfterTheWaitAndStopsWhileDisabled()
    {
        var idle = Add<CallIdleAnimationVariate>("Idle");
        idle.variationNames = new List<string> { "Bocejar", "Espreguicar" };
        // Both bounds are 1. The test expects no variation at 1.0 s and one by 1.1 s.
        idle.waitTime = new Vector2(1, 1);
        var anim = idle.gameObject.AddComponent<Animator>();
        Load();

        Run(Step);
        Run(0.9f);
        Assert.DoesNotContain(idle.variationNames, name => Plays(anim, name));
        Run(Step);
        Assert.Contains(idle.variationNames, name => Plays(anim, name));

        anim.Play("Parado");
        idle.gameObject.SetActive(false);
        // While disabled for 2 s, no variation is expected to play. Right after re-enabling,
        // Parado is still playing, and a variation comes within 1 s.
        Run(2f);
        idle.gameObject.SetActive(true);
        Assert.True(Plays(anim, "Parado"));
        Run(1f);
        Assert.Contains(idle.variationNames, name => Plays(anim, name));
    }

    [Fact]
    public void AnimatedLineJoinsItsEndsAndScrollsItsTexture()
    {
        var line = Add<AnimatedLine>("Line");
        line.start = Add("Start").transform;
        line.end = Add("End").transform;
        line.end.position = new Vector3(10, 0, 0);
        line.startThickness = 2;
        line.endThickness = 3;
        line.sourceMaterial = new Material();
        var mesh = line.gameObject.AddComponent<MeshRenderer>();
        mesh.sharedMaterials = new[] { new Material() };
        line.gameObject.AddComponent<AlterRenderQueue>().value = 3000;
        Load();

        Run(Step);
        var renderer = line.GetComponent<LineRenderer>();
        // Start stays at the origin, so point 1 is the end's position.
        Assert.Equal(new Vector3(10, 0, 0), renderer.GetPosition(1));
        Assert.Equal((2f, 3f), (renderer.startWidth, renderer.endWidth));
        // The AlterRenderQueue value of 3000 is expected on the line's material and on the mesh's
        // own materials.
        Assert.Equal(3000, renderer.material.renderQueue);
        Assert.Equal(3000, mesh.materials[0].renderQueue);
        // Both values are checked to 4 decimal places.
        Assert.Equal(1.3f, renderer.material.GetTextureScale("_MainTex").x, 4);
        Assert.Equal(0.9f, renderer.material.GetTextureOffset("_MainTex").x, 4);

        line.end.position = new Vector3(20, 0, 0);
        Run(Step);
        Assert.Equal(new Vector3(20, 0, 0), renderer.GetPosition(1));
        // Moving the end from 10 to 20 units doubles the texture scale from 1.3 to 2.6.
        Assert.Equal(2.6f, renderer.material.GetTextureScale("_MainTex").x, 4);
    }

    [Fact]
    public void LightFlickersWithinItsRange()
    {
        var flicker = Add<LightFlicker>("Light");
        flicker.min = 0.2f;
        flicker.max = 0.4f;
        var light = flicker.gameObject.AddComponent<Light>();
        Load();

        var seen = new HashSet<float>();
        for (int i = 0; i < 10; i++)
        {
            Run(Step);
            Assert.InRange(light.intensity, 0.2f, 0.4f);
            seen.Add(light.intensity);
        }
        // Every one of the 10 frames stays inside 0.2 to 0.4, and more than one distinct value
        // shows that the light flickers.
        Assert.True(seen.Count > 1);
    }

    [Fact]
    public void SliderSetsTheVolume()
    {
        var change = Add<OnSlideChangeVolume>("Slider");
        change.audio = Add<AudioSource>("Music");
        var slider = change.gameObject.AddComponent<Slider>();
        slider.value = 0.3f;
        Load();

        // The volume is taken from the slider on load, with no call.
        Assert.Equal(0.3f, change.audio.volume);
        slider.value = 0.7f;
        // The stub Slider raises no event, so the handler is called directly.
        change.OnSliderChange();
        Assert.Equal(0.7f, change.audio.volume);
    }

    [Fact]
    public void ScrollMarkersFollowThePositionAndTheContentSize()
    {
        var limit = Add<ShowScrollRectLimit>("Scroll");
        var scroll = limit.gameObject.AddComponent<ScrollRect>();
        scroll.content = Add<RectTransform>("Content");
        scroll.content.sizeDelta = new Vector2(100, 2000);
        scroll.verticalNormalizedPosition = 1;
        limit.upperMarker = Add("Upper");
        limit.lowerMarker = Add("Lower");
        var toBottom = Add<ChangeScrollRectPosition>("ToBottom");
        toBottom.targetRect = scroll;
        Load();

        Run(Step);
        // Content is 2000 tall and the position is 1, the top, so only the lower marker is shown.
        Assert.True(!limit.upperMarker.activeSelf && limit.lowerMarker.activeSelf);
        scroll.verticalNormalizedPosition = 0.5f;
        Run(Step);
        Assert.True(limit.upperMarker.activeSelf && limit.lowerMarker.activeSelf);
        toBottom.ChangeValue();
        Run(Step);
        // ChangeValue is expected to move to the bottom, which hides only the lower marker.
        Assert.True(limit.upperMarker.activeSelf && !limit.lowerMarker.activeSelf);
        scroll.content.sizeDelta = new Vector2(100, 1000);
        Run(Step);
        // With content at 1000, both markers are expected hidden, even though the position was not
        // reset.
        Assert.True(!limit.upperMarker.activeSelf && !limit.lowerMarker.activeSelf);
    }

    [Fact]
    public void LayoutFollowsTextAndTargetPosition()
    {
        var size = Add<ContentMinSizeByText>("Size");
        size.layoutElement = size.gameObject.AddComponent<LayoutElement>();
        size.targetText = Add<Text>("Text");
        size.targetText.text = new string('a', 150);
        var target = Add<RectTransform>("Target");
        target.position = new Vector3(4, 5, 0);
        target.sizeDelta = new Vector2(100, 40);
        var copy = Add<InterfaceCopyPositio>("Copy");
        var self = copy.gameObject.AddComponent<RectTransform>();
        self.sizeDelta = new Vector2(60, 20);
        copy.targetRect = target;
        Load();

        Run(Step);
        // 150 characters of text are expected to give a minimum height of 210.
        Assert.Equal(210, size.layoutElement.minHeight);
        Assert.Equal(target.position, self.position);
        // 90 equals 100/2 + 60/2 + 10, and 40 equals 40/2 + 20/2 + 10. The edge distance is half
        // of the target's size, (50, 20).
        Assert.Equal(90, InterfaceMath.GetIdealDistanceX(target, self, 10));
        Assert.Equal(40, InterfaceMath.GetIdealDistanceY(target, self, 10));
        Assert.Equal(new Vector2(50, 20), InterfaceMath.GetEdgeDistance(target));
    }

    /// <summary>
    /// The two overloads let the test tell a string message from an int message by the type stored
    /// in got.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public object got;
        void Take(string text) => got = text;
        void Take(int number) => got = number;
    }

    [Fact]
    public void ClickSendsItsTextOrNumber()
    {
        var click = Add<OnClickSendMessage>("Click");
        click.target = Add("Target");
        var receiver = click.target.AddComponent<Receiver>();
        click.methodName = "Take";
        click.message = "12";
        Load();

        click.gameObject.SendMessage("OnMouseDown");
        Assert.Equal("12", receiver.got);
        click.isNumber = true;
        click.gameObject.SendMessage("OnMouseDown");
        // With isNumber set, the same "12" arrives as the int 12, so it reaches the int overload.
        Assert.Equal(12, receiver.got);
    }

    [Fact]
    public void ObjectTakesItsParentsName()
    {
        var parent = Add("Painel");
        var child = Add<ReceiveParentsName>("Filho", parent);
        Load();

        // Once loaded, the child is expected to take its parent's name.
        Assert.Equal("Painel", child.name);
    }

    [Fact]
    public void SwapGoesToTheFrontCameraAndBack()
    {
        var cam = Add<changecam>("ARCamera");
        Load();

        // The CameraDevice stub accepts a new direction only after Deinit. The first swap gives
        // the front camera and the second gives the back one.
        cam.swapcam();
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
        cam.swapcam();
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.GetCameraDirection());
    }
}
