/*
 * Shows the case view, waits openTime seconds, then draws a prize from the suitecase, credits it
 * through GameController and writes what was won. A case found during the current run is taken off
 * the saved count when the opening starts, before the wait. getIsOpreningProcess stays true from
 * the start of Open until the prize text is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The case view: opens a case, grants its prize and shows what was won.
/// </summary>
public class CaseViewController : MonoBehaviour
{
    [SerializeField]
    private GameObject view;

    [SerializeField]
    private Text prizeText;

    [SerializeField]
    private Suitecase suitecase;

    [SerializeField]
    private float openTime = 1f;

    public bool getIsOpreningProcess { get; private set; }

    public bool isActive
    {
        get { return view.activeSelf; }
    }

    public void OpenCase()
    {
        view.SetActive(true);
        StartCoroutine(Open());
    }

    private IEnumerator Open()
    {
        getIsOpreningProcess = true;
        prizeText.text = string.Empty;

        // A case found in the run is used up by this opening.
        if (GameController.instance.foundCaseInCurrentGame)
        {
            GameController.instance.foundCaseInCurrentGame = false;
            GameController.instance.cases--;
            SaveLoadData.SaveCasesCount(GameController.instance.cases);
        }

        yield return new WaitForSeconds(openTime);

        Prizes prize = suitecase.OpenSuitecase();

        // The three star kinds add coins, HP adds keys and SHIELD adds shields; MODIFER grants 24
        // hours of double coins and ignores amount.
        switch (prize.id)
        {
            case PrizesID.JACKPOT:
            case PrizesID.STARS:
            case PrizesID.STARS_BASIC:
                GameController.instance.UpdateCoins(prize.amount);
                break;
            case PrizesID.HP:
                GameController.instance.UpdateKeys(prize.amount);
                break;
            case PrizesID.SHIELD:
                GameController.instance.UpdateShields(prize.amount);
                break;
            case PrizesID.MODIFER:
                InAppPurchase.GiveDoubleCoins();
                break;
        }

        // MODIFER shows a fixed label; any other prize shows its enum name and amount, such as
        // "STARS 500".
        prizeText.text = prize.id == PrizesID.MODIFER ? "x2 24h" : prize.id + " " + prize.amount;
        getIsOpreningProcess = false;
    }

    public void OnCloseButtonPressed()
    {
        view.SetActive(false);
    }
}
