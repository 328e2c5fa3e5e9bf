/*
 * Draws an immediate-mode panel of purchase buttons in two columns and forwards each click to the
 * matching method on inAppPurchase.
 */
using UnityEngine;

public class UI : MonoBehaviour {

    /// <summary>
    /// Must be assigned before the panel is used; if it is null, any wired button throws when
    /// clicked.
    /// </summary>
    public InAppPurchase inAppPurchase;

    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only while handling the
    /// click itself, so each press makes one purchase call.
    /// </summary>
    void OnGUI()
    {
        if(GUI.Button(new Rect(10,10,100,50), "BUY DOUBLE STARS"))
        {
            inAppPurchase.PurchaseDoubleStars();
        }
        if (GUI.Button(new Rect(10, 70, 100, 50), "BUY STARTER KIT"))
        {
        }
        if (GUI.Button(new Rect(10, 130, 100, 50), "BUY HILL STARS"))
        {
            inAppPurchase.PurchaseHillStars();
        }
        if (GUI.Button(new Rect(10, 180, 100, 50), "BUY ARM FUL OF STARS"))
        {
            inAppPurchase.PurchaseArmfulOfStars();
        }
        if (GUI.Button(new Rect(10, 240, 100, 50), "BUY STAR BAG"))
        {
            inAppPurchase.PurchaseStarBag();
        }
        if (GUI.Button(new Rect(200, 10, 100, 50), "BUY BOX STARS"))
        {
            inAppPurchase.PurchaseBoxStars();
        }

        if (GUI.Button(new Rect(200, 70, 100, 50), "BUY CARS STARS"))
        {
            inAppPurchase.PurchaseCarStars();
        }

        if (GUI.Button(new Rect(200, 130, 100, 50), "BUY 20 HP"))
        {
            inAppPurchase.Purchase20hp();
        }

        if (GUI.Button(new Rect(200, 180, 100, 50), "BUY 120 HP"))
        {
            inAppPurchase.Purchase120hp();
        }

        if (GUI.Button(new Rect(200, 240, 100, 50), "BUY 300 HP"))
        {
            inAppPurchase.Purchase300hp();
        }
    }
}
