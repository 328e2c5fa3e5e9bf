/*
 * Handles cloth selection and purchase on the customization screen. A cloth button passes a
 * "<category>@<id>" string and a price. An owned item, meaning the PlayerPrefs key "<clear
 * name>@<category>@<id>" exists, is applied and saved; any other item is previewed, its price is
 * shown and it is remembered per category. OnApplyClothButtonPressed buys the remembered item if
 * there are enough coins, or opens the need-more popup. The glasses button is shown and toggled
 * for characters that have glasses.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeStateUIControls : MonoBehaviour
{
    private CanvasUI canvasUI;

    [SerializeField]
    private Text[] tags;

    [SerializeField]
    private NeedMoreStarsPopupInCustomizationController needMoreStartPopup;

    [SerializeField]
    private GlassButton buttonGlass;

    private ButtonHandler selectedButton;
    private ButtonHandler lastButton;

    /// <summary>
    /// Holds one pending unowned item per category, indexed by the parsed category number, as is
    /// tags, so categories run 0 to 3.
    /// </summary>
    private Item[] currentItems = new Item[4];
    
    public void Awake()
    {
        // CanvasUI must sit on the root of this object's hierarchy.
        canvasUI = transform.root.GetComponent<CanvasUI>();
    }

    void OnEnable()
    {
        // Every price tag is hidden each time the screen opens; the glasses button then follows
        // the selected object's AnimationEventReciever.
        foreach (Text text in tags)
        {
            text.transform.parent.gameObject.SetActive(false);
        }

        GameObject drLogan = Selector.instance.selectedObject;

        AnimationEventReciever aer = drLogan.GetComponent<AnimationEventReciever>();

        buttonGlass.gameObject.SetActive(aer.hasGlasses);
        buttonGlass.Setup(aer.isEnabled);
    }
    
    public void OnScelectClothButtonPressed(string toParse, int count, ButtonHandler button)
    {
        lastButton = selectedButton;
        selectedButton = button;

        // "2@5" parses to category 2 and id 5; a string without "@", or with a non-numeric part,
        // makes int.Parse or the index throw.
        string[] s = toParse.Split('@');

        int category = int.Parse(s[0]);
        int id = int.Parse(s[1]);

        if (PlayerPrefs.HasKey(Selector.instance.getClearName + "@" + toParse))
        {
            if (tags[category].transform.parent.gameObject.activeSelf)
            {
                tags[category].transform.parent.gameObject.SetActive(false);
            }
            canvasUI.OnScelectClothButtonPressed(category, id, true);
        }
        else
        {
            if (tags[category].transform.parent.gameObject.activeSelf == false)
            {
                tags[category].transform.parent.gameObject.SetActive(true);
            }

            // Prices of 1000 or more are shown in thousands, so 1500 shows "1.5K".
            tags[category].text = count >= 1000 ? count * 0.001f + "K" : count.ToString();

            currentItems[category].toParse = toParse;
            currentItems[category].cnt = count;
            currentItems[category].category = category;
            currentItems[category].id = id;

            canvasUI.OnScelectClothButtonPressed(category, id, false);
        }

        // Both the newly selected button and the previous one are refreshed.
        if (selectedButton) {
            selectedButton.Refresh();
        }

        if (lastButton)
        {
            lastButton.Refresh();
        }
    }

    public void SetButton(ButtonHandler button)
    {
        lastButton = selectedButton;
        selectedButton = button;
    }

    /// <summary>
    /// A price at or below the coin total deducts the price, records ownership in PlayerPrefs, and
    /// applies the item with saving. An already-owned key skips all of that. When coins fall short,
    /// the popup gets the shortfall: a price of 500 with 320 coins shows 180.
    /// </summary>
    public void OnApplyClothButtonPressed(int category)
    {
        if (currentItems[category].cnt <= GameController.instance.coins)
        {
            string itemName = Selector.instance.getClearName + "@" + currentItems[category].toParse;
            if (!PlayerPrefs.HasKey(itemName))
            {
                PlayerPrefs.SetInt(itemName, 1);
                GameController.instance.UpdateCoins(-currentItems[category].cnt);
                Debug.Log(currentItems[category].cnt + "   " + GameController.instance.coins);

                //update character model
                canvasUI.OnScelectClothButtonPressed(category, currentItems[category].id, true);
                //hide price text
                tags[category].transform.parent.gameObject.SetActive(false);

                if (selectedButton)
                {
                    selectedButton.Refresh();
                }
            }
        } else
        {
            needMoreStartPopup.gameObject.SetActive(true);
            needMoreStartPopup.Setup(currentItems[category].cnt - GameController.instance.coins);
            Debug.LogWarning("Need More Coins");
        }
        
        Debug.Log("To Save " + Selector.instance.getClearName + "@" + currentItems[category].toParse);

    }

    /// <summary>
    /// Reads the character held by the CC found in the scene, not Selector's object as OnEnable
    /// does; only characters with glasses toggle.
    /// </summary>
    public void HandleGlassButton()
    {
        CC cc = FindObjectOfType<CC>();

        AnimationEventReciever aer = cc.character.GetComponent<AnimationEventReciever>();

        if (aer.hasGlasses)
        {
            aer.ToggleGlasses();
            buttonGlass.Setup(aer.isEnabled);
        }
    }
}
