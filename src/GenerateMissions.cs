/*
 * Mission tracks a Collect or Run goal as a target number plus accumulated progress, and counts as
 * done once progress reaches the target. GenerateMissions.Generate picks a type at random. It sets
 * the new target 10% above the last one stored in PlayerPrefs for that type, or 500 when none is
 * stored, and saves the new target straight away.
 */
using UnityEngine;

[System.Serializable]
public class Mission
{
    MissionType type;
    int numericIndicator;

    public float progress;

    public Mission(MissionType t, int how, int p)
    {
        type = t;
        numericIndicator = how;
        progress = p;
    }

    /// <summary>
    /// Formats type, target and progress separated by spaces, as shown in the debug GUI.
    /// </summary>
    public string ToString()
    {
        return type.ToString() + " " + numericIndicator.ToString() + " " + progress.ToString();
    }

    public MissionType GetMissionType()
    {
        return type;
    }
    public int GetNumericIndicator()
    {
        return numericIndicator;
    }
    public bool sucseed
    {
        get { return progress >= numericIndicator; }
    }
    public float GetProgress()
    {
        return progress;
    }
    /// <summary>
    /// Replaces % in the localized template with the target; other types give an empty string.
    /// </summary>
    public string GetTask()
    {
        string str = string.Empty;
        if (type == MissionType.Collect)
        {
            str = Localization.LocalizationManager.GetText("MISSION_STARS").Replace("%", numericIndicator.ToString());
        }
        else if (type == MissionType.Run)
        {
            str = Localization.LocalizationManager.GetText("MISSION_SCORE").Replace("%", numericIndicator.ToString());
        }
        return str;
    }
    public void SetProgress(float count)
    {
        progress += count;
    }
}



public class GenerateMissions : MonoBehaviour {

    static Mission mission;

    public static Mission Generate()
    {
        // The integer range yields -1 or 0, so each type comes up about half the time.
        if ( Random.Range(-1,1) == 0)
        {
            int prev = 0;
            if (PlayerPrefs.HasKey("MISSION_COLLECT"))
            {
                prev = PlayerPrefs.GetInt("MISSION_COLLECT");
            }
            // For example, a stored 500 gives 550, and then 605.
            int cnt = (prev > 0) ?  Mathf.RoundToInt(prev + (prev * 0.1f)): 500;
            PlayerPrefs.SetInt("MISSION_COLLECT", cnt);
            Debug.Log("new run " + cnt);
            mission = new Mission(MissionType.Collect, cnt, 0);
        }
        else
        {
            int prev = 0;
            if (PlayerPrefs.HasKey("MISSION_RUN"))
            {
                prev = PlayerPrefs.GetInt("MISSION_RUN");
            }
            int cnt = (prev > 0) ? Mathf.RoundToInt(prev + (prev * 0.1f)) : 500;
            PlayerPrefs.SetInt("MISSION_RUN", cnt);
            Debug.Log("new collect " + cnt);
            mission = new Mission(MissionType.Run, cnt, 0);
        }

        return mission;
    }
}
