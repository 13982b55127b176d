/*
 * Drives the area animation. Start shows one of two ucAnims objects at random and copies the
 * prefab set for ScenarioData_V3.selectedMapID into currentUnit. For map 2 only, it launches two
 * coroutines. One spawns random unit prefabs under unitPanel until unitCount runs out. The other
 * spawns explosion prefabs under explotionPanel every half second until explotionCount runs out.
 * CreateMoveUnits spawns units endlessly and sets each unit's direction from the picked index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class AreaAnimationView_V3 : MonoBehaviour {

	const float gandamCreateTimeSpan = 1.0f;
	const float zaguCreateTimeSpan   = 1.3f;
	const float explotionCreateTimeSpan = 0.5f;

	[SerializeField]
	private float createTimeSpan = 10f;
	private int zaguCount   = 4;
	private int gundamCount = 4;


	[SerializeField]
	private int unitCount    = 8;
	private int explotionCount = 6;

	[SerializeField]
	private Transform unitPanel;
	[SerializeField]
	private Transform explotionPanel;


	[SerializeField]
	private GameObject[] scenario1Units;
	[SerializeField]
	private GameObject[] unitObjects;
	[SerializeField]
	private List<GameObject> currentUnit;

	[SerializeField]
	private GameObject explotionObject;


	private int currentIndex;

	[SerializeField]
	private GameObject[] ucAnims;

	public void Start()
	{
		// Integer Range excludes the upper bound, so rand is 0 or 1 and each ucAnims entry is
		// shown half the time. The array needs at least two elements.
		int rand = UnityEngine.Random.Range(0, 2);
		if(rand == 0){
			ucAnims[0].SetActive(false);
			ucAnims[1].SetActive(true);
		}else{
			ucAnims[0].SetActive(true);
			ucAnims[1].SetActive(false);
		}

		GameObject[] CurrentArray = GetCurrentArray();

		currentUnit = new List<GameObject>();

		for(int i = 0 ; i < CurrentArray.Length; i++)
		{
			currentUnit.Add(CurrentArray[i]);
		}

		if(ScenarioData_V3.selectedMapID == 2)
		{
			StartCoroutine(createUnitObject ());
			StartCoroutine(createExplotion ());
		}

	}

	private GameObject[] GetCurrentArray()
	{
		// unitObjects is the fallback for any map ID without its own case.
		GameObject[] currentUnits = unitObjects;



		switch(ScenarioData_V3.selectedMapID)
		{

		case 1:
			currentUnits = scenario1Units;
			break;

		case 2:
			currentUnits = unitObjects;
			break;

		// Other map IDs keep unitObjects and log a warning that no prefabs are set for that
		// scenario in the inspector.
		default:
			Debug.LogWarning("シナリオ" + ScenarioData_V3.selectedMapID + "用にプレハブが設定されてません。インスペクタで設定してください");
			break;
		}

		return currentUnits;
	}

	private IEnumerator createUnitObject()
	{
		while(true)
		{
			// The count is checked before spawning, so a unitCount of 8 gives exactly eight units,
			// each followed by a wait.
			if(unitCount == 0)
			{
				break;
			}

			GameObject unit = UnityEngine.Object.Instantiate(getRandomUnitObject()); 

			unit.transform.SetParent(unitPanel);

			yield return new WaitForSeconds(getRandomCreateTimeSpan());

			// The decrement comes after the wait, so the loop ends one wait after the last spawn.
			unitCount --;
		}
	}

	private GameObject getRandomUnitObject(){

		// The index is kept in currentIndex so that CreateMoveUnits can read it after the pick.
		// The exclusive upper bound covers the whole list.
		currentIndex = UnityEngine.Random.Range(0, currentUnit.Count);

		return currentUnit[currentIndex];
	}

	private float getRandomCreateTimeSpan()
	{
		// The constants serve only as bounds, so each wait is drawn between 1.0 and 1.3 seconds.
		float rate = UnityEngine.Random.Range (gandamCreateTimeSpan, zaguCreateTimeSpan);
		
		return rate;
	}

	private IEnumerator createExplotion()
	{
		while(true)
		{
			if(explotionCount == 0)
			{
				break;
			}

			GameObject explotion = UnityEngine.Object.Instantiate(explotionObject); 

			explotion.transform.SetParent(explotionPanel);

			// With six explosions at 0.5 second spacing, the last one appears 2.5 seconds after
			// the first.
			yield return new WaitForSeconds(explotionCreateTimeSpan);

			explotionCount --;
		}
	}

	private IEnumerator CreateMoveUnits()
	{
		while (true) {

			GameObject unit = UnityEngine.Object.Instantiate (getRandomUnitObject ()); 
			
			unit.transform.SetParent (unitPanel);

			// Even indices start at the right edge and move left; odd indices start at the left
			// edge and move right.
			if(currentIndex % 2 == 0){
				unit.GetComponent<AreaAnimUnitController>().SetLeftOrRight(true);
			}else{
				unit.GetComponent<AreaAnimUnitController>().SetLeftOrRight(false);
			}
			yield return new WaitForSeconds (getRandomCreateTimeSpan ());
		}

	}

}
