/*
 * Static loaders that pull prefabs from Resources folders: two build a map from every
 * CategoryClothing value to all prefabs under Cloth/<value> or FemaleCloth/<value>, and one loads
 * a single prefab under Character/.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadGameResources : MonoBehaviour {

	public static Dictionary<CategoryClothing, GameObject[]> LoadCloth()
	{
		Dictionary<CategoryClothing, GameObject[]> dict = new Dictionary<CategoryClothing, GameObject[]>();

		foreach(CategoryClothing resCategory in System.Enum.GetValues(typeof(CategoryClothing)))
		{
			// Each enum value gets its own entry, which is an empty array when its folder holds
			// nothing.
			dict.Add(resCategory, Resources.LoadAll<GameObject>("Cloth/" + resCategory.ToString()));
		}

		return dict;
	}

	public static Dictionary<CategoryClothing, GameObject[]> LoadFemaleCloth()
	{
		Dictionary<CategoryClothing, GameObject[]> dict = new Dictionary<CategoryClothing, GameObject[]>();

		foreach(CategoryClothing resCategory in System.Enum.GetValues(typeof(CategoryClothing)))
		{
			dict.Add(resCategory, Resources.LoadAll<GameObject>("FemaleCloth/" + resCategory.ToString()));
		}

		return dict;
	}

	public static GameObject LoadCharacter(string characterName)
	{
		return Resources.Load<GameObject>("Character/" + characterName);
	}
}
