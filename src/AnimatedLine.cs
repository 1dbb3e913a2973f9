/*
 * Draws a two-point line between two transforms with a scrolling, tiled texture, in edit mode too.
 * The first Update initializes. After that, each frame refreshes a private material copy, advances
 * a wrapped offset in animationTime, and pushes positions, widths, gradient and material into a
 * LineRenderer it finds or adds.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class AnimatedLine : MonoBehaviour
{
    public Transform start;
    public Transform end;

    public float speed = 1;
    public float startThickness = 1;
    public float endThickness = 1;
    public float tiling = 1;

    public Gradient usingColor;

    public Material sourceMaterial;
    Material usingMaterial;
    LineRenderer line;

    float animationTime;

    bool initialized;

    void Initialize()
    {
        line = gameObject.GetComponent<LineRenderer>();
        UpdateMaterial();
        ManageLine();
        ManageAnimation();
        initialized = true;
    }

    void Update()
    {
        if (!initialized)
        {
            Initialize();
        }
        UpdateMaterial();
        ManageAnimation();
        ManageLine();
    }

    public void ManageAnimation()
    {
        // Time decreases so the texture scrolls along the line; e.g. 0.05 minus 0.1 gives -0.05,
        // which the add below wraps to 0.95.
        animationTime -= Time.deltaTime * speed;
        if (animationTime > 1)
        {
            // This is reached only with negative speed, and it pulls the offset back under 1.
            animationTime %= 1;
        }
        if (animationTime < 0)
        {
            animationTime++;
        }
    }

    public void UpdateMaterial()
    {
        if (usingMaterial == null)
        {
            // The material is copied once, so each line's scale and offset leave the shared source
            // asset unchanged.
            usingMaterial = new Material(sourceMaterial);
        }
        // Repeats grow with line length; tiling 1 over 10 units gives 1.3 repeats.
        usingMaterial.SetTextureScale("_MainTex", new Vector2(tiling * 0.13f * Vector3.Distance(start.position, end.position), 1));
        usingMaterial.SetTextureOffset("_MainTex", new Vector2(animationTime, 0));
    }

    public void ManageLine()
    {
        // An added renderer gets shadows off and two positions; a found one keeps its own settings
        // apart from those set below.
        if (gameObject.GetComponent<LineRenderer>() == null && line == null)
        {
            line = gameObject.AddComponent<LineRenderer>();
            line.shadowCastingMode = ShadowCastingMode.Off;
            line.receiveShadows = false;
            line.positionCount = 2;
            line.SetPosition(0, start.position);
            line.SetPosition(1, end.position);
        }
        else if (line == null)
        {
            line = gameObject.GetComponent<LineRenderer>();
        }
        if (line != null)
        {
            line.SetPosition(0, start.position);
            line.SetPosition(1, end.position);
            line.material = usingMaterial;
            line.startWidth = startThickness;
            line.endWidth = endThickness;
            line.colorGradient = usingColor;
        }
    }
}
