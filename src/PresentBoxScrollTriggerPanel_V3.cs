/*
 * Turns on the child named Panel of any collider named PresentNode while it overlaps this trigger,
 * and turns it off again when it leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentBoxScrollTriggerPanel_V3 : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "PresentNode")
        {
            other.transform.FindChild("Panel").gameObject.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "PresentNode")
        {
            other.transform.FindChild("Panel").gameObject.SetActive(false);
        }
    }
}
