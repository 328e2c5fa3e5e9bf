using UnityEngine;

/// <summary>
/// A cloth button of the customization screen, numbered "category@index" by ClothEventSetup.
/// </summary>
public class ButtonHandler : MonoBehaviour
{
    [SerializeField]
    private int price;

    [SerializeField]
    private GameObject lockMark;

    [SerializeField]
    private GameObject wornMark;

    private string info;

    public void SetInfo(string info)
    {
        this.info = info;
    }

    private void OnEnable()
    {
        Refresh();
    }

    public void OnClick()
    {
        FindObjectOfType<CustomizeStateUIControls>().OnScelectClothButtonPressed(info, price, this);
    }

    /// <summary>
    /// The lock shows while the item is not owned; the worn mark on the saved item of its category.
    /// </summary>
    public void Refresh()
    {
        string[] s = info.Split('@');
        CC cc = FindObjectOfType<CC>();

        lockMark.SetActive(!PlayerPrefs.HasKey(Selector.instance.getClearName + "@" + info));
        wornMark.SetActive(SaveLoadData.LoadClothConfig(cc.configName)[int.Parse(s[0])] == int.Parse(s[1]));
    }
}
