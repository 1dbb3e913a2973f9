/*
 * Loads targetScene immediately whenever CallTargetScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToScene : MonoBehaviour
{
    public string targetScene;

    public void CallTargetScene() {
        SceneManager.LoadScene(targetScene);
    }
}
