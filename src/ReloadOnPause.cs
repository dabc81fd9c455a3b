/*
 * When the application resumes from a pause, reloads the first scene in the build. If
 * mustReloadOnPause was cleared, that one resume is skipped and the flag set back.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class ReloadOnPause : MonoBehaviour
{
    static public bool mustReloadOnPause = true;

    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            if (mustReloadOnPause)
            {
                SceneManager.LoadScene(0);
            }
            else
            {
                mustReloadOnPause = true;
            }
        }
    }

}
