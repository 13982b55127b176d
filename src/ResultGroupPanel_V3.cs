/*
 * Fills one force group on the result screen with member icons and level-up markers.
 * SetForceNumber hides the whole group when the force was not sortied. Otherwise it walks the
 * eight slot panels, hides any whose unit ID is "0", and sets textures and item IDs on the rest.
 * Slot 7, the leader, uses ace data, slot 6 uses ship and character data, and slots 0 to 5 use
 * unit and character data. For slots 0 to 6 it compares each object's level before and after
 * applying the battle exp, and shows LevelUpAnime when the level changed and the battle was
 * cleared.
 */
using UnityEngine;
using UnityEngine.UI; // Required when Using UI elements.

//==============================================================
/**
 * リザルトのグループ管理用スクリプト.
 */
//------------------------------------------------------
/** 変更履歴
 * 2014/11/06 リリース用に新規作成.
 */
//==============================================================
public class ResultGroupPanel_V3 : MonoBehaviour {
	/// <summary>
	/// This list needs at least eight panels in slot order, each with UnitImage and CharImage
	/// children (plus OPImage for the leader) that carry RawImage and ResultIconController_V3.
	/// </summary>
	[SerializeField]
	private System.Collections.Generic.List<GameObject> memberPanel;

	//編成に数字をセットしてパネル栗アニメを流す.
	public void SetForceNumber( byte num )
	{
		// num indexes both m_sortie_flag and m_force, and an unsortied force only hides this
		// group.
		if ( GlobalDatas_V3.m_userdata.m_sortie_flag [num] == true )
		{
			this.gameObject.SetActive ( true );
			
			ForceInfo_V3 [] forceData = GlobalDatas_V3.m_userdata.m_force [num];
			// Only slots 0 to 7 are shown here, even though the force holds more slots.
			for ( int cnt = 0; cnt < 8; cnt++ )
			{
				// A slot is hidden by its unit ID alone, even when it has a character.
				if ( forceData [cnt].UnitNumber == "0" )
				{
					memberPanel [cnt].SetActive ( false );
				}
				else
				{
					memberPanel [cnt].SetActive ( true );
					//キャラとユニットの取得クラスは違うので、もう少し長い記述になる.
					
					int exp = ScenarioData_V3.selectedInfo.exp;
					// Exp counts only on a clear: with clear 1 and a scenario exp of 120, each
					// object gets 120, otherwise 0.
					exp = ( SingletonMonoBehaviour<BattleData_V3>.Instance.clear == 1 ? exp : 0 );
					
					if ( cnt == 7 )
					{//隊長.
						// The leader is looked up in ace save data and gets images only, with no
						// exp or level-up check. A lookup that returns null leaves that image and
						// item ID as they were.
						AceUnitData unitData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(forceData [cnt].UnitNumber) ;
						if (unitData != null)
						{
							//パスを作る.
							string path = GameResourcesRoot.TEXTURE_PATH +"tip/unit/" + "mst_" + unitData.id.ToString () + ".png" ;
							
							//画像を取得.
							Texture t = IResTextureManager.getTexture(path);
							
							//編成リストとして画像をセット.
							memberPanel [cnt].transform.FindChild ( "UnitImage" ).GetComponent<RawImage>().texture = t;
							//プレファブにユニットIDを登録、
							memberPanel [cnt].transform.FindChild ( "UnitImage" ).GetComponent<ResultIconController_V3>().itemID = forceData [cnt].UnitNumber;
						}
						AceCharData charData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(forceData [cnt].CharNumber);
						if (charData != null)
						{
							//パスを作る.
							string path = GameResourcesRoot.TEXTURE_PATH + "tip/chara/" + "ct_" + charData.id.ToString () + ".png" ;
							
							//画像を取得.
							Texture tc = IResTextureManager.getTexture(path);
							
							//編成リストとして画像をセット.
							memberPanel [cnt].transform.FindChild ( "CharImage" ).GetComponent<RawImage>().texture = tc;
							//プレファブにキャラIDを登録、
							memberPanel [cnt].transform.FindChild ( "CharImage" ).GetComponent<ResultIconController_V3>().itemID = forceData [cnt].CharNumber;
						}
						// The option part uses the same path pattern, so id 5 gives TEXTURE_PATH +
						// "tip/op/op_5.png".
						OpData opData = GlobalDatas.m_userdata.searchItemIDOpSaveData(forceData[cnt].OpNumber);
						if(opData != null){
							//パスを作る.
							string path = GameResourcesRoot.TEXTURE_PATH + "tip/op/" + "op_" + opData.id.ToString () + ".png" ;
							
							//画像を取得.
							Texture tc = IResTextureManager.getTexture(path);
							
							//編成リストとして画像をセット.
							memberPanel [cnt].transform.FindChild ( "OPImage" ).GetComponent<RawImage>().texture = tc;
							//プレファブにオプションIDを登録、
							memberPanel [cnt].transform.FindChild ( "OPImage" ).GetComponent<ResultIconController_V3>().itemID = forceData [cnt].OpNumber;

						}
					}
					else if ( cnt == 6 )
					{
						// Slot 6 is the ship: ship save data supplies the texture, and a WSObject
						// built from its item_id is used for the level check.
						ShipData warshipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(forceData [cnt].UnitNumber) ;
						if (warshipData != null)
						{
							//パスを作る.
							string path = GameResourcesRoot.TEXTURE_PATH + "tip/ship/" + "wst_" + warshipData.id.ToString () + ".png" ;
							
							//画像を取得.
							Texture t = IResTextureManager.getTexture(path);
							
							//編成リストとして画像をセット.
							memberPanel [cnt].transform.FindChild ( "UnitImage" ).GetComponent<RawImage>().texture = t;
							//プレファブにユニットIDを登録、
							memberPanel [cnt].transform.FindChild ( "UnitImage" ).GetComponent<ResultIconController_V3>().itemID = forceData [cnt].UnitNumber;

							UnitObject warship = WSObject.createObject (warshipData.item_id);
							// The level before setNowExp is kept so a change can be detected
							// afterwards. When clear is not 1, exp is 0 and the marker stays off
							// in any case.
							int oldLevel = warship.getLevel ();
							warship.setNowExp (exp);
							if ( oldLevel != warship.getLevel() && SingletonMonoBehaviour<BattleData_V3>.Instance.clear == 1 )
							{
								memberPanel [cnt].transform.FindChild ( "UnitImage/LevelUpAnime" ).gameObject.SetActive(true);
							}
						}
						CharData charData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(forceData [cnt].CharNumber);
						if (charData != null)
						{
							//パスを作る.
							string path = GameResourcesRoot.TEXTURE_PATH + "tip/chara/" + "ct_" + charData.id.ToString () + ".png" ;
							
							//画像を取得.
							Texture tc = IResTextureManager.getTexture(path);
							
							//編成リストとして画像をセット.
							memberPanel [cnt].transform.FindChild ( "CharImage" ).GetComponent<RawImage>().texture = tc;
							//プレファブにキャラIDを登録、
							memberPanel [cnt].transform.FindChild ( "CharImage" ).GetComponent<ResultIconController_V3>().itemID = forceData [cnt].CharNumber;

							CharaObject chara = CharaObject.createObject (charData.item_id);
							int oldLevel = chara.getLevel ();
							chara.setNowExp (exp);
							if ( oldLevel != chara.getLevel() && SingletonMonoBehaviour<BattleData_V3>.Instance.clear == 1 )
							{
								memberPanel [cnt].transform.FindChild ( "CharImage/LevelUpAnime" ).gameObject.SetActive(true);
							}
						}
					}
					else
					{//ユーザ.
						// Slots 0 to 5 are regular units, so id 12 gives the path TEXTURE_PATH +
						// "tip/unit/mst_12.png".
						UnitData unitData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(forceData [cnt].UnitNumber) ;
						if (unitData != null)
						{
							//パスを作る.
							string path = GameResourcesRoot.TEXTURE_PATH +"tip/unit/" + "mst_" + unitData.id.ToString () + ".png" ;
							
							//画像を取得.
							Texture t = IResTextureManager.getTexture(path);
							
							//編成リストとして画像をセット.
							memberPanel [cnt].transform.FindChild ( "UnitImage" ).GetComponent<RawImage>().texture = t;
							//プレファブにユニットIDを登録、
							memberPanel [cnt].transform.FindChild ( "UnitImage" ).GetComponent<ResultIconController_V3>().itemID = forceData [cnt].UnitNumber;

							UnitObject unit = MSObject.createObject (unitData.item_id);
							int oldLevel = unit.getLevel ();
							unit.setNowExp (exp);
							if ( oldLevel != unit.getLevel() && SingletonMonoBehaviour<BattleData_V3>.Instance.clear == 1 )
							{
								memberPanel [cnt].transform.FindChild ( "UnitImage/LevelUpAnime" ).gameObject.SetActive(true);
							}
						}
						CharData charData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(forceData [cnt].CharNumber);
						if (charData != null)
						{
							//パスを作る.
							string path = GameResourcesRoot.TEXTURE_PATH + "tip/chara/" + "ct_" + charData.id.ToString () + ".png" ;
							
							//画像を取得.
							Texture tc = IResTextureManager.getTexture(path);
							
							//編成リストとして画像をセット.
							memberPanel [cnt].transform.FindChild ( "CharImage" ).GetComponent<RawImage>().texture = tc;
							//プレファブにキャラIDを登録、
							memberPanel [cnt].transform.FindChild ( "CharImage" ).GetComponent<ResultIconController_V3>().itemID = forceData [cnt].CharNumber;
							
							// Characters get the same before-and-after level check, and their
							// marker is CharImage/LevelUpAnime.
							CharaObject chara = CharaObject.createObject (charData.item_id);
							int oldLevel = chara.getLevel ();
							chara.setNowExp (exp);
							if ( oldLevel != chara.getLevel() && SingletonMonoBehaviour<BattleData_V3>.Instance.clear == 1 )
							{
								memberPanel [cnt].transform.FindChild ( "CharImage/LevelUpAnime" ).gameObject.SetActive(true);
							}
						}
					}
				}
			}
		}
		else
		{
			//表示オフ.
			this.gameObject.SetActive ( false );
		}
	}
}
