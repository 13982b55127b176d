/*
 * Raises the enable and disable events of its object and, on disable, closes popups that would
 * otherwise stay open. An active sort panel has its first child's EditListSortPopup_V3 told to
 * disappear. Each popup parent has only its first child checked: an active EditPopupList_V3 is
 * told to disappear, while an active DialogPopup_V3, AutoOrganizationPopup_V3 or CommonPopup_V3 is
 * destroyed at once, and in each of these cases the parent is hidden.
 */
using UnityEngine;
using UnityEngine.Events;

public class EditActiveCheck_V3 : MonoBehaviour
{
	public UnityEvent eventEnable;
	public UnityEvent eventDisable;
	[SerializeField]
	private GameObject	sortpanel;

	[SerializeField]
	private GameObject[] popupParents;

	void OnEnable ()
	{
		if(eventEnable != null)
			eventEnable.Invoke();

	}
	
	void OnDisable ()
	{
		if(eventDisable != null)
			eventDisable.Invoke();
		
		// The sort panel's first child must hold an EditListSortPopup_V3 whenever the panel is
		// active in the hierarchy.
		if (sortpanel != null && sortpanel.activeInHierarchy)
				sortpanel.transform.GetChild (0).GetComponent<EditListSortPopup_V3> ().Disappear ();


		////ポップアップが残ってしまうので、ここで削除しておきます。
		//ポップアップの親オブジェクト、各タブに残ってるポップアップを消すための処理です。
		//シーンから出たときに情報残りがち…
		if(popupParents != null){
			for(int i=0;i<popupParents.Length;i++)
			{
				// Empty array slots are skipped so one unassigned parent does not stop the rest.
				if(popupParents[i] == null){
					continue;
				}
				if (popupParents [i].transform.childCount > 0) {
					if (popupParents [i].transform.GetChild (0).gameObject.activeInHierarchy && popupParents [i].transform.GetChild (0).GetComponent<EditPopupList_V3> () != null) {
						popupParents [i].transform.GetChild (0).GetComponent<EditPopupList_V3> ().Disappear ();
						popupParents [i].gameObject.SetActive (false);
					} else if (popupParents [i].transform.GetChild (0).gameObject.activeInHierarchy && popupParents [i].transform.GetChild (0).GetComponent<DialogPopup_V3> () != null) {
						Destroy(popupParents [i].transform.GetChild (0).gameObject);
						popupParents [i].gameObject.SetActive (false);
					} else if (popupParents [i].transform.GetChild (0).gameObject.activeInHierarchy && popupParents [i].transform.GetChild (0).GetComponent<AutoOrganizationPopup_V3> () != null) {
						Destroy(popupParents [i].transform.GetChild (0).gameObject);
						popupParents [i].gameObject.SetActive (false);
					} else if (popupParents [i].transform.GetChild (0).gameObject.activeInHierarchy && popupParents [i].transform.GetChild (0).GetComponent<CommonPopup_V3> () != null) {
						Destroy(popupParents [i].transform.GetChild (0).gameObject);
						popupParents [i].gameObject.SetActive (false);
					}
				}

			}

		}

	}
}
