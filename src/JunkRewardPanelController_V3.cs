/*
 * Fills rewardParent with one reward entry for each distinct item id across the given tasks, with
 * their amounts summed. The children left from earlier calls are destroyed first. The ids are then
 * gathered in first-seen order into a list, with a dictionary holding their totals. Each entry
 * gets the item's image, name, total and the count the user owns.
 */
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// ジャンク完了の報酬(コア)を並べる。同じアイテムは数をまとめて一つにする。
/// </summary>
public class JunkRewardPanelController_V3 : MonoBehaviour
{
	[SerializeField]
	private Transform rewardParent;

	[SerializeField]
	private GameObject rewardMaterialPrefab;

	public void TaskRewardMaterials(v3_task_data task)
	{
		TaskRewardMaterials(new List<v3_task_data> { task });
	}

	public void TaskRewardMaterials(List<v3_task_data> tasks)
	{
		// Removes the entries of any earlier call before the new ones are added.
		foreach (Transform child in rewardParent)
		{
			Destroy(child.gameObject);
		}

		// 出てきた順を保ったまま数を足す
		List<string> ids = new List<string>();
		Dictionary<string, int> nums = new Dictionary<string, int>();
		foreach (v3_task_data task in tasks)
		{
			for (int i = 0; i < task.gaining_item_array_num; i++)
			{
				string id = task.gaining_item_appli_item_id_array[i];
				// Example: tasks giving A×2, B×1 and A×3 yield two entries, A ×5 then B ×1.
				if (!nums.ContainsKey(id))
				{
					ids.Add(id);
					nums[id] = 0;
				}
				nums[id] += task.gaining_item_num_array[i];
			}
		}

		foreach (string id in ids)
		{
			GameObject obj = Instantiate(rewardMaterialPrefab);
			JunkRewardMaterial_V3 material = obj.GetComponent<JunkRewardMaterial_V3>();
			material.Initialize(rewardParent);
			material.appliItemID = id;
			material.SetImage(IResTextureManager.getTexture(GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + id + ".png"));
			material.SetRewardName(DataBaseV3Item.searchIDInfo(id).Name);
			material.SetRewardNum("×" + nums[id]);
			material.SetMaterial("所持:" + GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(id));
		}
	}
}
