/*
 * On enable, fills the current mission's title, task, progress and prize. Resume hides the first
 * child, runs a three-second countdown, then restores the child and calls
 * CanvasUI.OnPauseButtonPressed to switch back to play. Leave returns to launch, restores the time
 * scale and calls SetAllowToLoadLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour {

    [SerializeField]
    private Text missionTitleText;

    [SerializeField]
    private Text missionTaskText;

    [SerializeField]
    private Text missionProgressText;

    [SerializeField]
    private Text prizeText;

    [SerializeField]
    private CoundownController coundownController;

    [SerializeField]
    private SettingsController pauseSettings;

    private bool resumeButtonTimeout;

    private float timer;

    private void OnEnable()
    {
        // Each text is filled only if it is assigned.
        if (missionTitleText)
        {
            missionTitleText.text = GameController.instance.currentMission.GetMissionType().ToString();
        }

        if (missionTaskText)
        {
            missionTaskText.text = GameController.instance.currentMission.GetTask().ToString();
        }

        if (missionProgressText)
        {
            missionProgressText.text = "Progress:  " + GameController.instance.currentMission.GetProgress().ToString();
        }

        if (prizeText)
        {
            // The prize is three quarters of the numeric indicator, rounded: 20 gives 15, and 10
            // gives 7.5, which rounds to 8.
            prizeText.text = Mathf.RoundToInt(GameController.instance.currentMission.GetNumericIndicator() * 0.75f).ToString();
        }
    }

    private void Update()
    {
        // Without a countdown controller there is no resume timer to run.
        if (!coundownController) {
            return;
        }

        if (resumeButtonTimeout)
        {
            // Unscaled time keeps the countdown running whatever the time scale. Starting from 3
            // it shows "3", "2", "1", then "Go!" below 1, and ends at 0.
            timer -= Time.unscaledDeltaTime;
            coundownController.SetTime(timer);

            if (timer <= 0)
            {
                transform.GetChild(0).gameObject.SetActive(true);
                coundownController.gameObject.SetActive(false);
                resumeButtonTimeout = false;
                transform.root.GetComponent<CanvasUI>().OnPauseButtonPressed();
            }
        }
    }

    public void OnLeaveButtonPressed()
    {
        GameManager.instance.ChangeGameState(GameState.LaunchState);
        Time.timeScale = 1f;
        GameManager.instance.SetAllowToLoadLevel();
    }

    public void OnResumeButtonPressed()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        coundownController.gameObject.SetActive(true);
        timer = 3f;
        resumeButtonTimeout = true;
    }

    public void OnOpenSettingsButton()
    {
        pauseSettings.gameObject.SetActive(true);
    }
}
