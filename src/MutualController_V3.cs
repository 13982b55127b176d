/*
 * Cycles a list of GameObjects so one is active at a time, each for m_MutualTime_sec in turn.
 * Update recomputes the loop length from the current count every frame and picks the index from
 * time since level load.
 */
using UnityEngine;
using System.Collections.Generic;

//いずれかが排他的に有効になるためのコントローラ
public class MutualController_V3 : MonoBehaviour {
	
	[SerializeField]
	List<GameObject> mutualList = new List<GameObject>();	//対象と成るGameObjectのリスト
	[SerializeField]
	float m_MutualTime_sec = 3.0f;	//切り替わり時間 list*m_MutualTime_secの時間でLoop
	float m_LoopTime;	//ループ時間
	
	
	//リストに追加
	public void AddMutual(GameObject addObj){
		if(!mutualList.Contains(addObj)){
			mutualList.Add(addObj);
			m_LoopTime = m_MutualTime_sec * mutualList.Count;
		}
	}
	
	//指定のリストを削除
	public void RemoveMutual(GameObject removeObj){
		if(mutualList.Contains(removeObj)){
			mutualList.Remove(removeObj);
			m_LoopTime = m_MutualTime_sec * mutualList.Count;
		}
	}
	
	//Listをすべてクリア
	public void AllRemoveMutual(){
		// Objects are deactivated before removal, because Update stops touching them once they
		// leave the list.
		for(int i = 0 ; i < mutualList.Count ; i++){
			if(mutualList[i] != null){
				mutualList[i].SetActive(false);
			}
		}
		mutualList.Clear();
	}
	
	
	void Update () {
		if(mutualList.Count>0)	//1つ以上のリストがあれば
		{
			m_LoopTime = m_MutualTime_sec * mutualList.Count;
			// E.g. 3 objects at 3 s give a 9 s loop; at 16 s, 16 % 9 = 7 and floor(7 / 3) = 2
			// activates the third object.
			float tmpTime = Time.timeSinceLevelLoad % m_LoopTime;
			int tmpCurke = Mathf.FloorToInt(tmpTime / m_MutualTime_sec);
			for(int i = 0 ; i < mutualList.Count ; i++)
			{
				if(mutualList[i] != null){
					mutualList[i].SetActive(tmpCurke == i ? true:false);
				}
			}
		}
	}
}
