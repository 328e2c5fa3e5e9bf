using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test screen with two immediate-mode buttons that capture the screen and share the saved image.
/// </summary>
public class Twitter : MonoBehaviour {

    void OnGUI()
    {
        if(GUI.Button(new Rect(100,100,100,100), "Twitter"))
        {
            Debug.Log("Twitter");
            StartCoroutine(ShareWithTwitter());
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "Instagram"))
        {
            Debug.Log("Instagram");
            StartCoroutine(ShareWithInstagram());
        }
    }

    /// <summary>
    /// The file is written only after the frame ends (on Android later still), so the old one is
    /// removed first and the new one waited for.
    /// </summary>
    IEnumerator CaptureNewScreenshot()
    {
        File.Delete(Application.persistentDataPath + "/bsscreen.png");
        // On device a bare filename is saved under persistentDataPath, which is why the checks
        // and reads of it use that folder.
        Application.CaptureScreenshot("bsscreen.png");
        while (!File.Exists(Application.persistentDataPath + "/bsscreen.png"))
            yield return null;
    }

    IEnumerator ShareWithTwitter()
    {
        yield return StartCoroutine(CaptureNewScreenshot());
        if (File.Exists(Application.persistentDataPath + "/bsscreen.png"))
        {
            Debug.Log("Screenshot exist");

            var image = new Texture2D(2, 2);
            byte[] fileData = File.ReadAllBytes(Application.persistentDataPath + "/bsscreen.png");
            image.LoadImage(fileData);
            SPShareUtility.TwitterShare("Twitter", image);
           
        }
        else
            Debug.Log("Screen not found");
    }

    IEnumerator ShareWithInstagram()
    {
        yield return StartCoroutine(CaptureNewScreenshot());
        if (File.Exists(Application.persistentDataPath + "/bsscreen.png"))
        {
            Debug.Log("Intagram screenshot exist");

            var image = new Texture2D(2, 2);
            byte[] fileData = File.ReadAllBytes(Application.persistentDataPath + "/bsscreen.png");
            image.LoadImage(fileData);
            SPInstagram.Instance.Share(image, "message");
        }
        else
            Debug.Log("Instagram screen not found");
    }

}
