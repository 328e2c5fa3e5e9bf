/*
 * Wraps PlayerPrefs reads and writes for the game's saved state: clothing flags and configs,
 * tutorial status, bonus timers, the mission, and counts of keys, shields, coins, cases and
 * boosters. Each Load method either reads its key or falls back to a fixed default, and each
 * Save/Load pair shares one key string, so renaming a key means changing both sides. Int arrays
 * are stored as '|'-joined strings through the private serializer pair, and at startup Init
 * registers default clothing keys for every character prefab.
 */
using UnityEngine;
using System;

public class SaveLoadData : MonoBehaviour {

	/// <summary>
	/// Runs once at startup without needing any scene object, through Unity's runtime-initialize
	/// attribute.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void Init()
	{
		SaveDefaultCloth();
	}

	#region SaveCloth
	private static void SaveDefaultCloth()
	{
		GameObject[] characters = Resources.LoadAll<GameObject>("Character");

		foreach(GameObject character in characters)
		{
			// Drops the first two characters of the prefab name, so a name shorter than two
			// characters would throw here; the keys are the stripped name followed by @0@0 through
			// @3@0.
			string characterName = character.name.Remove(0, 2);
			RegisterCloth(characterName + "@0" + "@0");
			RegisterCloth(characterName + "@1" + "@0");
			RegisterCloth(characterName + "@2" + "@0");
			RegisterCloth(characterName + "@3" + "@0");
		}

		// Releases the character prefabs that were loaded only to read their names.
		Resources.UnloadUnusedAssets();
	}

