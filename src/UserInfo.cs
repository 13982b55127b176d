/*
 * Fills eleven profile text fields once in Start from GlobalDatas.m_userdata: identity, colony
 * progress, colosseum standing, holding counts and friends. Update is empty, so the fields aren't
 * refreshed later.
 */
using System;
using UnityEngine;

public class UserInfo : MonoBehaviour
{
     /// <summary>
     /// Start writes to every slot from 0 to 10, so all eleven must be assigned in the inspector.
     /// </summary>
     [SerializeField]
    UnityEngine.UI.Text[] userInfo = new UnityEngine.UI.Text[11];

    // Start is called before the first frame update
    void Start()
    {
        userInfo[0].text = GlobalDatas.m_userdata.m_userName; 
        
        userInfo[1].text = GlobalDatas.m_userdata.m_userID.ToString();
        
        userInfo[2].text = System.String.Format("Lv{0}", GlobalDatas.m_userdata.m_colonyLevel);

        // A next-exp of 0 shows a fixed label instead of a remainder; otherwise the field shows
        // next minus current, so next 500 and current 320 give "あと 180 EXP".
        if (GlobalDatas.m_userdata.m_colonyNextExp == 0)
        {
            userInfo[3].text = "拠点Lv";
        }
        else
        {
            userInfo[3].text = System.String.Format("あと {0} EXP", (GlobalDatas.m_userdata.m_colonyNextExp - GlobalDatas.m_userdata.m_colonyExp));
        }

        userInfo[4].text = ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level);

        userInfo[5].text = ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString();

        userInfo[6].text = System.String.Format("{0} 勝", GlobalDatas.m_userdata.m_colosseum_win);

        userInfo[ 7 ].text = GlobalDatas.m_userdata.m_units.Count.ToString();

        userInfo[ 8 ].text = GlobalDatas.m_userdata.m_chars.Count.ToString();

        userInfo[ 9 ].text =  GlobalDatas.m_userdata.m_ships.Count.ToString();

        userInfo[ 10 ].text = System.String.Format("{0} / {1}", GlobalDatas.m_userdata.m_friend_num, GlobalDatas.m_userdata.m_friend_max);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
