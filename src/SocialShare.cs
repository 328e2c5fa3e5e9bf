/*
 * Shares the last captured screenshot to Twitter, Instagram or Facebook with a caption naming the
 * selected character. Each Post method decodes the bytes held by ScreenShotMaker through
 * GetScreenShot and stops quietly when there are none. The caption comes from a property that
 * reads the current selection from Selector, trims it, and looks it up in that network's handle
 * table. The Instagram path also attaches a completion callback that only logs the outcome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialShare : MonoBehaviour
{
    public static string message = "Yeah!";

    /// <summary>
    /// Missing or empty bytes give a warning and null, which each Post method treats as nothing to
    /// share.
    /// </summary>
    static Texture2D GetScreenShot()
    {
        if (ScreenShotMaker.getLastScreenShotBytes != null && 
            ScreenShotMaker.getLastScreenShotBytes.Length > 0)
        {
            // The 2x2 size is only a placeholder, because LoadImage resizes the texture to the
            // decoded image.
            var image = new Texture2D(2, 2);
            image.LoadImage(ScreenShotMaker.getLastScreenShotBytes);
            return image;
        }
        Debug.LogWarning("Image data is empty");
        return null;
    }

    public static void PostScreenWithTwitter()
    {
        var image = GetScreenShot();
        if (image != null)
            SPShareUtility.TwitterShare(getTweetMsg, image);
    }

    public static void PostScreenWithInstagram()
    {
        // Removing before adding keeps the handler attached once however often this is called,
        // since removing a handler that is not attached does nothing.
        SPInstagram.OnPostingCompleteAction -= OnPostingComplitleAction;
        SPInstagram.OnPostingCompleteAction += OnPostingComplitleAction;
        var image = GetScreenShot();
        if (image != null)
        {
            SPInstagram.Instance.Share(image, getIMsg);
        }
    }

    public static void PostWithFacebook()
    {
        var image = GetScreenShot();
        if (image != null)
        {
            SPShareUtility.FacebookShare(getFBMsg, image);
        }
    }

    /// <summary>
    /// Only Success and NO_APPLICATION_INSTALLED are logged; any other result passes silently.
    /// </summary>
    private static void OnPostingComplitleAction(InstagramPostResult result)
    {
        if (result == InstagramPostResult.Success)
            Debug.Log("SUCCESS");
        else if (result == InstagramPostResult.NO_APPLICATION_INSTALLED)
            Debug.Log("Not installed");
    }

 

    /// <summary>
    /// Rebuilt on every read from the current selection. For example, a selected name of
    /// "xxNova(Clone)" loses its first two characters and the "(Clone)" suffix, becoming "Nova",
    /// which maps to the first Facebook handle. A name shorter than two characters makes Remove
    /// throw.
    /// </summary>
    public static string getFBMsg
    {
        get
        {

            var name = Selector.instance.GetNameSelected();
            name = name.Remove(0, 2);
            name = name.Replace("(Clone)", String.Empty);
            return "Я играю за " + getFbName(name) + " в игру #EldaRelRunner   Кем играешь ты?";
        }

     
    }

    /// <summary>
    /// Entries follow the order in which getFbName indexes them, so reordering them changes which
    /// character gets which handle.
    /// </summary>
    static string[] arrNamesSend = { "@novamusic",
                                                            "@orbitofficial",
                                                             "@embermusik",
                                                             "@fenwickmusic",
                                                             "@rowanlabel",
                                                             "@tallowlabel",
                                                             "#MARLOWMIX",
                                                             "@lenavalelabel"};

    /// <summary>
    /// Matches the trimmed name exactly, case included. Any name not listed yields an empty string,
    /// so the caption goes out without a handle.
    /// </summary>
    public static string getFbName(string name)
    {
        switch (name)
        {
            case "Nova":
                return arrNamesSend[0];
               
            case "Orbit":
                return arrNamesSend[1];
               
            case "Ember":
                return arrNamesSend[2];
               
            case "Jay Fenwick":
                return arrNamesSend[3];
               
            case "Rowan":
                return arrNamesSend[4];
               
            case "Tallow":
                return arrNamesSend[5];
               
            case "Marlow":
                return arrNamesSend[6];
               
            case "Lena Vale":
                return arrNamesSend[7];
               
            default:
                return string.Empty;
               
        }
    }

    /// <summary>
    /// Uses the same trimming as getFBMsg but looks up the Instagram table. It also inserts %23,
    /// the percent-encoded form of '#', before the tag.
    /// </summary>
    public static string getIMsg
    {
        get
        {

            var name = Selector.instance.GetNameSelected();
            name = name.Remove(0, 2);
            name = name.Replace("(Clone)", String.Empty);
            return "Я играю за " + getIName(name) + " в игру %23#EldaRelRunner   Кем играешь ты?";
        }


    }

    /// <summary>
    /// Indexed by getIName in the same character order as the Facebook table.
    /// </summary>
    static string[] arrNamesISend = {"@nova_official","@orbit_sound","@ember77","@jayfenwick","@rowan_official",
                                        "@tallow_label","@marlowmix","@lena_vale"};

    /// <summary>
    /// Performs the same lookup as getFbName against the Instagram handles; unknown names give an
    /// empty string.
    /// </summary>
    public static string getIName(string name)
    {
        switch (name)
        {
            case "Nova":
                return arrNamesISend[0];
            case "Orbit":
                return arrNamesISend[1];
            case "Ember":
                return arrNamesISend[2];
            case "Jay Fenwick":
                return arrNamesISend[3];
            case "Rowan":
                return arrNamesISend[4];
            case "Tallow":
                return arrNamesISend[5];
            case "Marlow":
                return arrNamesISend[6];
            case "Lena Vale":
                return arrNamesISend[7];
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Builds the same trimming and caption as getFBMsg, using the Twitter handles.
    /// </summary>
    public static string getTweetMsg
    {
        get
        {

            var name = Selector.instance.GetNameSelected();
            name = name.Remove(0, 2);
            name = name.Replace("(Clone)", String.Empty);
            return "Я играю за " + getTwitterName(name) + " в игру #EldaRelRunner   Кем играешь ты?";
        }


    }

    /// <summary>
    /// Twitter handles, indexed by getTwitterName in the shared character order.
    /// </summary>
    static string[] arrNamesT = {"@NovaOfficial","@Orbit_Sound","@ember77","@jayfenwick",
                                    "@rowan_label","#TALLOW","#MARLOWMIX","@Lena_Vale"};

    public static string getTwitterName(string name)
    {
        switch (name)
        {
            case "Nova":
                return arrNamesT[0];
                
            case "Orbit":
                return arrNamesT[1];
            
            case "Ember":
                return arrNamesT[2];
           
            case "Jay Fenwick":
                return arrNamesT[3];
           
            case "Rowan":
                return arrNamesT[4];
                
            case "Tallow":
                return arrNamesT[5];
              
            case "Marlow":
                return arrNamesT[6];
               
            case "Lena Vale":
                return arrNamesT[7];
               
            default:
                return string.Empty;
               
        }
    }
}
