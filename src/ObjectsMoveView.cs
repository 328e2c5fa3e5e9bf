using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu carousel: every character of Resources/Character in its saved clothes, one of them
/// current and shown. The current index is kept in PlayerPrefs "CURRENT_CHAR_INDEX".
/// </summary>
public class ObjectsMoveView : MonoBehaviour
{
    private static ObjectsMoveView _instance;
    public static ObjectsMoveView instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ObjectsMoveView>();
            }
            return _instance;
        }
    }

    private List<GameObject> characters = new List<GameObject>();

    private int currentIndex;

    void Start()
    {
        currentIndex = PlayerPrefs.GetInt("CURRENT_CHAR_INDEX");
        Reload();
    }

    /// <summary>
    /// Builds the characters again from their saved clothes, which drops a preview.
    /// </summary>
    public void Reload()
    {
        foreach (GameObject character in characters)
        {
            character.SetActive(false);
            Destroy(character);
        }
        characters.Clear();

        foreach (GameObject prefab in Resources.LoadAll<GameObject>("Character"))
        {
            GameObject character = BuildCharacter.BuildCharacterWithConfig(prefab, SaveLoadData.LoadClothConfig(prefab.name), gameObject.layer, !prefab.name.Contains("Kristina"));
            character.transform.SetParent(transform, false);
            characters.Add(character);
        }

        MoveTo(currentIndex);
    }

    public void MoveTo(int index)
    {
        currentIndex = index;

        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].SetActive(i == currentIndex);
        }

        PlayerPrefs.SetInt("CURRENT_CHAR_INDEX", currentIndex);
        Selector.instance.Select(characters[currentIndex]);
    }

    public void MoveNext()
    {
        MoveTo((currentIndex + 1) % characters.Count);
    }

    public void MovePrev()
    {
        MoveTo((currentIndex + characters.Count - 1) % characters.Count);
    }

    /// <summary>
    /// The current character puts its phone away; the run starts 1.2 s later.
    /// </summary>
    public void HardSetRemovePhone()
    {
        characters[currentIndex].GetComponent<Animator>().Play("RemovePhone", 0, 0f);
    }
}
