/*
 * Draws an immediate-mode test panel in which each button sends one analytics call with fixed
 * sample values. The buttons ending in A pass null for the optional arguments, and the ones ending
 * in B fill them in, so both forms of each call can be tried. The button size options are built
 * once in Start and reused on every OnGUI pass.
 */
using UnityEngine;

public class touchPanelAnalytics : MonoBehaviour
{
    private GUILayoutOption buttonWidth;
    private GUILayoutOption buttonHeight;

    // Use this for initialization
    void Start()
    {
        buttonWidth = GUILayout.Width(300.0f);
        buttonHeight = GUILayout.Height(60.0f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    //------------------------------
    void OnGUI()
    {
        //------------------------------
        GUILayout.BeginArea(new Rect(10, 10, 410, 600));

        if (GUILayout.Button("sendStartSession", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendStartSession");
            FoxPlugin.sendStartSession();
        }

        // Session start and end are separate buttons, and nothing here enforces their order.
        if (GUILayout.Button("sendEndSession", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendEndSession");
            FoxPlugin.sendEndSession();
        }

        if (GUILayout.Button("sendEventA", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendEventA");
            // Action and label are null, and the value is 99.
            FoxPlugin.sendEvent("eventName", null, null, 99);
        }

        if (GUILayout.Button("sendEventB", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendEventB");
            FoxPlugin.sendEvent("eventName", "action", "label", 99);
        }

        if (GUILayout.Button("sendEventPurchaseA", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendEventPurchaseA");
            // Price 1.99 and quantity 1, with action, label and the last argument null; the B
            // button passes a currency code there.
            FoxPlugin.sendEventPurchase("eventName", null, null, "orderId", "sku", "itemName", 1.99, 1, null);
        }

        if (GUILayout.Button("sendEventPurchaseB", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendEventPurchaseB");
            FoxPlugin.sendEventPurchase("eventName", "action", "label", "orderId", "sku", "itemName", 1.99, 1, "JPY");
        }

        if (GUILayout.Button("sendUserInfoA", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendUserInfoA");
            // Only the user id is set, and all five attributes are null.
            FoxPlugin.sendUserInfo("userId", null, null, null, null, null);

        }

        if (GUILayout.Button("sendUserInfoB", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendUserInfoB");
            FoxPlugin.sendUserInfo("userId", "userAttr1", "userAttr2", "userAttr3", "userAttr4", "userAttr5");
        }

        GUILayout.EndArea();
        //-----------------
    }
}
