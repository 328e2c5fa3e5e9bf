/*
 * Game-over popup opened by CanvasUI.Update. On enable it shows this game's coins and floored
 * distance, shows the ad button again, and opens the case if one was found this game and is not
 * already opening. Using a life spends a key, clears GameOver and activates a shield. Leaving
 * clears GameOver and calls SetAllowToLoadLevel; the play and shop handlers first set the flags
 * that CanvasUI.OnLevelWasLoaded reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopupController : MonoBehaviour {

    [SerializeField]
    private Text description;

    [SerializeField]
    private Text distance;

    [SerializeField]
    private GameObject watchAdButton;

    public void OnUseLifeButtonPressed()
    {
        // With no keys nothing changes and the popup stays open.
        if (GameController.instance.key > 0)
        {
            GameManager.instance.GameOver = false;
            GameController.instance.UpdateKeys(-1);
            GameController.instance.ActiveShield();
            Time.timeScale = 1f;
        } else
        {
            Debug.Log("No lifes");
        }
        
    }

    public void OnLeaveButtonPressed()
    {
        GameManager.instance.GameOver = false;
        Time.timeScale = 1f;
        GameManager.instance.SetAllowToLoadLevel();
    }
    
    private void OnEnable()
    {
        description.text = GameController.instance.coinsThisGame.ToString();
        // The distance is floored, so 12.9 shows "12".
        distance.text = Mathf.FloorToInt(GameController.instance.distance).ToString();
        watchAdButton.SetActive(true);

        if (GameController.instance.foundCaseInCurrentGame)
        {
            // Found once and cached on GameController for later openings.
            if (GameController.instance.caseViewController == null)
            {
                GameController.instance.caseViewController = FindObjectOfType<CaseViewController>();
            }

            if (GameController.instance.caseViewController.getIsOpreningProcess) return;
            
            
            GameController.instance.caseViewController.OpenCase();
        }
            
    }

    private void OnDisable()
    {
    }

    public void WatchAdButtonHandler()
    {
        VungleControls.ShowAd(OnAdFinished);
    }

    private void OnAdFinished()
    {
        Debug.Log("Ad finished");
        // After the ad, this game's coins are added again, and the button hides until the popup is
        // next enabled.
        GameController.instance.UpdateCoins(GameController.instance.coinsThisGame);
        description.text = GameController.instance.coinsThisGame.ToString();
        watchAdButton.SetActive(false);
    }

    public void HandlePlayButton()
    {
        GameManager.instance.replayTrigger = true;
        OnLeaveButtonPressed();
    }

    public void HandleShopButton()
    {
        GameManager.instance.shopTrigger = true;
        OnLeaveButtonPressed();
    }
}
