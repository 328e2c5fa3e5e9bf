/*
 * Central store of player progress: coin, key, shield and case counts, distance and best distance,
 * booster flags and the current mission. Each Update method changes a count, raises the matching
 * static event and persists the value through SaveLoadData. While a run is active, distance and
 * coin gains also advance the current mission. On success the mission pays 75% of its target and
 * the next mission is generated. Awake picks the singleton and loads the mission, Start loads
 * saved counts and booster levels, and GameManager state changes reset run counters, report scores
 * and save.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public float maxDistance;
	public float distance;

	public int coins;
    public int coinsThisGame;
	public int star;
	public int key;
	public int shields;
    public int cases;
	
	public bool dailyModifer;
	public bool magnet;
	public bool shield;
	public bool constantShield;
	public bool modifier;

    public bool foundCaseInCurrentGame;
    public int casesThisGame;

	public System.TimeSpan doubleCoinsTimeSpan = default (System.TimeSpan);
	public System.DateTime nextDoubleCoinsTime = System.DateTime.MinValue;

	/// <summary>
	/// Static, so listeners can subscribe before any instance exists and stay registered across
	/// scene loads until removed.
	/// </summary>
	public static UnityEngine.Events.UnityEvent OnCoinCountChanged = new UnityEngine.Events.UnityEvent();
    public static UnityEngine.Events.UnityEvent OnCoinThisGameCountChanged = new UnityEngine.Events.UnityEvent();
	public static UnityEngine.Events.UnityEvent OnKeysCountChanged = new UnityEngine.Events.UnityEvent();
	public static UnityEngine.Events.UnityEvent OnDistanceUpdated = new UnityEngine.Events.UnityEvent();
	public static UnityEngine.Events.UnityEvent OnShieldUpdated = new UnityEngine.Events.UnityEvent();
    public static UnityEngine.Events.UnityEvent OnPurchaseFailed = new UnityEngine.Events.UnityEvent();
    public static UnityEngine.Events.UnityEvent OnPurchaseSucceded = new UnityEngine.Events.UnityEvent();
    /// <summary>
    /// Invoked with the coin reward paid for a completed mission.
    /// </summary>
    public static IntEvent OnMissionCompleted = new IntEvent();

	public float speed;

	private static GameController _instance = null;
	/// <summary>
	/// Falls back to a scene search when Awake has not yet assigned the instance, and yields null
	/// if none exists.
	/// </summary>
	public static GameController instance
	{
		get
		{
			if (_instance == null) {
				_instance = FindObjectOfType <GameController> ();
			}
			return _instance;	
		}
	}

    /// <summary>
    /// Start sets the magnet, shield and modifier timers from saved booster levels, and the upgrade
    /// methods raise their maxTime.
    /// </summary>
    public TimerMagnet t_magnet;
    public TimerShield t_shield;
    public TimerModifier t_modifier;
    public TimerConstantShield t_cShield;

    /// <summary>
    /// Time.time before which best-distance saves are skipped; it starts at 0, so the first new
    /// record is saved at once.
    /// </summary>
    private float nextWriteMaxDistanceEvent;
    public bool canWriteMaxDistance
    {
        get
        {
            return Time.time>= nextWriteMaxDistanceEvent;
        }
    }
	
	/// <summary>
	/// Adds value to the run distance. A new record always updates maxDistance in memory but is
	/// saved at most once per second. For example, records at 10.2 s and 10.8 s save only the
	/// first, and the later Pause transition saves the latest.
	/// </summary>
	public void UpdateDistance(float value)
    {
        distance += value;
        

        if (distance > maxDistance)
        {
            maxDistance = distance;
            if (canWriteMaxDistance)
            {
                SaveLoadData.SaveMaxDistance(maxDistance);
                nextWriteMaxDistanceEvent = Time.time + 1;
            }
            
        }
            // Run missions count the same distance increments, but only during an active run that
            // is not yet lost.
            if (GameManager.instance.state == GameState.GameState && !GameManager.instance.GameOver && currentMission.GetMissionType() == MissionType.Run)
            {
                currentMission.SetProgress(value);
                if (currentMission.sucseed)
                {
                    // Reward is 75% of the target, rounded, so a 500 target pays 375.
                    int reward = Mathf.RoundToInt(currentMission.GetNumericIndicator() * 0.75f);

                    // Stores the completed target so GenerateMissions.Generate grows the next Run
                    // target from it.
                    PlayerPrefs.SetInt("MISSION_RUN", currentMission.GetNumericIndicator());
                    Debug.LogWarning("MissionComleted");
                    coins += reward;
                    coinsThisGame += reward;
                    OnCoinCountChanged.Invoke();
                    OnCoinThisGameCountChanged.Invoke();
                    SaveLoadData.SaveCoinsCount(coins);
                    // The new mission is in place before OnMissionCompleted fires, so listeners
                    // see the replacement.
                    currentMission = GenerateMissions.Generate();
                    OnMissionCompleted.Invoke(reward);
                }               
        }         
        // Raised on every call, whether or not a record was set.
        OnDistanceUpdated.Invoke();
	}

    void OnEnable()
    {
        GameManager.OnGameStateChangeEvent.AddListener(OnGameStateChanged);
    }
    void OnDisable()
    {
        GameManager.OnGameStateChangeEvent.RemoveListener(OnGameStateChanged);
    }
    /// <summary>
    /// A launch-to-play transition starts a run: speed goes to 17, the lower clamp used by
    /// FixedUpdate, and the per-run counters reset. Entering Pause saves the best distance, which
    /// covers records skipped by the one-second throttle. Returning to LaunchState clears mission
    /// progress before saving, so partial progress does not carry into the next run.
    /// </summary>
    void OnGameStateChanged(GameState fromState, GameState toState)
    {
        if(fromState == GameState.LaunchState && toState == GameState.GameState)
        {       
            speed = 17;
            coinsThisGame = 0;
            casesThisGame = 0;
            OnCoinThisGameCountChanged.Invoke();
            PlayerControl.allowSideMovement = true;
        }

        if(toState == GameState.Pause)
        {
            SocialObject.getInstance.ReportScore(Mathf.RoundToInt(maxDistance));
            SaveLoadData.SaveMaxDistance(maxDistance);
        }

        if(toState == GameState.GameState)
        {
            OnCoinThisGameCountChanged.Invoke();
        }

        if(toState == GameState.LaunchState)
        {
            SocialObject.getInstance.ReportScore(Mathf.RoundToInt(maxDistance));
            currentMission.progress = 0;
            SaveLoadData.SaveMission(currentMission);
        }
    }

    /// <summary>
    /// Spends one stored shield to start the shield timer at its full maxTime. Does nothing while
    /// the constant or regular shield flag is set or no shields remain.
    /// </summary>
    public void ActiveShield()
    {
        if(!constantShield && shields > 0 && shield == false)
        {
            t_shield.Begin(t_shield.maxTime);
            UpdateShields(-1);
        }
    }

    /// <summary>
    /// Starts the constant-shield timer with 3 without consuming a stored shield; skipped while the
    /// regular shield flag is set.
    /// </summary>
    public void ActiveShieldCheat()
    {
        if(shield == false)
        {
            Debug.Log("ConstantShield");
            t_cShield.Begin(3);
        }
    }   

	/// <summary>
	/// With modifiers, each active doubler multiplies the amount by 2, e.g. 5 coins with both
	/// active gives 20. Purchases and rewards go without modifiers, the default.
	/// </summary>
	public void UpdateCoins(int count, bool useModifers = false)
	{
		if (useModifers) {
			count *= (modifier?2:1)*(dailyModifer?2:1);
		}

		// Negative counts, used for upgrade costs, lower both the total and this game's count.
		coins += count;
        coinsThisGame += count;
        OnCoinCountChanged.Invoke();
        OnCoinThisGameCountChanged.Invoke();
        SaveLoadData.SaveCoinsCount(coins);

        // Collect missions advance by the amount after modifiers, only during an active run that
        // is not yet lost. Completion mirrors the Run case in UpdateDistance.
        if (GameManager.instance.state == GameState.GameState && !GameManager.instance.GameOver && currentMission.GetMissionType() == MissionType.Collect)
        {
            currentMission.SetProgress(count);
            if (currentMission.sucseed)
            {
                int reward = Mathf.RoundToInt(currentMission.GetNumericIndicator() * 0.75f);
                PlayerPrefs.SetInt("MISSION_COLLECT", currentMission.GetNumericIndicator());
                coins += reward;
                coinsThisGame += reward;
                OnCoinCountChanged.Invoke();
                OnCoinThisGameCountChanged.Invoke();
                SaveLoadData.SaveCoinsCount(coins);
                currentMission = GenerateMissions.Generate();
                OnMissionCompleted.Invoke(reward);
            }
            
        }
	}

    /// <summary>
    /// casesThisGame counts calls rather than the amount added, so one call adding 3 cases raises
    /// it by 1.
    /// </summary>
    public void UpdateCases(int count)
    {
        cases += count;
        casesThisGame += 1;
        foundCaseInCurrentGame = true;
        SaveLoadData.SaveCasesCount(cases);
    }
	
	/// <summary>
	/// Adds count, which may be negative, and notifies listeners before saving.
	/// </summary>
	public void UpdateKeys(int count)
	{
        Debug.LogWarning("Update life cnt");
		key += count;
        OnKeysCountChanged.Invoke();
		
		SaveLoadData.SaveKeyCount(key);
	}

	public void UpdateShields(int count)
	{
		shields += count;
		OnShieldUpdated.Invoke();
		SaveLoadData.SaveShieldCount(shields);
	}

	/// <summary>
	/// The first instance becomes the singleton and survives scene loads, while later copies
	/// destroy their GameObject. The mission is loaded here, before Start loads the counts, and
	/// this also runs in copies.
	/// </summary>
	void Awake()
	{
		if (!_instance) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (gameObject);
		}
        currentMission = SaveLoadData.LoadMission();

	}

    [ContextMenu("RemovePalyerPrefs")]
    public void RemovePalyerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
    [ContextMenu("RemoveTutorial")]
    public void RemoveTutorial()
    {
        SaveLoadData.DeletTutorial();
    }

	/// <summary>
	/// Booster levels are stored in magnet, modifier, shield order, as SaveBoosters writes them.
	/// That is why indices 0, 2 and 1 feed the magnet, shield and modifier timers.
	/// </summary>
	void Start () {

		key = SaveLoadData.LoadKeysCount ();
		coins = SaveLoadData.LoadCoinsCount();
		shields = SaveLoadData.LoadShieldCount();
		maxDistance = SaveLoadData.LoadMaxDistance();
        cases = SaveLoadData.LoadCasesCount();

        dailyModifer = SaveLoadData.LoadDailyModifer();
        magnet = false;
        shield = false;
        modifier = false;

        int[] boosters = SaveLoadData.LoadBoosters();

        t_magnet.SetTime(boosters[0]);
        t_shield.SetTime(boosters[2]);
        Debug.Log(boosters[1].ToString());
        t_modifier.SetTime(boosters[1]);
	}

    /// <summary>
    /// While maxTime is below 30, an upgrade charges the cost for the current level and raises
    /// maxTime by 5. Returns false when maxed out or coins fall short. For example, maxTime 10
    /// costs 3000 and becomes 15.
    /// </summary>
    public bool UpdgradeMagnet()
    {
        if (t_magnet.maxTime < 30)
        {
            int currentCost = GetNextCostByCurrentLevel(t_magnet.maxTime);
            if (coins >= currentCost)
            {
                Debug.Log("Magnet apgraded with " + currentCost);
                UpdateCoins(-currentCost, false);

                t_magnet.SetTime(Mathf.FloorToInt(t_magnet.maxTime + 5));
                SaveBoosters();
                return true;
            }
        }
        return false;
    }
    public bool UpdgradeShield()
    {
        if (t_shield.maxTime < 30)
        {
            int currentCost = GetNextCostByCurrentLevel(t_shield.maxTime);
            if (coins >= currentCost)
            {
                Debug.Log("Shield apgraded with " + currentCost);
                UpdateCoins(-currentCost, false);

                t_shield.SetTime(Mathf.FloorToInt(t_shield.maxTime + 5));
                SaveBoosters();
                return true;
            }
        }
        return false;
    }
    public bool UpdgradeModifer()
    {
        if (t_modifier.maxTime < 30)
        {
            int currentCost = GetNextCostByCurrentLevel(t_modifier.maxTime);
            if (coins >= currentCost)
            {
                Debug.Log("Modifer apgraded with " + currentCost);
                UpdateCoins(-currentCost, false);

                t_modifier.SetTime(Mathf.FloorToInt(t_modifier.maxTime + 5));
                SaveBoosters();
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Maps a level to a price via (level + 5) / 5 in integer division: 0 gives 500, 5 gives 1000
    /// and 25 gives 60000. A level between steps rounds down, so 7 gives 12 / 5 = 2 and costs 1000.
    /// Levels of 30 and above give index 7 or more and cost 0, as do negative levels.
    /// </summary>
    public static int GetNextCostByCurrentLevel(float currentLevel)
    {
        int index = Mathf.RoundToInt(currentLevel + 5) / 5;

        switch (index)
        {
            case 1: return 500;
            case 2: return 1000;
            case 3: return 3000;
            case 4: return 10000;
            case 5: return 30000;
            case 6: return 60000;
            default: return 0;
        }
    }

    /// <summary>
    /// Writes levels as whole numbers in magnet, modifier, shield order, which Start reads back.
    /// </summary>
    void SaveBoosters()
    {
        SaveLoadData.SaveBoosters(new int[]
        {
           Mathf.FloorToInt(t_magnet.maxTime),
           Mathf.FloorToInt(t_modifier.maxTime),
           Mathf.FloorToInt(t_shield.maxTime)
        });
    }
    /// <summary>
    /// Prepares a run: clears this game's coins and GameManager's shop and replay triggers, and
    /// counts the run in the persisted RUN_CNT, starting at 1.
    /// </summary>
    public void Go()
    {
        Debug.LogWarning("go");
        coinsThisGame = 0;
        GameManager.instance.shopTrigger = false;
        GameManager.instance.replayTrigger = false;

        if (PlayerPrefs.HasKey("RUN_CNT"))
        {
            PlayerPrefs.SetInt( "RUN_CNT", PlayerPrefs.GetInt("RUN_CNT") + 1);
        }
        else
        {
            PlayerPrefs.SetInt( "RUN_CNT", 1);
        }
        Debug.LogWarning("Run count " + PlayerPrefs.GetInt("RUN_CNT"));
    }

    /// <summary>
    /// Saves the mission whenever this component is destroyed, including duplicate copies removed
    /// in Awake.
    /// </summary>
    void OnDestroy()
    {
        if(currentMission == null)
        {
            Debug.LogError("err");
        }
        SaveLoadData.SaveMission(currentMission);
    }

    /// <summary>
    /// Each scene load clears run distance and active boost flags; maxDistance is kept.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        distance = 0;
        
        magnet = false;
        shield = false;
        modifier = false;
    }

	/// <summary>
	/// During play that is not lost, speed rises by 0.035 per second and is held between 17 and 25.
	/// From 17 it reaches 25 after about 229 seconds.
	/// </summary>
	void FixedUpdate()
	{
		if (GameManager.instance.state == GameState.GameState) {
			if (GameManager.instance.GameOver) {
				return;
			}
			speed += 0.035f * Time.fixedDeltaTime;
           

			speed = Mathf.Clamp(speed, 17, 25);
		}
	}

	public bool showDebugUI; 
	[SerializeField] public CaseViewController caseViewController;

	/// <summary>
	/// Draws debug labels only when showDebugUI is set.
	/// </summary>
	void OnGUI()
    {
		if (showDebugUI) {
			GUI.Label (new Rect (10, 100, 300, 20), "Coins  " + coins.ToString ());
			GUI.Label (new Rect (10, 120, 300, 20), "Shields  " + shields.ToString ());
			GUI.Label (new Rect (10, 140, 300, 20), "Best Distance  " + maxDistance.ToString ());
            GUI.Label(new Rect(10, 180, 300, 20), "current mission  " + currentMission.ToString());
		}
		
	}

    /// <summary>
    /// Loaded in Awake, replaced on completion, and saved on LaunchState and in OnDestroy.
    /// </summary>
    public Mission currentMission;

}
