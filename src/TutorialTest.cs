/*
 * Test hook that creates the tutorial prefab, then calls SkipCheckPopup when the tutorial
 * controller instance exists and its progress is NULL.
 */
using UnityEngine;

public class TutorialTest : MonoBehaviour {

	[SerializeField]
	private GameObject tutorialPrefab;

	void Start () {
	
	}

	void Update () {
	
	}

	public void TestButton()
	{
		GameObject.Instantiate(tutorialPrefab);
		if(TutorialProcessController_V3.INSTANCE != null 
		   && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.NULL)
		{
			TutorialProcessController_V3.INSTANCE.SkipCheckPopup();
		}
	}
}
