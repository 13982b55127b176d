/*
 * Starts a panel at m_StartPos. On Play it activates the parent and slides the panel to local (0,
 * 0) over m_AnimeSpeed seconds, then invokes m_EndCallEvent.
 */
using UnityEngine;
using UnityEngine.Events;
public class ResultRewardViewAnimation_V3 : MonoBehaviour
{
    [SerializeField] private UnityEvent m_EndCallEvent;
    [SerializeField] private Vector3 m_StartPos;
    [SerializeField] private float m_AnimeSpeed;

    void Start () 
    {
	    transform.localPosition = m_StartPos;
	}

    public void Play()
    {
        transform.parent.gameObject.SetActive(true);

        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 0, "isLocal", true, "time", m_AnimeSpeed, "oncomplete", "EndCall"));
    }

    void EndCall()
    {
        m_EndCallEvent.Invoke();
    }

}
