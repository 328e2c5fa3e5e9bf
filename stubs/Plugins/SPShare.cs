// Stand-in for the share plugins (Twitter, Facebook, Instagram), written from the game's calls: a
// post is handed on by writing its picture and its text into the folder "Shared" under the
// persistent data folder; Instagram reports its result.
using System;
using System.IO;
using UnityEngine;

public enum InstagramPostResult
{
    Success,
    UserCancelled,
    NO_APPLICATION_INSTALLED
}

public static class SPShareUtility
{
    public static void TwitterShare(string status, Texture2D texture) { Post("Twitter", status, texture); }
    public static void FacebookShare(string message, Texture2D texture) { Post("Facebook", message, texture); }

    internal static void Post(string network, string text, Texture2D texture)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Shared");
        Directory.CreateDirectory(folder);
        string name = network + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
        File.WriteAllBytes(Path.Combine(folder, name + ".png"), texture.EncodeToPNG());
        File.WriteAllText(Path.Combine(folder, name + ".txt"), text);
        Debug.Log("[Share] posted to " + network + ": " + text);
    }
}

public class SPInstagram
{
    public static event Action<InstagramPostResult> OnPostingCompleteAction;

    static readonly SPInstagram instance = new SPInstagram();
    public static SPInstagram Instance { get { return instance; } }

    public void Share(Texture2D texture, string message)
    {
        SPShareUtility.Post("Instagram", message, texture);
        OnPostingCompleteAction?.Invoke(InstagramPostResult.Success);
    }
}
