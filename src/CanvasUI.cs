/*
 * Drives the main canvas, keeping text fields, popups and power-up bars in step with
 * GameController and GameManager and turning button presses into game-state changes. GameManager
 * state changes arrive through the UIBase overrides, which switch the state-bound UI groups and
 * show or hide omv. Update polls the power-up flags and the GameOver flag every frame, running the
 * save-me then game-over popup sequence and the Escape-key navigation. The Go button runs
 * StartGame, which builds the selected character and calls GameController.Go; startGameProcess and
 * blockPanel keep two starts from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasUI : UIBase {

    public CC cc;
    public GameObject omv;

    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private Text charNameText;

    [SerializeField]
    private Text distanceText;

    [SerializeField]
    private Text coinsText;

    [SerializeField]
    private GameObject notificationUI;

    [SerializeField]
    private Camera screenShotCamera;

    /// <summary>
    /// Each entry shows its object only while GameManager is in that entry's state;
    /// OnGameStateChanged passes the new state to every entry.
    /// </summary>
    [SerializeField]
    private List<GameStateUIObject> gameStateUIGroups = new List<GameStateUIObject>();

    /// <summary>
    /// Cloth panels are matched by GameObject name ("&lt;category&gt;Group" or
    /// "&lt;category&gt;GroupFemale") in OnSelectCategoryButtonPressed, and a panel matching
    /// neither is hidden.
    /// </summary>
    [SerializeField]
    private List<GameObject> clothGroupUI = new List<GameObject>();

    /// <summary>
    /// Shop panels are matched by name as "&lt;category&gt;Group" in
    /// OnSelectShopCategoryButtonPressed.
    /// </summary>
    [SerializeField]
    private List<GameObject> shopGroupUI = new List<GameObject>();

    [SerializeField]
    private StatusBarController shieldController;

    [SerializeField]
    private StatusBarController magnetController;

    [SerializeField]
    private StatusBarController modiferController;

    [SerializeField]
    private SaveMePopupController saveMePopupController;

    [SerializeField]
    private GameOverPopupController gameOverPopupController;

    [SerializeField]
    private ExitGamePopupController exitGamePopupController;

    [SerializeField]
    private SharePopupController sharePopupController;

    [SerializeField]
    private CountButton shieldCountButton;

    [SerializeField]
    private CountButton maxDistance;

    [SerializeField]
    private PrizesPopupController prizesPopupController;

    [SerializeField]
    private CaseViewController caseViewController;

    /// <summary>
    /// Active from a Go press or DelayedStart until StartGame reaches its end.
    /// </summary>
    [SerializeField]
    private Image blockPanel;

    [SerializeField]
    private GameObject launchStateUI;

    [SerializeField]
    private GameObject shopStateUI;

    [SerializeField]
    private MissionNotification missionNotification;

    [SerializeField]
    private GameObject arrowObject;

    [SerializeField]
    private LoadingBar loadingBar;

    [SerializeField]
    private Text goButtonText;
    
    /// <summary>
    /// True during SetGameOver's one-second wait, so Update does not start the coroutine again
    /// while the save-me popup is still inactive.
    /// </summary>
    private bool saveMePopupProcess;

    /// <summary>
    /// Set by OnGoButtonPressed and DelayedStart and cleared at the end of StartGame, so a second
    /// start is ignored while one runs.
    /// </summary>
    private bool startGameProcess;

    private void Awake()
    {
        blockPanel.gameObject.SetActive(false);

        Application.targetFrameRate = 60;
        charNameText.text = string.Empty;

        notificationUI.SetActive(false);

        // Leaves only the jacket panel visible from the start; this reads Selector.instance, which
        // must already exist when Awake runs.
        OnSelectCategoryButtonPressed("jacket");

        // Every popup and the loading bar start hidden; Update and the button handlers open them
        // later.
        exitGamePopupController.gameObject.SetActive(false);
        sharePopupController.gameObject.SetActive(false);
        prizesPopupController.gameObject.SetActive(false);
        saveMePopupController.gameObject.SetActive(false);
        gameOverPopupController.gameObject.SetActive(false);
        loadingBar.gameObject.SetActive(false);
    }

    private void Start()
    {
        // These are the initial values, and later changes arrive through OnUpdateDistanceUI and
        // OnUpdateCurrentCoinUI; distance is written here without the "f0" format used there.
        distanceText.text = GameController.instance.distance.ToString();
        coinsText.text = GameController.instance.coinsThisGame.ToString();
    }

    protected override void OnCharNameChanged(string name)
    {
        // Shows the part after the first underscore with "(Clone)" removed: "Char_Runner(Clone)"
        // gives "Runner", and "A_B_C" gives "B". A name with no underscore leaves the text
        // unchanged.
        string[] nameParts = name.Split('_');

        if (nameParts.Length > 1)
        {
            charNameText.text = nameParts[1].Replace("(Clone)", string.Empty);
        }
    }

    protected override void OnMissionCompleted(int prize)
    {
        missionNotification.Setup(prize.ToString());
    }

    protected override void OnGameStateChanged(GameState fromState, GameState toState)
    {
        Debug.Log(toState.ToString());

        // A group is activated only for its own state, so every other group is hidden.
        foreach (GameStateUIObject ui in gameStateUIGroups)
        {
            ui.UpdateState(toState);
        }

        if (toState == GameState.LaunchState)
        {
            // Each entry into the launch state calls the rate-popup check and refreshes the shield
            // count and the best distance, which is shown without decimals.
            PopupMessageManager.RatePopupMessage(20f, 30f, 10f);
            shieldCountButton.SetText(GameController.instance.shields.ToString());
            maxDistance.SetText(GameController.instance.maxDistance.ToString("f0"));
        }

        // The arrow and the jacket panel are reset each time customization opens; any other state
        // hides the arrow.
        if (toState == GameState.CustomizationCharacterState)
        {
            arrowObject.SetActive(true);
            OnSelectCategoryButtonPressed("jacket");
        }
        else
        {
            if(arrowObject.activeSelf)
                arrowObject.SetActive(false);
        }

        // omv is active only on the launch and customization screens.
        if (toState == GameState.LaunchState || toState == GameState.CustomizationCharacterState)
        {
            omv.SetActive(true);
        } else
        {
            omv.SetActive(false);
        }
    }
    
    protected override void OnRatePopupMessage()
    {
        ShowNotification(true);
    }
    
    protected override void OnUpdateCoinUI()
    {

    }
    
    protected override void OnUpdateCurrentCoinUI()
    {
        coinsText.text = GameController.instance.coinsThisGame.ToString();
    }
    
    protected override void OnUpdateDistanceUI()
    {
        distanceText.text = GameController.instance.distance.ToString("f0");
    }

    public void OpenRateUrl()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.runnergame");
    }

    private void Update()
    {
        // Each power-up bar is shown while its flag is set and filled with remaining time over max
        // time, so GetTime 3 with maxTime 10 gives 0.3. It is hidden once the flag clears.
        if (GameController.instance.shield == true)
        {
            if(shieldController.gameObject.activeSelf == false)
                shieldController.gameObject.SetActive(true);

            if (GameController.instance.shield == true)
            {
                shieldController.SetAmount(GameController.instance.t_shield.GetTime() / GameController.instance.t_shield.maxTime);
            }
        }

        if (GameController.instance.shield == false && shieldController.gameObject.activeSelf == true)
        {
            shieldController.gameObject.SetActive(false);
        }

        if (GameController.instance.magnet == true)
        {
            if (magnetController.gameObject.activeSelf == false)
                magnetController.gameObject.SetActive(true);

            magnetController.SetAmount(GameController.instance.t_magnet.GetTime() / GameController.instance.t_magnet.maxTime);
        }

        if (GameController.instance.magnet == false && magnetController.gameObject.activeSelf == true)
        {
            magnetController.gameObject.SetActive(false);
        }

        if (GameController.instance.modifier == true)
        {
            if (modiferController.gameObject.activeSelf == false)
                modiferController.gameObject.SetActive(true);

            modiferController.SetAmount(GameController.instance.t_modifier.GetTime() / GameController.instance.t_modifier.maxTime);
        }

        if (GameController.instance.modifier == false && modiferController.gameObject.activeSelf == true)
        {
            modiferController.gameObject.SetActive(false);
        }

        // First game-over step: when no popup is up and no wait is running, wait one second and
        // then show save-me. StopAllCoroutines also ends any other coroutine on this component,
        // such as StartGame or TakeScreenshot.
        if (GameManager.instance.GameOver == true && saveMePopupController.gameObject.activeSelf == false && saveMePopupProcess == false && gameOverPopupController.gameObject.activeSelf == false)
        {
            StopAllCoroutines();
            StartCoroutine(SetGameOver());
        }

        // Second step: once the save-me popup's amount runs down to zero or below, it is swapped
        // for the game-over popup.
        if (GameManager.instance.GameOver == true && saveMePopupController.gameObject.activeSelf == true && saveMePopupController.amount <= 0f)
        {
            saveMePopupController.gameObject.SetActive(false);
            gameOverPopupController.gameObject.SetActive(true);
        }
        
        // When GameOver is cleared, for example by using a life or leaving, whichever popup is
        // open is closed.
        if(GameManager.instance.GameOver == false && saveMePopupController.gameObject.activeSelf == true)
            saveMePopupController.gameObject.SetActive(false);

        if (GameManager.instance.GameOver == false && gameOverPopupController.gameObject.activeSelf == true)
            gameOverPopupController.gameObject.SetActive(false);
        
        // Escape handling runs only on Android and in the macOS editor.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // On the launch screen, Escape closes the share popup if it is open. Otherwise it
                // toggles the exit popup and nearly freezes time while that popup is open;
                // ExitGamePopupController.OnNoButtonPressed restores the time scale to 1.
                if (GameManager.instance.state == GameState.LaunchState)
                {
                    if (sharePopupController.gameObject.activeSelf == true)
                    {
                        sharePopupController.gameObject.SetActive(false);
                    }
                    else
                    {
                        exitGamePopupController.gameObject.SetActive(!exitGamePopupController.gameObject.activeSelf);
                        Time.timeScale = exitGamePopupController.gameObject.activeSelf ? 0.00001f : 1f;
                    }                   
                }
                else
                {
                    // On any other screen, Escape returns to launch, except during play or game
                    // over, or while the prizes popup, the notification or the case view is
                    // showing.
                    if(GameManager.instance.state != GameState.GameState && GameManager.instance.state != GameState.GameOver 
                        && prizesPopupController.gameObject.activeSelf == false && notificationUI.gameObject.activeSelf == false && caseViewController.isActive == false)
                    {
                        // Leaving customization reloads the ObjectsMoveView on omv before the
                        // state change, the same as OnBackButtonPressed.
                        if(GameManager.instance.state == GameState.CustomizationCharacterState)
                        {
                            omv.GetComponent<ObjectsMoveView>().Reload();
                        }
                        GameManager.instance.ChangeGameState(GameState.LaunchState);
                    }
                }
            }
        }
    }

    private IEnumerator SetGameOver()
    {
        saveMePopupProcess = true;
        yield return new WaitForSeconds(1f);
        saveMePopupController.gameObject.SetActive(true);
        saveMePopupProcess = false;
    }

    //Custom buttons on canvas
    public void OnScelectClothButtonPressed(int c, int id, bool save)
    {
        // With save false the change is only applied; with save true it is applied and saved.
        // CustomizeStateUIControls passes true for owned items and false for previews.
        if (!save)
        {
            cc.ApplyChangeTo(c, id);
        } else
        {
            cc.ApplyChangeAndSave(c, id);
        }
    }

    public void OnPauseButtonPressed()
    {
        // Switches from play to pause; any other current state switches to play. The button is
        // ignored once GameOver is set.
        if (GameManager.instance.GameOver == false)
        {
            GameManager.instance.ChangeGameState(GameManager.instance.state == GameState.GameState ? GameState.Pause : GameState.GameState);
        }
    }

    public void OnBackButtonPressed()
    {
        if(GameManager.instance.GetGameState() == GameState.CustomizationCharacterState)
        {
            omv.GetComponent<ObjectsMoveView>().Reload();
        }
        GameManager.instance.ChangeGameState(GameState.LaunchState);
    }
    
    public void OnSelectCategoryButtonPressed(string category)
    {
        // When the selected name contains the fixed name tested here, the "GroupFemale" panels are
        // used; otherwise "<category>Group", such as "jacketGroup". Only the panel whose name
        // matches stays active.
        if (Selector.instance.GetNameSelected().Contains("Kristina"))
        {
            foreach (GameObject go in clothGroupUI)
            {
                go.SetActive(go.name == category + "GroupFemale");
            }
        }
        else
        {
            foreach (GameObject go in clothGroupUI)
            {
                go.SetActive(go.name == category + "Group");
            }
        }
    }

    public void OnSelectShopCategoryButtonPressed(string category)
    {
        foreach (GameObject go in shopGroupUI)
        {
            go.SetActive(go.name == category + "Group");
        }
    }

    public void OnSelectCharButtonPressed(int index)
    {
        ObjectsMoveView.instance.MoveTo(index);
    }

    public void OnGoButtonPressed()
    {
        // A press is ignored while a start is running. Otherwise the loading bar replaces the Go
        // label and blockPanel is shown until StartGame clears the flag.
        if (!startGameProcess)
        {
            loadingBar.gameObject.SetActive(true);
            goButtonText.gameObject.SetActive(false);

            startGameProcess = true;
            blockPanel.gameObject.SetActive(true);
            StartCoroutine(StartGame());
        }
    }

    /// <summary>
    /// With no character selected, nothing is built: the Go button comes back and the flags are
    /// reset.
    /// </summary>
    private IEnumerator StartGame()
    {
        string selectedCharacterName = Selector.instance.GetNameSelected();

        if (selectedCharacterName != string.Empty)
        {
            // Needs an ObjectsMoveView in the scene; the phone removal is started before the wait.
            ObjectsMoveView objectMoveView = FindObjectOfType<ObjectsMoveView>();
            
            objectMoveView.HardSetRemovePhone();

            yield return new WaitForSeconds(1.2f); //remove phone time

            Debug.Log("OnGoButtonPressed");
            // The state changes to play and the selection view is hidden before the character is
            // built.
            GameManager.instance.ChangeGameState(GameState.GameState);
            objectMoveView.gameObject.SetActive(false);
            // The path is "Character/" plus the selected name without its last seven characters,
            // so "HeroA(Clone)" gives "Character/HeroA". The same trimmed name is the key for the
            // saved cloth config, and the name must be at least seven characters long.
            GameObject character = Resources.Load<GameObject>("Character/" + selectedCharacterName.Remove(selectedCharacterName.Length - 7));

            // The last argument is true unless the loaded prefab's name contains the same fixed
            // name tested in OnSelectCategoryButtonPressed.
            character = BuildCharacter.BuildCharacterWithConfig(character, SaveLoadData.LoadClothConfig(selectedCharacterName.Remove(selectedCharacterName.Length - 7)), 0, !character.name.Contains("Kristina"));

            // freezeRotation stops physics from rotating the character; the sphere collider is
            // raised 0.53 on y.
            character.AddComponent<Rigidbody>().freezeRotation = true;
            character.AddComponent<SphereCollider>().center = new Vector3(0f, 0.53f, 0f);
            character.AddComponent<PlayerControl>();
            UserInteraction userInteraction = character.AddComponent<UserInteraction>();
            character.AddComponent<PlayerRagdollController>();

            // GameObject.Find finds an active object with this name anywhere in the scene, so the
            // new character's hip bone should be the only such object at this point. It becomes
            // the Player-tagged trigger box and is passed to UserInteraction.
            GameObject hips = GameObject.Find("DEF-hips");
            
            userInteraction.hips = hips.transform;

            hips.AddComponent<BoxCollider>().isTrigger = true;

            hips.GetComponent<BoxCollider>().center = new Vector3(-0.03128238f, 0.02426309f, 0.04185567f);
            hips.GetComponent<BoxCollider>().size = new Vector3(0.4481778f, 0.450682f, 0.3898086f);
            

            hips.tag = "Player";
            
            // The follow camera gets the new PlayerControl, and the selection is cleared before
            // GameController.Go is called.
            Camera.main.GetComponent<CameraFollowPlayer>().player = character.GetComponent<PlayerControl>();
            
            Selector.instance.ClearNameSelected();
            
            GameController.instance.Go();
        }
        else
        {
            loadingBar.gameObject.SetActive(false);
            goButtonText.gameObject.SetActive(true);
        }

        // Both paths clear the guard and hide blockPanel; after a successful start the loading bar
        // is left visible.
        startGameProcess = false;
        blockPanel.gameObject.SetActive(false);

        yield return null;
    }

    public void OnSettingsButtonPressed()
    {
        GameManager.instance.ChangeGameState(GameState.Settings);
    }

    public void OnCustomButtonPressed()
    {
        // Customization and missions need a selected character; with none selected, the press does
        // nothing.
        if (Selector.instance.GetNameSelected() != string.Empty)
        {
            GameManager.instance.ChangeGameState(GameState.CustomizationCharacterState);
        }
    }

    public void OnShopButtonPressed()
    {
        GameManager.instance.ChangeGameState(GameState.ShoppingState);
    }
    
    public void OnMissionButtonPressed()
    {
        if (Selector.instance.GetNameSelected() != string.Empty)
        {
            GameManager.instance.ChangeGameState(GameState.Missions);
        }
    }

    private void OnLevelWasLoaded()
    {
        // GameOverPopupController sets these flags before leaving. Each flag is cleared once acted
        // on, so it fires only on the next load.
        if (GameManager.instance.replayTrigger)
        {
            StartCoroutine(DelayedStart());
            GameManager.instance.replayTrigger = false;
        }

        if (GameManager.instance.shopTrigger)
        {
            OnShopButtonPressed();
            GameManager.instance.shopTrigger = false;
        }
    }

    private IEnumerator DelayedStart()
    {
        // Unlike OnGoButtonPressed, this neither shows the loading bar nor hides the Go label, and
        // it waits one second before StartGame.
        if (!startGameProcess)
        {
            startGameProcess = true;
            blockPanel.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
            StartCoroutine(StartGame());     
        }
    }

    public void OnOpenSharePopupWindow()
    {
        StartCoroutine(TakeScreenshot());
    }

    private IEnumerator TakeScreenshot()
    {
        // The canvas is off from before the end-of-frame wait until MakeScreenShot returns; the
        // bytes then become the share preview.
        sharePopupController.gameObject.SetActive(true);
        canvas.enabled = false;
        yield return new WaitForEndOfFrame();
        byte[] bytes = ScreenShotMaker.MakeScreenShot();
        canvas.enabled = true;
        sharePopupController.SetPreview(bytes);
    }

    public void OnShowMagicBoxPrizesButtonPressed()
    {
        prizesPopupController.gameObject.SetActive(true);
    }

    public void OnSelectUpButtonPressed()
    {
        Debug.Log("Select up");
        ObjectsMoveView.instance.MoveNext();
    }

    public void OnSelectDownButtonPressed()
    {
        Debug.Log("Select down");
        ObjectsMoveView.instance.MovePrev();
    }

    public void ShowNotification(bool value)
    {
        // Called with true by OnRatePopupMessage.
        notificationUI.SetActive(value);
    }

    public void OnDontShowRatePopupNotification()
    {
        PopupMessageManager.DisableRatePopupNotification();
    }
}
