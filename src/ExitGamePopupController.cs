/*
 * Yes quits the application; No restores the time scale CanvasUI lowered and hides the popup.
 */
using UnityEngine;

public class ExitGamePopupController : MonoBehaviour
{
    public void OnYesButtonPressed()
    {
        Application.Quit();
    }

    public void OnNoButtonPressed()
    {
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }
}
