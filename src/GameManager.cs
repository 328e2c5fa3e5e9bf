/// <summary>
/// Game manager.
/// </summary>
using UnityEngine;

public class GameManager : MonoBehaviour {

    public AudioSource source;

	//isntance
	private static GameManager _instance;

    /// <summary>
    /// Both are cleared by GameController.Go when a run starts.
    /// </summary>
    public bool replayTrigger = false;
    public bool shopTrigger = false;

    /// <summary>
    /// Loaded in Awake from PlayerPrefs, true when never saved, and changed only by the toggle
    /// methods.
    /// </summary>
    public bool isMusicEnabled { get; private set; }
    public bool isSoundsEnabled { get; private set; }

	//gamestate
	private GameState _state;
	
	public static GameStateChangeEvent OnGameStateChangeEvent = new GameStateChangeEvent();
	
	public static GameManager instance {
		get {
			if ( _instance == null )
			{
				_instance = FindObjectOfType<GameManager> ();
			} 
			
			return _instance;
		}
	}

	/// <summary>
	/// The setter raises OnGameStateChangeEvent before storing, so listeners get (old, new) while
	/// state still reads the old value. It fires even when the value does not change.
	/// </summary>
	public GameState state {
		get {return _state;}
		private set {
			OnGameStateChangeEvent.Invoke(_state, value);
			_state = value;
		}
	}
	
	[SerializeField]
	private bool m_gameOver;
	public bool GameOver {
		get {
			return m_gameOver;
		} set {
			m_gameOver = value;
		}
	}
	
	
	
	
	
	public GameState GetGameState()
	{
		return state;
	}
	
	/// <summary>
	/// Gameplay can be entered only from launch, shopping or pause, and other requests are ignored.
	/// Going from launch also starts loading the Main scene in the background. Character
	/// customization opens only from launch, and the remaining states are always accepted.
	/// </summary>
	public void ChangeGameState(GameState s)
	{
		switch (s)
		{
		case GameState.LaunchState:
			state = s;
			break;
			
		case GameState.GameState: //start game button
            if (state == GameState.LaunchState)
            {
                SetAsyncLoading();
            }
			if( state == GameState.LaunchState || state == GameState.ShoppingState || state == GameState.Pause) 
			{
				state = s;        
			}
			break;
			
		case GameState.CustomizationCharacterState:
			if(state == GameState.LaunchState) 
				state = s;
			break;

		case GameState.ShoppingState:
			state = s;
			break;

		case GameState.Pause:
				state = s;
			break;

            case GameState.Settings:
				state = s;
			break;

                case GameState.Missions:
                    state = s;
                break;
		}
		
	}


    /// <summary>
    /// The music preference is applied to the audio sources present at this point.
    /// </summary>
    void Awake()
	{
		if (!_instance) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (gameObject);
		}

        if(PlayerPrefs.HasKey("music_enabled"))
        {
            isMusicEnabled = PlayerPrefs.GetInt("music_enabled") == 1;
        }
        else
        {
            isMusicEnabled = true;
        }

        if (PlayerPrefs.HasKey("sounds_enabled"))
        {
            isSoundsEnabled = PlayerPrefs.GetInt("sounds_enabled") == 1;
        }
        else
        {
            isSoundsEnabled = true;
        }

        SetMusic(isMusicEnabled);
	}

    public void TogglMusic()
    {
        isMusicEnabled = !isMusicEnabled;
        PlayerPrefs.SetInt("music_enabled", isMusicEnabled ? 1 : 0);
        SetMusic(isMusicEnabled);
    }

    /// <summary>
    /// Only flips and saves the flag; no audio volume is changed here.
    /// </summary>
    public void TogglSounds()
    {
        isSoundsEnabled = !isSoundsEnabled;
        PlayerPrefs.SetInt("sounds_enabled", isSoundsEnabled ? 1 : 0);
    }

    /// <summary>
    /// Sets volume to 1 or 0 on every AudioSource found now; sources created later keep their own
    /// volume.
    /// </summary>
    void SetMusic(bool value)
    {
        AudioSource[] sources = GameObject.FindObjectsOfType<AudioSource>();
        foreach(AudioSource src in sources)
        {
            src.volume = value ? 1 : 0;
        }
    }

	/// <summary>
	/// Fires the first change event, from the field's default value to LaunchState.
	/// </summary>
	void Start () {
			state = GameState.LaunchState;
	}

    void OnLevelWasLoaded(int level)
    {
        state = GameState.LaunchState;
    }
    
    AsyncOperation asyncLoading;
    /// <summary>
    /// Holds activation so the Main scene switches only after SetAllowToLoadLevel. That method
    /// needs this one to have run first, since asyncLoading starts null.
    /// </summary>
    void SetAsyncLoading()
    {
        Debug.Log("Async loading started");
        asyncLoading = Application.LoadLevelAsync("Main");
        asyncLoading.allowSceneActivation = false;
    }

    public void SetAllowToLoadLevel()
    {
        asyncLoading.allowSceneActivation = true;
    }
}
