/*
 * Fills the login bonus popup from the static data in LoginBonusData_V3. It draws the login count
 * as digit sprites, sets a thumbnail in each bonus slot, and shows today's reward, which is entry
 * 0 of the id and amount arrays. Init runs these three steps in order, and the scene manager calls
 * it before it starts the move animation. GetNameByID picks a name source from the numeric band an
 * id falls in. Rewards in the capital band show an amount decoded from the id instead of a count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusPopupPanel_V3 : MonoBehaviour
{

	[SerializeField] private Sprite[]			numSprite;
	[SerializeField] private Image[]			numImage;
	[SerializeField] private BonusItem_V3[]		bonusItems;
	[SerializeField] private MoveObjectController_V3	moveObjectController;
	[SerializeField] private RawImage			currentItemImage;
	[SerializeField] private Text				currentBonusItemText;
	[SerializeField] private Text				currentItemCount;

	public void Init()
	{
		setLoginCount();
		setLoginBonuPopup();
		setCurrentBonusView();
	}

	/// <summary>
	/// Digits are placed least significant first, so numImage[0] holds the ones digit. Images for
	/// digits that are not needed are left untouched, so a count of 7 only activates numImage[0].
	/// </summary>
	void setLoginCount()
	{
        if (LoginBonusData_V3.continuation_num <= 9)
        {
			numImage[0].gameObject.SetActive(true);
            numImage[0].sprite = numSprite[LoginBonusData_V3.continuation_num];
        }
        else
        {
            if (LoginBonusData_V3.continuation_num > 9 && LoginBonusData_V3.continuation_num <= 99)
            {
				var temp = new int[2];
				// Example: 47 gives tens 4 and ones 47 - 40 = 7.
				temp[1] =  LoginBonusData_V3.continuation_num / 10;
				temp[0] = LoginBonusData_V3.continuation_num - (temp[1] * 10);
				numImage[0].gameObject.SetActive(true);
				numImage[1].gameObject.SetActive(true);
				numImage[0].sprite = numSprite[temp[0]];
				numImage[1].sprite = numSprite[temp[1]];
            }
            else if (LoginBonusData_V3.continuation_num > 99)
            {
				var temp = new int[3];
				// Example: 215 gives hundreds 2, tens (215 - 200) / 10 = 1 and ones 215 - 200 - 10
				// = 5.
				temp[2] = LoginBonusData_V3.continuation_num / 100;
				temp[1] = (LoginBonusData_V3.continuation_num - (temp[2] * 100)) / 10;
				temp[0] = LoginBonusData_V3.continuation_num - (temp[2] * 100) - (temp[1] * 10);
				numImage[0].gameObject.SetActive(true);
				numImage[1].gameObject.SetActive(true);
				numImage[2].gameObject.SetActive(true);
				numImage[0].sprite = numSprite[temp[0]];
				numImage[1].sprite = numSprite[temp[1]];
				numImage[2].sprite = numSprite[temp[2]];
            }
        }
	}

	/// <summary>
	/// Slot i shows the thumbnail for c_app_id_array[i]. The id array must therefore hold at least
	/// as many entries as bonusItems, and each entry must parse as an int or int.Parse throws. A
	/// null texture leaves the slot's existing icon in place.
	/// </summary>
	void setLoginBonuPopup()
	{
        for (int i = 0; i < bonusItems.Length; i++ )
        {
			int id = int.Parse(LoginBonusData_V3.c_app_id_array[i]);
			Texture tex = IResTextureManager.getTexture (GameParameter.getThumbnailPath (id));
			bonusItems [i].SetIcon (tex);
        }
	}

	/// <summary>
	/// Today's reward is always entry 0 of both arrays.
	/// </summary>
	void setCurrentBonusView()
	{
        //本日の獲得報酬
		int id = int.Parse(LoginBonusData_V3.c_app_id_array[0]);
		Texture tex = IResTextureManager.getTexture (GameParameter.getThumbnailPath (id));
		if (null != tex) {
			currentItemImage.texture = tex;
		}
		string itemName = GetNameByID(int.Parse(LoginBonusData_V3.c_app_id_array[0]));
		// An empty name leaves whatever text the label already had.
		if(itemName != string.Empty) 
		{
			currentBonusItemText.text = itemName;
		}
        // Capital rewards show the amount decoded from the id and a blank count. Any other reward
        // shows the count from c_app_num_array[0], for example "×3".
        if ( itemName == "ＣＡＰＩＴＡＬ" )
        {
            currentBonusItemText.text = GetCapitalNum(int.Parse(LoginBonusData_V3.c_app_id_array[0])) + "ＣＡＰＩＴＡＬ"; 
            currentItemCount.text = string.Empty;
        }
        else
        {
			currentItemCount.text = "×" +  LoginBonusData_V3.c_app_num_array[0].ToString();
        }
	}

    /// <summary>
    /// Linear search of DataBaseItem.m_itemInfoList that compares ids as strings and logs each
    /// comparison. It returns an empty string when no entry matches.
    /// </summary>
    string getItemName(string id)
    {
        foreach (DataBaseItem.ItemInfo item in DataBaseItem.m_itemInfoList)
        {
            Debug.Log("in_id=" + id + "  checkid=" + item.ID);
            if (item.ID.ToString() == id)
            {
                return item.Name;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// The bands are tested from the highest threshold down, and each lower bound is exclusive. So
    /// 90000000 itself falls in the 80000000 band, not the capital band.
    /// </summary>
    string GetNameByID( int in_id )
    {
        if(in_id > 120000000)
        {// プレミアムポイント
            return "プレミアムポイント";
        }
        else if(in_id > 90000000)
        {
            return "ＣＡＰＩＴＡＬ";
        }
        else if(in_id > 80000000)
        {// 福引チケット
            // The name comes from the database lookup of the exact id.
            var ticketinfo = DataBaseItem.searchIDInfo(in_id);
            return ticketinfo.name;
        }
        else if(in_id > 70000000)
        {// リーゼガシャ券
            // This band yields an empty name, so the caller keeps the label's current text.
            return string.Empty;
        }
        else if( in_id > 60000000 )
        {// ガシャチケ
            // Ids in this band that are not listed, such as 60000002, drop out of the chain and
            // reach the empty string at the end.
            switch( in_id )
            {
            case 60000001:
                return "フリーガシャ券";
            case 60000003:
                return "ゴールドガシャ券";
            case 60000004:
                return "リビルドガシャ券";
            case 60000005:
                return "プラチナガシャ券";
            }
        }
        else if( in_id > 50000000 )
        {// アイテム
            // Only 50010000 to 50059999 are named in this band; an id such as 50005000 gets an
            // empty string.
            if(50010000 <= in_id && in_id < 50020000)
            {
                return "Gコロシアムチケット";
            }
            else if(50020000 <= in_id && in_id < 50030000)
            {
                return "クエストキー";
            }
            else if(50030000 <= in_id && in_id < 50040000)
            {
                return "設計図";
            }
            else if(50040000 <= in_id && in_id < 50050000)
            {
                return "フリマチケット(ノーマル)";
            }
            else if(50050000 <= in_id && in_id < 50060000)
            {
                return "フリマチケット(有料)";
            }
        }
        else if( in_id > 40000000 )
        {// キャラ
            var dbChara = DataBaseChara.searchIDInfo(in_id);
            return dbChara.name;
        }
        else if( in_id > 30000000 )
        {// ユニット
            var dbUnit = DataBaseUnit.searchIDInfo(in_id);
            return dbUnit.m_name;
        }
        else if( in_id > 20000000 )
        {// 戦艦
            var dbShip = DataBaseWarShip.searchIDInfo(in_id);
            return dbShip.m_name;
        }
        else if( in_id > 10000000 )
        {// オプションパーツ
            var dbOp = DataBaseOptionParts.searchIDInfo(in_id);
            return dbOp.name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Treats the last decimal digit of the id as a count: 50010023 gives "3" and 50010020 gives
    /// "10".
    /// </summary>
    string GetItemNumByID(int in_id)
    {
        int itemnum = in_id % 10;
        if( itemnum == 0 )
        {// 個数は0指定は10
            itemnum = 10;
        }

        return itemnum.ToString();
    }

    // キャピタルの個数を求める
    string GetCapitalNum( int in_id )
    {
        // Uses the last two digits. Values up to 10 count as thousands, so 90000007 gives 7000.
        // Above 10, each step adds 5000 on top of 10000, so 90000012 gives (12 - 10) * 5000 +
        // 10000 = 20000, and 99 gives 455000.
        int capital = in_id % 100;
        if( capital <= 10 )
        {// 1~10はそのまま
            capital *= 1000;

        }
        else
        {// 以降は段階で処理
            capital = (capital - 10) * 5000 + 10000;
        }

        return capital.ToString();
    }

    /// <summary>
    /// Previews the label for the id typed into the object named SearchID, using the same rules as
    /// setCurrentBonusView. The count still comes from the first reward entry, and text that is not
    /// an integer makes int.Parse throw.
    /// </summary>
    public void OnClickDebugButton()
    {
        var text = GameObject.Find("SearchID").GetComponent<Text>();

        string str = text.text;

        string itemName = GetNameByID(int.Parse(str));
		if(itemName != string.Empty) 
		{
			currentBonusItemText.text = itemName;
		}

        if ( itemName == "ＣＡＰＩＴＡＬ" )
        {
            currentBonusItemText.text = GetCapitalNum(int.Parse(str)) + "ＣＡＰＩＴＡＬ"; 
            currentItemCount.text = string.Empty;
        }
        else
        {
			currentItemCount.text = "×" +  LoginBonusData_V3.c_app_num_array[0].ToString();
        }
    }

}
