/*
 * Fills one weapon row of the confirm popup. Both methods look up weapon data by ID and write its
 * name, attack and hit into three labels. SetLastWeaponInfo marks an exchanged slot with the
 * gradation. SetLastGrayWeaponInfo shows an unchanged base weapon with all three labels in gray.
 */
using UnityEngine;

using UnityEngine.UI;

public class ConfirmContent : MonoBehaviour {


    //変更された枠にグラデーションを表示する
    [SerializeField]
    private GameObject gradation;

    [SerializeField]
    private Text weaponName;
    [SerializeField]
    private Text weaponAtk;
    [SerializeField]
    private Text weaponHit;

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
	
	}

    public void SetLastWeaponInfo(string weaponID, bool isChanged)
    {
        // The gradation is only ever switched on here, never off, so an unchanged row keeps
        // whatever state the object already had.
        if (isChanged)
        {
            gradation.SetActive(true);
        }

        PrilaLio.GameConnectProt.v3_weapon_data_ace weaponData =  DataBaseAceUnit.AceUnitInfo.GetWeaponDataByID(weaponID);

       
        weaponName.text = weaponData.weapon_name;
        weaponAtk.text = "攻撃：" + weaponData.weapon_power.ToString();
        weaponHit.text = "命中：" + weaponData.weapon_hit.ToString();
    }

    public void SetLastGrayWeaponInfo(string weaponID)
    {
        PrilaLio.GameConnectProt.v3_weapon_data_ace weaponData = DataBaseAceUnit.AceUnitInfo.GetWeaponDataByID(weaponID);

        weaponName.text = weaponData.weapon_name;
        weaponAtk.text = "攻撃：" + weaponData.weapon_power.ToString();
        weaponHit.text = "命中：" + weaponData.weapon_hit.ToString();
        weaponName.color = Color.gray;
        weaponAtk.color = Color.gray;
        weaponHit.color = Color.gray;
    }
}
