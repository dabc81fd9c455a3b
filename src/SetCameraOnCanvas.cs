using UnityEngine;

public class SetCameraOnCanvas : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Points a screen-space camera canvas at the main camera.
        Canvas myCanvas = GetComponent<Canvas>();
        if (myCanvas != null)
        {
            myCanvas.worldCamera = Camera.main;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
