/*
 * While enabled, registers its UnityEvent as the newest Android back-key handler in
 * AndroidEscapeKey_V3's shared list, and removes it when disabled; both steps also re-arm the back
 * key by setting controlFlg true.
 */
using UnityEngine;

public class AndroidEscapeKeyAssist_V3 : MonoBehaviour {
	
	[SerializeField] UnityEngine.Events.UnityEvent	m_EscapeKeyEvent	= null;

	void OnEnable()
	{
		AndroidEscapeKey_V3.controlFlg = true;
		AndroidEscapeKey_V3.m_SendEventStack.Add (m_EscapeKeyEvent);
	}
	
	void OnDisable()
	{
		if (AndroidEscapeKey_V3.m_SendEventStack.Contains (m_EscapeKeyEvent)) {
			AndroidEscapeKey_V3.m_SendEventStack.Remove (m_EscapeKeyEvent);
		}
		AndroidEscapeKey_V3.controlFlg = true;
	}
	
	public int GetEventCount()
	{
		return m_EscapeKeyEvent.GetPersistentEventCount();
	}
	
	public void AddListener( UnityEngine.Events.UnityAction call )
	{
		m_EscapeKeyEvent.AddListener( call );
	}
	
	public void RemoveAllListeners()
	{
		m_EscapeKeyEvent.RemoveAllListeners();
	}
	
	public void RunListener()
	{
		m_EscapeKeyEvent.Invoke();
	}

	private void SelfDisappear()
	{
		GameObject.Destroy (this.gameObject);
	}

	public void ForceSet()
	{
		// Adds the event again even if it is already listed, while OnDisable removes only one
		// entry.
		OnEnable ();
	}
}
