/*
 * Keeps a single GameApplication_V3 alive across scene loads and stores each newly loaded scene's
 * name in a static field.
 */
using System;
using UnityEngine;

public class GameApplication_V3 : SingletonMonoBehaviour<GameApplication_V3>
{
    public static string loadedLevelName = string.Empty;

    private void Start()
    {
        // Any later copy destroys itself.
        if (this != SingletonMonoBehaviour<GameApplication_V3>.Instance)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        else
        {
            UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        }
    }

    private void OnLevelWasLoaded()
    {
        loadedLevelName = Application.loadedLevelName;
        Debug.Log(loadedLevelName);
    }
}
