using UnityEngine;

public class purotocolscene : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Loads the scene by name, so a scene called ProtocolTest must be in the build settings.
    /// </summary>
    public void OnProtocolTestLevel()
    {
        Application.LoadLevel("ProtocolTest");
    }
}