	public static void RegisterCloth(string key)
	{
		// A value already stored under the key is not reset to 1 on later launches.
		if(!PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key, 1);
		}
	}

    public static bool hasSavedDailyModiferTime
    {
        get
        {
            return PlayerPrefs.HasKey("NextDoubleDailyModiferTime");
        }
    }
	#endregion 

    public static void SaveTutorial()
    {
        PlayerPrefs.SetInt("TUTORIAL_PASSED", 1);
    }

    public static void DeletTutorial()
    {
        PlayerPrefs.DeleteKey("TUTORIAL_PASSED");
    }

    public static bool isTutorialPassed
    {
        get {
            return PlayerPrefs.HasKey("TUTORIAL_PASSED");
        }
    }

	#region Date
	/// <summary>
	/// Saved in the day.month.year hour:minute:second layout that the loader reads.
	/// </summary>
	public static void SaveDailyBonusTime(DateTime time)
	{
		PlayerPrefs.SetString("DailyBonusTime", time.ToString("dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
	}

	public static DateTime LoadDailyBonusTime()
	{
		if(PlayerPrefs.HasKey("DailyBonusTime"))
		{
			string date = PlayerPrefs.GetString("DailyBonusTime");
			
			// Splitting on '.', ' ' and ':' yields day, month, year, hour, minute, second, which
			// the constructor below takes in year, month, day order.
			string[] words = date.Split('.', ' ', ':');

			return new DateTime(Int32.Parse(words[2]), Int32.Parse(words[1]), Int32.Parse(words[0]), Int32.Parse(words[3]), Int32.Parse(words[4]), Int32.Parse(words[5]));
		}
		
		// With no saved time the current local time is returned.
		return DateTime.Now;
	}

	public static void SaveDoubleDailyModiferTime(DateTime nextDoubleCoinsTime)
	{
		// Saved in the month/day/year hour:minute:second layout that the loader reads.
		PlayerPrefs.SetString("NextDoubleDailyModiferTime", nextDoubleCoinsTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
	}

	public static DateTime LoadDoubleDailyModiferTime()
	{
		if(PlayerPrefs.HasKey("NextDoubleDailyModiferTime"))
		{
			string date = PlayerPrefs.GetString("NextDoubleDailyModiferTime");

			// Here the order is month/day/year, unlike the daily bonus parser.
			string[] words = date.Split('/', ' ', ':');
			
			return new DateTime(Int32.Parse(words[2]), Int32.Parse(words[0]), Int32.Parse(words[1]), Int32.Parse(words[3]), Int32.Parse(words[4]), Int32.Parse(words[5]));
		}
		
		return DateTime.Now;
	}
    
    public static void SaveDailyModifer(bool value)
    {
        PlayerPrefs.SetInt("DoubleDailyModifer", value ? 1 : 0);
    }

    public static bool LoadDailyModifer()
    {
        if(PlayerPrefs.HasKey("DoubleDailyModifer"))
        {
            // Any stored value other than 1 reads as false.
            return PlayerPrefs.GetInt("DoubleDailyModifer") == 1;
        }

        return false;
    }

	#endregion


	#region Cloth
	public static void SaveClothConfig(string key, int[] data)
	{
		// A null array leaves any config saved earlier untouched.
		if(data == null)
			return;

		PlayerPrefs.SetString(key, SerializationConfig(data));
	}

	public static int[] LoadClothConfig(string key)
	{
		string data = PlayerPrefs.GetString(key);

		// GetString returns an empty string for a missing key, so an unsaved config reads as four
		// zeros.
		if(data.Length == 0)
		{
			return new int[4];
		}

		return DeserializationConfig(data);
	}
	
	private static string SerializationConfig(int[] data)
	{
		string serialized = string.Empty;

		// {2, 0, 5} becomes "2|0|5|", with a separator after every value; an empty array gives an
		// empty string.
		foreach(int i in data)
		{
			serialized += i.ToString() + "|";
		}

		return serialized;
	}

	private static int[] DeserializationConfig(string data)
	{
		var list = new System.Collections.Generic.List<int>();
		
		foreach(string s in data.Split('|'))
		{
			// The trailing '|' leaves an empty last piece, skipped here; a piece that fails to
			// parse still adds 0, because TryParse sets val to 0.
			if(s == string.Empty)
				continue;
			int val;
			int.TryParse(s, out val);
			list.Add(val);
		}
		
		return list.ToArray();
	}
	#endregion Cloth

	public static void SaveMission(Mission mission)
	{
		// Layout is type as int, numeric indicator, then progress rounded to the nearest int, read
		// back in the same order by LoadMission.
		int[] data = new int[3];
		data[0] = (int)mission.GetMissionType();
		data[1] = mission.GetNumericIndicator();
		data[2] = Mathf.RoundToInt(mission.GetProgress());
		PlayerPrefs.SetString("mission", SerializationConfig(data));
	}

	public static Mission LoadMission()
	{
		if(PlayerPrefs.HasKey("mission"))
		{
			string data = PlayerPrefs.GetString("mission");
			int[] values = DeserializationConfig(data);

			// Type 0 maps to Collect and 1 to Run; any other value, or no saved mission, falls
			// through to a freshly generated one.
			if(values[0] == 0)
			{
				return new Mission(MissionType.Collect, values[1], values[2]);
			}

			if(values[0] == 1)
			{
				return new Mission(MissionType.Run, values[1], values[2]);
			}
		}

		return GenerateMissions.Generate();
	}

	public static void SaveKeyCount(int count)
	{

		Debug.Log("save key cnt " + count);
		PlayerPrefs.SetInt("key", count);
	}

	public static int LoadKeysCount()
	{
		if(PlayerPrefs.HasKey("key"))
		{
			return PlayerPrefs.GetInt("key");
		}
		// With no saved count the player starts with 3 keys.
		return 3;
	}

	public static void SaveShieldCount(int count)
	{
		PlayerPrefs.SetInt("shield", count);
	}
	
	public static int LoadShieldCount()
	{
		if(PlayerPrefs.HasKey("shield"))
		{
			return PlayerPrefs.GetInt("shield");
		}
		return 0;
	}

	public static void SaveCoinsCount(int count)
	{
		PlayerPrefs.SetInt("coins", count);
	}
	
	public static int LoadCoinsCount()
	{
		if(PlayerPrefs.HasKey("coins"))
		{
			return PlayerPrefs.GetInt("coins");
		}
		return 0;
	}

	public static void SaveMaxDistance(float value)
	{
		PlayerPrefs.SetFloat("maxdistance", value);
	}
	
	public static float LoadMaxDistance()
	{
		if(PlayerPrefs.HasKey("maxdistance"))
		{
			var value = PlayerPrefs.GetFloat("maxdistance");
			Debug.Log("Load distance " + value);
			return value;
		}
		Debug.Log("Load distance 0");	
		return 0;
	}

	public static void SaveCasesCount(int count)
	{
		PlayerPrefs.SetInt("case", count);
	}
	
	public static int LoadCasesCount()
	{
		if(PlayerPrefs.HasKey("case"))
		{
			return PlayerPrefs.GetInt("case");
		}
		return 0;
	}

	public static void SaveBoosters(int[] times)
	{
		// Expects at least three entries, in magnet, modifier, shield order, the same order
		// LoadBoosters returns.
		PlayerPrefs.DeleteKey("BMagnet");
		PlayerPrefs.SetInt("BMagnet", times[0]);
		
		PlayerPrefs.DeleteKey("BModifier");
		PlayerPrefs.SetInt("BModifier", times[1]);
		
		PlayerPrefs.DeleteKey("BShield");
		PlayerPrefs.SetInt("BShield", times[2]);
	}
	
	public static int[] LoadBoosters()
	{
		int[] boosters = new int[3];
		
		if(PlayerPrefs.HasKey("BMagnet"))
		{
			boosters[0] = PlayerPrefs.GetInt("BMagnet");
		}
		else
		{
			// Each booster missing from storage defaults to 5.
			boosters[0] = 5;
		}
		
		if(PlayerPrefs.HasKey("BModifier"))
		{
			boosters[1] = PlayerPrefs.GetInt("BModifier");
		}
		else
		{
			boosters[1] = 5;
		}
		
		if(PlayerPrefs.HasKey("BShield"))
		{
			boosters[2] = PlayerPrefs.GetInt("BShield");
		}
		else
		{
			boosters[2] = 5;
		}
		
		return boosters;
	}
}
