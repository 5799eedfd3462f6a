/*
 * Saves a screenshot as a PNG in the game's data folder when ScreenShot is invoked.
 */
using UnityEngine;

public class CapTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    void ScreenShot()
    {
        Application.CaptureScreenshot(Application.dataPath + "/screenshotz.png");
    }

}
