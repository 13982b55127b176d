/*
 * Builds and reads back the popup listing the replaceable parts of the selected unit or character
 * before re-strengthening. CreatePopup fills two display-only icons from DataHolder and adds one
 * row per changeable slot under exchangeParent, choosing prefab and setup by slot index and
 * DataHolder.isUnit. On the re-strengthen button, CollectData walks the same rows in hierarchy
 * order, so row position is the slot index, and writes the ids and changed flags back to
 * DataHolder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class ExchangePopup : MonoBehaviour {

    [SerializeField]
    GameObject contentPrefab;
    [SerializeField]
    GameObject charaContentPrefab;
	[SerializeField]
	GameObject exchangeParent;
	List<string> ids;
	List<bool> isChanged;
    [SerializeField]
    Scrollbar scrollBar;

    [SerializeField]
    ListIcon_V3[] listIcons;

    [SerializeField]
    Text currentCapital;

    /// <summary>
    /// Runs on every activation, so capital and scroll position refresh each time the popup opens.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(DelayReset());
        currentCapital.text = GlobalDatas.m_userdata.m_capital.ToString();
    }

    /// <summary>
    /// The 0.1-second wait applies the scrollbar reset after the enabling frame rather than during
    /// it.
    /// </summary>
    IEnumerator DelayReset()
    {
        yield return new WaitForSeconds(0.1f);
        scrollBar.value = 1;
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Old rows are cleared first so repeated openings do not stack rows.
	/// </summary>
	public void CreatePopup()
	{
		ClearChilds();

        // listIcons needs at least two entries: index 0 shows the base, index 1 the material.
        listIcons[0].data = SingletonMonoBehaviour<DataHolder>.Instance.baseIconData;
        listIcons[1].data = SingletonMonoBehaviour<DataHolder>.Instance.materialIconData;

        for(int i = 0; i < listIcons.Length; ++i)
        {
            listIcons[i].UpdateIcon();
            listIcons[i].GetComponent<Button>().enabled = false;
        }

        // With isUnit and changeableNum 5, slots 0 to 2 get ExchangeContent rows, slot 3 an
        // ability row and slot 4 a specific-attack row; for a character every slot gets an
        // ExchangeCharaContent row set up by its index.
        for (int i = 0; i < SingletonMonoBehaviour<DataHolder>.Instance.changeableNum; ++i)
		{
            if (SingletonMonoBehaviour<DataHolder>.Instance.isUnit){
                if (i < 3){
                    GameObject obj = Instantiate(contentPrefab);
                    obj.transform.SetParent(exchangeParent.transform);
                    // SetParent keeps the world transform by default, which can alter local scale
                    // under a scaled canvas, so scale is reset to one.
                    obj.transform.localScale = Vector3.one;
                    obj.GetComponent<ExchangeContent>().SetInfo(i);
                }
                else if (i < 4)
                {
                    GameObject obj = Instantiate(charaContentPrefab);
                    obj.transform.SetParent(exchangeParent.transform);
                    obj.transform.localScale = Vector3.one;
                    obj.GetComponent<ExchangeCharaContent>().SetAbilityInfo();
                }
                else
                {
                    GameObject obj = Instantiate(charaContentPrefab);
                    obj.transform.SetParent(exchangeParent.transform);
                    obj.transform.localScale = Vector3.one;
                    obj.GetComponent<ExchangeCharaContent>().SetSpecificAtkInfo();
                }
            }
            else{
                GameObject obj = Instantiate(charaContentPrefab);
                obj.transform.SetParent(exchangeParent.transform);
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<ExchangeCharaContent>().SetInfo(i);
            }
		}
	}

	public void OnClickCloseButton()
	{
		transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Disappear();
		SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.SetUnderInformation(1);
	}

	public void OnClickReStrengthenButton()
	{
		// Collecting first means DataHolder already holds lastIds and isWeaponChanged when the
		// confirm popup is created.
		CollectData();
		transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Disappear();
		SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.AppearConfirmPopup();
	}

	void CollectData()
	{
		ids = new List<string>();
		isChanged = new List<bool>();

		int childCount = 0;
		if (SingletonMonoBehaviour<DataHolder>.Instance.isUnit){
			foreach (Transform exchangeObj in exchangeParent.transform)
			{
				// Slots 0 to 2 read that slot's weapon id from an AceMSObject built from the row's
				// currentID; slot 3 gives an ability id and slot 4 the specific attack id.
				switch (childCount)
				{
				case 0:
                    case 1:
                    case 2:
                        {
                            var targetContent = exchangeObj.GetComponent<ExchangeContent>();
                            var mstForEdit = AceMSObject.createObject(targetContent.currentID);
                            ids.Add(mstForEdit.getWeaponID(childCount));//新しい装備品のID
                            isChanged.Add(targetContent.isChanged);     //装備品が変更されたかどうか
                            break;
                        }
                    case 3:
                        {
                            var targetContent = exchangeObj.GetComponent<ExchangeCharaContent>();
                            var mstForEdit = AceMSObject.createObject(targetContent.currentID);
                            // At slot 3 the index is 3 - 3 = 0, the first ability.
                            ids.Add(mstForEdit.getAbilityID(childCount - 3).ToString());//新しいアビリティのID
                            isChanged.Add(targetContent.isChanged); //アビリティが変更されたかどうか
                            break;
                        }
                    case 4:
                        {
                            var targetContent = exchangeObj.GetComponent<ExchangeCharaContent>();
                            var mstForEdit = AceMSObject.createObject(targetContent.currentID);
                            ids.Add(mstForEdit.getSaveData().specificAtk_id.ToString());//新しい装備品のID
                            isChanged.Add(targetContent.isChanged);     //装備品が変更されたかどうか
                            break;
                        }
				}
				++childCount;
			}
		}
		else{
			// Every character row is ExchangeCharaContent: slots 0 to 2 read passive skill ids by
			// slot, 3 the skill combination id, 4 the specific id.
			foreach (Transform exchangeObj in exchangeParent.transform)
			{
				var targetContent = exchangeObj.GetComponent<ExchangeCharaContent>();
				var mstForEdit = AceCharaObject.createObject(targetContent.currentID);
				switch (childCount)
				{
					case 0:
					case 1:
					case 2:
					ids.Add(mstForEdit.getSaveData().passiveSkillIDs[childCount]);//新しい装備品のID
					break;
					case 3:
					ids.Add(mstForEdit.getSaveData().skillCombinationID);//新しいアビリティのID
					break;
					case 4:
					ids.Add(mstForEdit.getSaveData().specificID.ToString());//新しい装備品のID
					break;
				}
				isChanged.Add(targetContent.isChanged);	//装備品が変更されたかどうか
				++childCount;
			}
		}
		// Fresh lists are made on each call, so lists handed to DataHolder earlier are not changed
		// by later calls.
		SingletonMonoBehaviour<DataHolder>.Instance.lastIds = ids;
		SingletonMonoBehaviour<DataHolder>.Instance.isWeaponChanged = isChanged;
	}

	void ClearChilds()
	{
		foreach (Transform obj in exchangeParent.transform)
		{
			Destroy(obj.gameObject);
		}
	}
}
