/*
 * A MonoBehaviour whose Start and Update have no body.
 */
using UnityEngine;
using UnityEngine.UI;
using PrilaLio;

public class CommonPopup : MonoBehaviour {

    private void Start()
    {

    }

    private void Update()
    {
    }
}
