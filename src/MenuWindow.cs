/*
 * One labelled menu panel that plays open and close animations named from animationPrefix plus a
 * suffix, e.g. "Rect" + "Open" = "RectOpen". Awake fills in a missing animator and content object
 * from its children and renames its GameObject to include the label. ChangeWindowIfSuceeded asks
 * the MenuController to switch to another window by label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuWindow : MonoBehaviour
{
    public string label;

    public GameObject content;

    protected bool isDebbuging;

    public Animator animator;
    [HideInInspector] public bool metTransferConditions = true;

    protected string openSuffix = "Open";
    protected string closeSuffix= "Close";

    [Tooltip("Result is gonna be 'prefix_Open or prefix_Close for animation Calls")]
    public string animationPrefix = "Rect";

    private void Awake()
    {
        if (animator == null)
        {
            animator = GetComponentInChildren<Animator>(true);
        }

        if (content == null)
        {
            var targets = GetComponentsInChildren<Transform>();

            foreach (Transform target in targets)
            {
                // Case-insensitive match over active children; the last one named content wins.
                if (target.gameObject.name.ToLower() == "content")
                {
                    content = target.gameObject;
                }
            }
        }

        this.gameObject.name = $"MenuWindow : {label}";
    }

    public string GetOpenAnimationName()
    {
        return $"{animationPrefix}{openSuffix}";
    }
    public string GetCloseAnimationName()
    {
        return $"{animationPrefix}{closeSuffix}";
    }

    public void OpenWindow()
    {
        animator.Play(GetOpenAnimationName());
    }
    public void CloseWindow()
    {
        animator.Play(GetCloseAnimationName());
    }

    public void ChangeWindowIfSuceeded(string nextWindow)
    {


        MenuController.instance.GoToWindow(nextWindow);
    }
}
