using UnityEngine;

/// <summary>
/// Builds a character and dresses it: one item of each category, put on as a child of the
/// character.
/// </summary>
public static class BuildCharacter
{
    /// <summary>
    /// config holds the item index of each category, in CategoryClothing's order.
    /// </summary>
    public static GameObject BuildCharacterWithConfig(GameObject prefab, int[] config, int layer, bool male)
    {
        GameObject character = Object.Instantiate(prefab);
        character.layer = layer;

        // The cloth folders are loaded once for the four categories.
        var cloth = male ? LoadGameResources.LoadCloth() : LoadGameResources.LoadFemaleCloth();

        for (int category = 0; category < config.Length; category++)
        {
            PutOn(character, cloth[(CategoryClothing)category], config[category]);
        }

        return character;
    }

    public static GameObject[] GetItems(CategoryClothing category, bool male)
    {
        return (male ? LoadGameResources.LoadCloth() : LoadGameResources.LoadFemaleCloth())[category];
    }

    /// <summary>
    /// Takes off the item of that category that the character wears and puts on item id.
    /// </summary>
    public static void PutOn(GameObject character, CategoryClothing category, int id, bool male)
    {
        PutOn(character, GetItems(category, male), id);
    }

    /// <summary>
    /// items are the cloth prefabs of one category.
    /// </summary>
    private static void PutOn(GameObject character, GameObject[] items, int id)
    {
        foreach (Transform child in character.transform)
        {
            foreach (GameObject item in items)
            {
                if (child.name == item.name + "(Clone)")
                {
                    child.gameObject.SetActive(false);
                    Object.Destroy(child.gameObject);
                }
            }
        }

        GameObject cloth = Object.Instantiate(items[id]);
        cloth.transform.SetParent(character.transform, false);
        cloth.layer = character.layer;
    }
}
