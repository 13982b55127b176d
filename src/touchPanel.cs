/*
 * Draws an immediate-mode test panel whose buttons call the plugin's conversion and LTV send
 * methods. Start builds the shared button size options that OnGUI uses on every GUI pass. The two
 * text fields edit cvId and adId, and each LTV button parses cvId as an int at the moment it is
 * pressed. The last two buttons add extra parameters and overwrite adId before sending.
 */
using UnityEngine;

public class touchPanel : MonoBehaviour
{
    private GUILayoutOption buttonWidth;
    private GUILayoutOption buttonHeight;
    private int spaceHeight;

    /// <summary>
    /// Stored as a string because it is edited in a text field.
    /// </summary>
    private string cvId = "207";
    private string adId = "ad43721890";

    // Use this for initialization
    void Start()
    {
        buttonWidth = GUILayout.Width(300.0f);
        buttonHeight = GUILayout.Height(60.0f);
        spaceHeight = 10;
    }

    // Update is called once per frame
    void Update()
    {
    }

    //------------------------------
    void OnGUI()
    {
        //------------------------------
        GUILayout.BeginArea(new Rect(10, 10, 410, 450));

        if (GUILayout.Button("sendConversion", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendConversion");
            FoxPlugin.sendConversion("http://www.yahoo.co.jp");
        }

        GUILayout.Space(spaceHeight);
        GUILayout.BeginHorizontal();
        // TextField returns the edited text, and assigning it back keeps the input across frames.
        cvId = GUILayout.TextField(cvId, GUILayout.Width(200.0f), GUILayout.Height(30.0f));
        adId = GUILayout.TextField(adId, GUILayout.Width(200.0f), GUILayout.Height(30.0f));
        GUILayout.EndHorizontal();

        GUILayout.Space(spaceHeight);
        if (GUILayout.Button("sendLtv", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendLtv");
            // int.Parse throws if the field is empty or not numeric.
            FoxPlugin.sendLtv(int.Parse(cvId), adId);
        }

        GUILayout.Space(spaceHeight);
        if (GUILayout.Button("sendLtv parm add", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendLtv parm add");
            FoxPlugin.addParameter("parmsample", "val4317289");
            // Overwriting adId also changes what the text field shows on the next pass.
            adId = "436278194632718";
            FoxPlugin.sendLtv(int.Parse(cvId), adId);
        }

        GUILayout.Space(spaceHeight);
        // Same label as the button above; only the log text tells the two apart.
        if (GUILayout.Button("sendLtv parm add", buttonWidth, buttonHeight))
        {
            Debug.Log("start sendLtv parm add two");
            FoxPlugin.addParameter("parmsample2", "valtu9rqhtugiqr");
            FoxPlugin.addParameter("parmsample3", "val437151");
            adId = "5734829";
            FoxPlugin.sendLtv(int.Parse(cvId), adId);
        }

        GUILayout.EndArea();
        //-----------------
    }
}
