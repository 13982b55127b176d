/*
 * Plays the reward animation for the current task. It reads the task data, fills up to four rows
 * of eight material slots with item textures, and then starts a normal or bonus animation. Start
 * hides the object, so it stays inactive until it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using PrilaLio;

public class JunkPlayAnimationController_V3 : MonoBehaviour 
{
	[SerializeField]
	private JunkAnimationController_V3 animeController;

	[SerializeField]
	private JunkStatus_V3 junkStatus;

	public void Start()
	{
		gameObject.SetActive(false);
	}

	public void PlayAnimetion(int type = 0)
	{
		GameConnectProt.v3_task_data taskData = junkStatus.GetTaskData();

		// Rows run 0 to 3. With gaining_item_array_num of 10, row 0 shows slots 0–7, row 1 shows 8
		// and 9 and hides 10–15, and rows 2 and 3 are turned off.
		for(int i = 0; i < 4; i++)
		{
			if(taskData.gaining_item_array_num > 8 * i)
			{
				animeController.RewardLoopActiveChange(i,true);
				// j is the overall item index, not a position within the row.
				for(int j = 8 * i; j < 8 * i +8; j++)
				{
					if(taskData.gaining_item_array_num > j)
					{
						animeController.MaterialTextureChange(i,j,GroupCheck (taskData.gaining_item_appli_item_id_array[j]));
						animeController.MaterialActiveChange(i,j,true);
					}
					else
					{
						animeController.MaterialActiveChange(i,j,false);
					}
				}
			}
			else
			{
				animeController.RewardLoopActiveChange(i,false);
			}
		}

		// Only type 0 gives NORMAL; any other value gives BONUS.
		JunkAnimationController_V3.AnimationType animationType = (type == 0 ? JunkAnimationController_V3.AnimationType.NORMAL : JunkAnimationController_V3.AnimationType.BONUS);
		animeController.PlayAnimation(animationType);
	}

	public void SetLoopCallback(System.Func<bool> isLoopCallback)
	{
		animeController.SetLoopCallback(isLoopCallback);
	}

	Texture GroupCheck( string appliID )
	{
		// long.Parse throws if the id is not numeric, and ids below 6000000000 fall through every
		// branch and return null.
		long num = long.Parse( appliID );

		//マテリアル
		if( num >= 9000000000 ){
			string path = GameResourcesRoot.TEXTURE_PATH +  "tip/item/it_" + appliID + ".png";
			return IResTextureManager.getTexture (path);
		}
		//工事
		else if( num >= 8000000000 ){
			string path = GameResourcesRoot.TEXTURE_PATH +  "tip/item/it_" + appliID + ".png";
			return IResTextureManager.getTexture (path);
		}
		//フレーム
		else if( num >= 7000000000 ){
			string path = GameResourcesRoot.TEXTURE_PATH +  "tip/item/it_" + appliID + ".png";
			return IResTextureManager.getTexture (path);
		}
		else if( num >= 6000000000 ){
			string path = GameResourcesRoot.TEXTURE_PATH +  "tip/item/it_" + appliID + ".png";
			return IResTextureManager.getTexture (path);
		}

		return null;
	}
}
