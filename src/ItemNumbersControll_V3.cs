/*
 * Shifts the limit and page labels 40 units left while this component is enabled and puts them
 * back when it is disabled. The resting positions are read again on every enable, so changes made
 * to them while disabled are kept.
 */
using UnityEngine;

public class ItemNumbersControll_V3 : MonoBehaviour {

    [SerializeField] private RectTransform m_limitRect;
    [SerializeField] private RectTransform m_pageRect;
    private Vector3 m_limitOriginalPosition;
    private Vector3 m_pageOriginalPosition;

    // Use this for initialization
    void OnEnable () {
        m_limitOriginalPosition = m_limitRect.localPosition;
        m_pageOriginalPosition = m_pageRect.localPosition;
        m_limitRect.localPosition = new Vector3(m_limitOriginalPosition.x - 40.0f, m_limitOriginalPosition.y, m_limitOriginalPosition.z);
        m_pageRect.localPosition = new Vector3(m_pageOriginalPosition.x - 40.0f, m_pageOriginalPosition.y, m_pageOriginalPosition.z);
    }

    void OnDisable()
    {
        m_limitRect.localPosition = m_limitOriginalPosition;
        m_pageRect.localPosition = m_pageOriginalPosition;
    }
}
