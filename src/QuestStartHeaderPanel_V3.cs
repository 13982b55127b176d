/*
 * Header buttons that return to the mode select scene or the home scene; each scene load runs as
 * the callback of ConnectCanvas_V3.StartConnection.
 */
using UnityEngine;

public class QuestStartHeaderPanel_V3 : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }

    public void BackButton()
    {
        ConnectCanvas_V3.Instance.StartConnection(() =>
        {
            Application.LoadLevel("ModeSelectScene_V3");
        });
    }

    public void HomeButton()
    {
        ConnectCanvas_V3.Instance.StartConnection(() =>
        {
            Application.LoadLevel("HomeScene_V3");
        });
    }
}
