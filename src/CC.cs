using UnityEngine;

/// <summary>
/// Dresses the character being customized, the selected one, and saves its clothes under the
/// name that a run loads them by ("0_Nova").
/// </summary>
public class CC : MonoBehaviour
{
    private GameObject configOf;
    private int[] config;

    public GameObject character
    {
        get { return Selector.instance.selectedObject; }
    }

    public string configName
    {
        get { return character.name.Replace("(Clone)", string.Empty); }
    }

    public bool isMale
    {
        get { return !character.name.Contains("Kristina"); }
    }

    /// <summary>
    /// What the character wears now, previews included; read from its saved config when it is
    /// another character than last time.
    /// </summary>
    public int[] GetConfig()
    {
        if (configOf != character)
        {
            configOf = character;
            config = SaveLoadData.LoadClothConfig(configName);
        }
        return config;
    }

    public void ApplyChangeTo(int category, int id)
    {
        GetConfig()[category] = id;
        BuildCharacter.PutOn(character, (CategoryClothing)category, id, isMale);
    }

    public void ApplyChangeAndSave(int category, int id)
    {
        ApplyChangeTo(category, id);

        int[] saved = SaveLoadData.LoadClothConfig(configName);
        saved[category] = id;
        SaveLoadData.SaveClothConfig(configName, saved);
    }
}
