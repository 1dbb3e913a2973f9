/*
 * Tests the menu controllers, the warning queue, the remembered input field and ClearFields.
 * BuildMenu sets Login as the start window and Profile as the window used when logged in. The
 * window tests step frames to check when a window shows, which animator state it plays, and how
 * GoToWindow swaps windows. BuildRemembered starts a fresh scene each time to act as a new app
 * start, so the remembered values must outlast the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    OnlineMenuController BuildMenu()
    {
        var menu = Add<OnlineMenuController>("Menu");
        menu.startDelay = 0.5f;
        menu.startLabel = "Login";
        menu.loggedStart = "Profile";
        return menu;
    }

    [Fact]
    public void MenuOpensTheStartWindowThenChangesWindow()
    {
        UserProfile.SetData(new UserData());
        var menu = BuildMenu();
        var login = AddWindow<DefaultMenuWindow>("Login");
        var profile = AddWindow<DefaultMenuWindow>("Profile");
        menu.windows.AddRange(new MenuWindow[] { login, profile });
        Load();
        // The list stays exactly these two windows after Load, with nothing added.
        Assert.Equal(new MenuWindow[] { login, profile }, menu.windows);

        Run(1.4f);
        // The login window is still hidden at 1.4 s and open by 1.6 s.
        Assert.False(login.gameObject.activeSelf);
        Run(0.2f);
        Assert.True(login.gameObject.activeSelf);
        Assert.True(Plays(login.animator, "RectOpen"));

        menu.GoToWindow("Profile");
        // GoToWindow first plays RectClose on the current window. After 1 s the old window is
        // hidden and the new one is open.
        Assert.True(Plays(login.animator, "RectClose"));
        Run(1f);
        Assert.False(login.gameObject.activeSelf);
        Assert.True(profile.gameObject.activeSelf);
        Assert.True(Plays(profile.animator, "RectOpen"));

        menu.GoToWindow("Login");
        // Asking twice in a row still ends with Login open and Profile hidden.
        menu.GoToWindow("Login");
        Run(1f);
        Assert.False(profile.gameObject.activeSelf);
        Assert.True(login.gameObject.activeSelf);
    }

    [Fact]
    public void DefaultControllerOpensItsStartWindow()
    {
        var menu = Add<DefaultMenuController>("Menu");
        menu.startDelay = 0.5f;
        menu.startLabel = "Login";
        var login = AddWindow<DefaultMenuWindow>("Login");
        Load();

        Run(1.6f);
        Assert.True(login.gameObject.activeSelf);
    }

    [Fact]
    public void LoggedInProfileStartsAtTheLoggedStart()
    {
        UserProfile.SetData(new UserData { userValues = { ["email"] = "ana@mail.com" } });
        BuildMenu();
        var login = AddWindow<DefaultMenuWindow>("Login");
        var profile = AddWindow<DefaultMenuWindow>("Profile");
        Load();

        Run(1.6f);
        // A profile that holds an email starts at loggedStart rather than startLabel.
        Assert.True(profile.gameObject.activeSelf);
        Assert.False(login.gameObject.activeSelf);
    }

    [Fact]
    public void WarningsAreShownOneAfterAnother()
    {
        var manager = Add<WarningManager>("WarningManager");
        manager.warningBoxAnimation = Add<Animator>("Box", manager.gameObject);
        manager.warningTextBox = Add<Text>("Text", manager.warningBoxAnimation.gameObject);
        Load();

        manager.DisplayWarning("primeiro", 1);
        manager.DisplaySign("segundo", 1);
        Run(Step);
        // DisplayWarning adds the "Aviso: " prefix, and DisplaySign shows its text unchanged.
        Assert.Equal("Aviso: primeiro", manager.warningTextBox.text);
        Assert.True(Plays(manager.warningBoxAnimation, "RectOpen"));
        Run(1f);
        Assert.True(Plays(manager.warningBoxAnimation, "RectClose"));
        Run(1f);
        // The box closes after about 1 s and is hidden by 2.1 s. Only then does the queued sign
        // appear.
        Assert.False(manager.warningBoxAnimation.gameObject.activeSelf);
        Run(Step);
        Assert.Equal("segundo", manager.warningTextBox.text);
        Assert.True(manager.warningBoxAnimation.gameObject.activeSelf);
    }

    RememberInputField BuildRemembered()
    {
        // Clears the engine loop and builds a new root, so each call acts like a new start of the
        // scene.
        NewScene();
        var remember = Add<RememberInputField>("Remember");
        remember.input = Add<InputField>("Email");
        remember.toggle = Add<Toggle>("Toggle");
        Load();
        return remember;
    }

    [Fact]
    public void RememberedFieldIsRestoredAtTheNextStartUntilUnticked()
    {
        var remember = BuildRemembered();
        Run(Step);
        remember.input.text = "ana@mail.com";
        remember.toggle.isOn = true;
        remember.SavePreferences();

        remember = BuildRemembered();
        Run(Step);
        Assert.Equal("ana@mail.com", remember.input.text);
        Assert.True(remember.toggle.isOn);
        remember.toggle.isOn = false;
        // Saving with the toggle off is expected to clear the remembered email at the next start.
        remember.SavePreferences();

        remember = BuildRemembered();
        Run(Step);
        Assert.Equal(string.Empty, remember.input.text);
        Assert.False(remember.toggle.isOn);
    }

    [Fact]
    public void FieldsAreFilledAndCleared()
    {
        var clear = Add<ClearFields>("Clear");
        clear.fields = new List<InputField> { Add<InputField>("Name"), Add<InputField>("Email") };
        Load();

        clear.fillRandomly();
        // Every field is expected to get the same fixed text.
        Assert.All(clear.fields, field => Assert.Equal("tiozin", field.text));
        clear.Clear();
        Assert.All(clear.fields, field => Assert.Equal(string.Empty, field.text));
    }
}
