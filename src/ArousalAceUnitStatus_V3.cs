/*
 * Fills a unit status screen from an AceMSObject: name, wake rank, level and level cap, experience
 * gauge, three aptitude icons, stats and three weapon slots. When an after ID is passed, a second
 * AceMSObject is given that ID, and stats, level cap and weapons that differ are shown beside or
 * over the current ones, mostly in red. init builds the object from an item ID and also sets the
 * lock and new markers for weapons, ability and special attack. SetStatus takes an existing object
 * and shows only stats and weapons. EquipButton and StatusButton switch between the equip and
 * status panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArousalAceUnitStatus_V3 : MonoBehaviour
{
	/// <summary>
	/// Receives the wake rank plus one from both init and SetStatus.
	/// </summary>
	[SerializeField]
	WakeRankController_V3 wakeRankController;

	[SerializeField]
	Text name;
	/// <summary>
	/// Index 0 shows the level, index 1 the level cap from the current wake rank, and index 2 the
	/// cap after awakening in red; index 2 is written only when an after ID is given.
	/// </summary>
	[SerializeField]
	Text[] level;
	[SerializeField]
	Image gauge;
	[SerializeField]
	Text hp;
	[SerializeField]
	Text hit;
	/// <summary>
	/// Indexed 0 short, 1 middle, 2 long range power, the same order as add_attack.
	/// </summary>
	[SerializeField]
	Text[] attack;
	[SerializeField]
	Text defense;
	[SerializeField]
	Text Reaction;

	/// <summary>
	/// These texts show the after value itself, not the difference, and are hidden when the value
	/// does not change; see ArousalParamCheck.
	/// </summary>
	[SerializeField]
	Text add_hp;
	[SerializeField]
	Text add_hit;
	[SerializeField]
	Text[] add_attack;
	[SerializeField]
	Text add_defense;
	[SerializeField]
	Text add_Reaction;


	[SerializeField]
	Image[] rightnessImage;

	/// <summary>
	/// Needs at least three sprites, since getRightnessSprite returns index 0, 1 or 2 for each
	/// slot. The local arrays of the same name in init and SetStatus shadow this field, but
	/// getRightnessSprite still reads this field.
	/// </summary>
	[SerializeField]
	Sprite[] rightnessSp;

	[SerializeField]
	Transform option;


	/// <summary>
	/// Each slot is looked up through children named Name, Attack, Hit, Lock and New; a missing
	/// child makes FindChild return null and the following call throw.
	/// </summary>
	[SerializeField]
	Transform[] weapon = new Transform[3];

	[SerializeField]
	GameObject equipPanel;

	[SerializeField]
	GameObject statusPanel;

	[SerializeField]
	GameObject statusTab;

	[SerializeField]
	GameObject equipTab;

	[SerializeField]
	GameObject ability;

	[SerializeField]
	GameObject specificAtk;

	/// <summary>
	/// Plays the confirm sound, shows the equip panel and marks the active tab white and the other
	/// gray; StatusButton does the reverse.
	/// </summary>
	public void EquipButton ()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		equipPanel.SetActive (true);
		statusPanel.SetActive (false);
		statusTab.GetComponent<Button> ().image.color = Color.gray;
		equipTab.GetComponent<Button> ().image.color = Color.white;
	}

	public void StatusButton ()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		equipPanel.SetActive (false);
		statusPanel.SetActive (true);
		statusTab.GetComponent<Button> ().image.color = Color.white;
		equipTab.GetComponent<Button> ().image.color = Color.gray;
	}

	/// <summary>
	/// Builds the object from itemID and fills the whole panel; with an empty afterAppID only
	/// current values are shown, otherwise a second object is built from the same item and given
	/// afterAppID as its ID for comparison.
	/// </summary>
	public void init (string itemID, string afterAppID = "")
	{
		AceMSObject beforeObj = AceMSObject.createObject (itemID);

		name.text = beforeObj.getName (true);

		// getWakeRank returns a byte, so adding one to 255 wraps to 0.
		byte wakeRank = beforeObj.getWakeRank ();
		wakeRank += 1;
		wakeRankController.SetWake (wakeRank);

		level [0].text = beforeObj.getLevel ().ToString ();

		// The cap grows by ten per wake rank: rank 1 gives 55, rank 3 gives 55 + 20 = 75.
		level [1].text = (55 + 10 * (beforeObj.getWakeRank () - 1)).ToString ();

		// Both values are cast to float so the division is not integer; for example 30 of 120 exp
		// gives 0.25.
		float gaugeFillAmount = (float)beforeObj.getNowExp () / (float)beforeObj.getNextExp ();

		gauge.fillAmount = gaugeFillAmount;

		Sprite[] rightnessSp = getRightnessSprite (beforeObj.getRightness ());

		rightnessImage [0].sprite = rightnessSp [0];
		rightnessImage [1].sprite = rightnessSp [1];
		rightnessImage [2].sprite = rightnessSp [2];

		hp.text = beforeObj.getHp ().ToString ();
		attack [0].text = beforeObj.getShortPower ().ToString ();
		attack [1].text = beforeObj.getMiddlePower ().ToString ();
		attack [2].text = beforeObj.getLongPower ().ToString ();
		defense.text = beforeObj.getDefence ().ToString ();
		hit.text = beforeObj.getHit ().ToString ();
		Reaction.text = beforeObj.getReaction ().ToString ();
		// Grays the equip tab, the same tab colour that StatusButton sets.
		equipTab.GetComponent<Button> ().image.color = Color.gray;

		if (!string.IsNullOrEmpty (afterAppID)) {
						
			AceMSObject afterObj = AceMSObject.createObject (itemID);
			// long.Parse throws a FormatException if afterAppID is not a number.
			afterObj.setID (long.Parse (afterAppID));

			name.text = afterObj.getName (true);
			level [2].text = (55 + 10 * (afterObj.getWakeRank () - 1)).ToString ();
			level [2].color = Color.red;

			// Each pair turns its add text on only when the after value differs.
			ArousalParamCheck (add_hp, beforeObj.getHp (), afterObj.getHp ());
			ArousalParamCheck (add_attack [0], beforeObj.getShortPower (), afterObj.getShortPower ());
			ArousalParamCheck (add_attack [1], beforeObj.getMiddlePower (), afterObj.getMiddlePower ());
			ArousalParamCheck (add_attack [2], beforeObj.getLongPower (), afterObj.getLongPower ());
			ArousalParamCheck (add_defense, beforeObj.getDefence (), afterObj.getDefence ());
			ArousalParamCheck (add_hit, beforeObj.getHit (), afterObj.getHit ());
			ArousalParamCheck (add_Reaction, beforeObj.getReaction (), afterObj.getReaction ());

			// These flags are set only inside the equal-name branch of the loop below, so if no
			// slot takes that branch, the ability and special attack stay locked.
			bool isAbility = false;
			bool isAbility_New = false;

			bool isSpecificAtk = false;
			bool isSpecificAtk_New = false;

			for (int i = 0; i < 3; i++) {

				// Hiding the slot does not end the iteration: two empty names are also equal, so
				// the branch below still fills that slot's texts.
				if (string.IsNullOrEmpty (beforeObj.getWeaponName (i)) && string.IsNullOrEmpty (afterObj.getWeaponName (i))) {
						
					weapon [i].gameObject.SetActive (false);

				}

				if (beforeObj.getWeaponName (i) == afterObj.getWeaponName (i)) {



					// Weapon data is looked up by the after object's normal weapon item ID for
					// this slot, once per text.
					weapon [i].FindChild ("Name").GetComponent<Text> ().text = DataBaseAceUnit.AceUnitInfo.GetWeaponDataByID (afterObj.getSaveData ().normal_weapon_appli_item_ids [i]).weapon_name;
					weapon [i].FindChild ("Attack").GetComponent<Text> ().text = "攻撃力：" + DataBaseAceUnit.AceUnitInfo.GetWeaponDataByID (afterObj.getSaveData ().normal_weapon_appli_item_ids [i]).weapon_power;
					weapon [i].FindChild ("Hit").GetComponent<Text> ().text = "命中：" + DataBaseAceUnit.AceUnitInfo.GetWeaponDataByID (afterObj.getSaveData ().normal_weapon_appli_item_ids [i]).weapon_hit;
					// Chooses use and new state from the current wake rank. Rank 1 unlocks slot 0
					// only. Rank 2 also unlocks the ability and marks it new. Rank 3 unlocks slots
					// 0 and 1 and marks slot 1 new. Any other rank, including 0, unlocks all three
					// slots, marks slot 2 new and unlocks the special attack as new.
					int aMsRank = beforeObj.getWakeRank ();

					bool[] isUse = new bool[3];
					bool[] isNew = new bool[3];

					switch (aMsRank) {

					case 1:
						isUse [0] = true;
						isUse [1] = false;
						isUse [2] = false;

						isNew [0] = false;
						isNew [1] = false;
						isNew [2] = false;

						isAbility = false;
						isSpecificAtk = false;
						break;
					case 2:
						isUse [0] = true;
						isUse [1] = false;
						isUse [2] = false;

						isNew [0] = false;
						isNew [1] = false;
						isNew [2] = false;

						isAbility = true;
						isAbility_New = true;
						isSpecificAtk = false;
						break;
					case 3:
						isUse [0] = true;
						isUse [1] = true;
						isUse [2] = false;

						isNew [0] = false;
						isNew [1] = true;
						isNew [2] = false;

						isAbility = true;
						isSpecificAtk = false;
						break;
					default:
						isUse [0] = true;
						isUse [1] = true;
						isUse [2] = true;

						isNew [0] = false;
						isNew [1] = false;
						isNew [2] = true;

						isAbility = true;

						isSpecificAtk = true;
						isSpecificAtk_New = true;
						break;
					}

					////////////////////////////////////////////////
					//武器

					if (isUse [i]) {
						//使用可能

						weapon [i].FindChild ("Name").GetComponent<Text> ().color = Color.white;
						weapon [i].FindChild ("Attack").GetComponent<Text> ().color = Color.white;
						weapon [i].FindChild ("Hit").GetComponent<Text> ().color = Color.white;
						weapon [i].FindChild ("Lock").gameObject.SetActive (false);

						if (isNew [i]) {
							//新規解放

							weapon [i].FindChild ("New").gameObject.SetActive (true);

							// A newly unlocked slot registers its New marker and this object's
							// MutualDummy child with the MutualController_V3 on this GameObject.
							GetComponent<MutualController_V3> ().AddMutual (weapon [i].transform.FindChild ("New").gameObject);
							GetComponent<MutualController_V3> ().AddMutual (transform.FindChild ("MutualDummy").gameObject);

						} else {
							//既存

							weapon [i].FindChild ("New").gameObject.SetActive (false);

						}

					} else {
						//未使用

						weapon [i].FindChild ("Name").GetComponent<Text> ().color = Color.gray;
						weapon [i].FindChild ("Attack").GetComponent<Text> ().color = Color.gray;
						weapon [i].FindChild ("Hit").GetComponent<Text> ().color = Color.gray;
						weapon [i].FindChild ("Lock").gameObject.SetActive (true);
						weapon [i].FindChild ("New").gameObject.SetActive (false);

					}

				} else {

					// A slot whose weapon changes takes name, power and hit from the after
					// object's weaponInfo in red; its Lock and New children are left unchanged.
					weapon [i].FindChild ("Name").GetComponent<Text> ().text = afterObj.getSaveData ().weaponInfo [i].weapon_name;
					weapon [i].FindChild ("Attack").GetComponent<Text> ().text = "攻撃力：" + afterObj.getSaveData ().weaponInfo [i].weapon_power;
					weapon [i].FindChild ("Hit").GetComponent<Text> ().text = "命中：" + afterObj.getSaveData ().weaponInfo [i].weapon_hit;
					
					weapon [i].FindChild ("Name").GetComponent<Text> ().color = Color.red;
					weapon [i].FindChild ("Attack").GetComponent<Text> ().color = Color.red;
					weapon [i].FindChild ("Hit").GetComponent<Text> ().color = Color.red;

				}




			}

			//-----------------------------------
			//アビ・特殊攻撃


			ability.transform.FindChild ("Title").GetComponent<Text> ().text = DataBaseAceUnit.AceUnitInfo.GetAbilityDataByID (afterObj.getSaveData ().ability_appli_item_ids [0]).name;
			// The ability title and text come from the after object's first ability item ID,
			// whether or not the ability is unlocked.
			ability.transform.FindChild ("Description").GetComponent<Text> ().text = DataBaseAceUnit.AceUnitInfo.GetAbilityDataByID (afterObj.getSaveData ().ability_appli_item_ids [0]).description;
			
			// Unlocked shows white text without the lock, and new also registers the New marker;
			// locked shows gray text and the lock.
			if (isAbility) {
				//使用可能

				ability.transform.FindChild ("Title").GetComponent<Text> ().color = Color.white;
				ability.transform.FindChild ("Description").GetComponent<Text> ().color = Color.white;
				ability.transform.FindChild ("Lock").gameObject.SetActive (false);

				if (isAbility_New) {
					//新規解放

					ability.transform.FindChild ("New").gameObject.SetActive (true);

					GetComponent<MutualController_V3> ().AddMutual (ability.transform.FindChild ("New").gameObject);
					GetComponent<MutualController_V3> ().AddMutual (transform.FindChild ("MutualDummy").gameObject);

				} else {
					//既存

					ability.transform.FindChild ("New").gameObject.SetActive (false);

				}

			} else {
				//未使用
				ability.transform.FindChild ("Title").GetComponent<Text> ().color = Color.gray;
				ability.transform.FindChild ("Description").GetComponent<Text> ().color = Color.gray;
				ability.transform.FindChild ("New").gameObject.SetActive (false);
				ability.transform.FindChild ("Lock").gameObject.SetActive (true);

			}


			



			//----------------------

			specificAtk.transform.FindChild ("Description").GetComponent<Text> ().text = DataBaseAceChara.SearchSpecificAtkDataByID (afterObj.getSaveData ().specificAtk_id).description;

			// Only the description text is replaced here; the title keeps its existing text and
			// gets only its colour.
			if (isSpecificAtk) {
				//使用可能

				specificAtk.transform.FindChild ("Title").GetComponent<Text> ().color = Color.white;
				specificAtk.transform.FindChild ("Description").GetComponent<Text> ().color = Color.white;
				specificAtk.transform.FindChild ("Lock").gameObject.SetActive (false);

				if (isSpecificAtk_New) {
					//新規解放

					specificAtk.transform.FindChild ("New").gameObject.SetActive (true);

					GetComponent<MutualController_V3> ().AddMutual (specificAtk.transform.FindChild ("New").gameObject);
					GetComponent<MutualController_V3> ().AddMutual (transform.FindChild ("MutualDummy").gameObject);

				} else {
					//既存

					specificAtk.transform.FindChild ("New").gameObject.SetActive (false);

				}

			} else {
				//未使用
				specificAtk.transform.FindChild ("Title").GetComponent<Text> ().color = Color.gray;
				specificAtk.transform.FindChild ("Description").GetComponent<Text> ().color = Color.gray;
				specificAtk.transform.FindChild ("New").gameObject.SetActive (false);
				specificAtk.transform.FindChild ("Lock").gameObject.SetActive (true);

			}

		} else {
			// With no after ID, every slot shows its current weapon data.
			for (int i = 0; i < 3; i++) {

				if (string.IsNullOrEmpty (beforeObj.getWeaponName (i))) {

					weapon [i].gameObject.SetActive (false);

				}
				weapon [i].FindChild ("Name").GetComponent<Text> ().text = beforeObj.getSaveData ().weaponInfo [i].weapon_name;
				weapon [i].FindChild ("Attack").GetComponent<Text> ().text = "攻撃力：" + beforeObj.getSaveData ().weaponInfo [i].weapon_power;
				weapon [i].FindChild ("Hit").GetComponent<Text> ().text = "命中：" + beforeObj.getSaveData ().weaponInfo [i].weapon_hit;

				// getWeaponCanUse is indexed by slot; a usable slot is white and unlocked, any
				// other is gray and locked, and New is hidden in both cases.
				bool[] wCanUse = beforeObj.getWeaponCanUse ();
				if (wCanUse [i]) {	
					weapon [i].FindChild ("Name").GetComponent<Text> ().color = Color.white;
					weapon [i].FindChild ("Attack").GetComponent<Text> ().color = Color.white;
					weapon [i].FindChild ("Hit").GetComponent<Text> ().color = Color.white;
					weapon [i].FindChild ("Lock").gameObject.SetActive (false);
					weapon [i].FindChild ("New").gameObject.SetActive (false);
					
				
				} else {
					weapon [i].FindChild ("Name").GetComponent<Text> ().color = Color.gray;
					weapon [i].FindChild ("Attack").GetComponent<Text> ().color = Color.gray;
					weapon [i].FindChild ("Hit").GetComponent<Text> ().color = Color.gray;
					weapon [i].FindChild ("Lock").gameObject.SetActive (true);
					weapon [i].FindChild ("New").gameObject.SetActive (false);
					

				}


			}
		}

	}


	/// <summary>
	/// Fills the panel from an existing object. Unlike init, the level text is fixed, the name is
	/// not taken from the after object, and lock, new, ability and special attack are not touched.
	/// </summary>
	public  void SetStatus(AceMSObject beforeObj, string afterAppID = "")
	{
		name.text = beforeObj.getName (true);
		
		byte wakeRank = beforeObj.getWakeRank ();
		wakeRank += 1;
		wakeRankController.SetWake (wakeRank);

		// The level is always shown as 1 here, whatever the object's level.
		level [0].text = "1";
		
		level [1].text = (55 + 10 * (beforeObj.getWakeRank () - 1)).ToString ();
		
		float gaugeFillAmount = (float)beforeObj.getNowExp () / (float)beforeObj.getNextExp ();
		
		gauge.fillAmount = gaugeFillAmount;
		
		Sprite[] rightnessSp = getRightnessSprite (beforeObj.getRightness ());
		
		rightnessImage [0].sprite = rightnessSp [0];
		rightnessImage [1].sprite = rightnessSp [1];
		rightnessImage [2].sprite = rightnessSp [2];
		
		hp.text = beforeObj.getHp ().ToString ();
		attack [0].text = beforeObj.getShortPower ().ToString ();
		attack [1].text = beforeObj.getMiddlePower ().ToString ();
		attack [2].text = beforeObj.getLongPower ().ToString ();
		defense.text = beforeObj.getDefence ().ToString ();
		hit.text = beforeObj.getHit ().ToString ();
		Reaction.text = beforeObj.getReaction ().ToString ();
		equipTab.GetComponent<Button> ().image.color = Color.gray;
		
		if (!string.IsNullOrEmpty (afterAppID)) {
			
			// The after object is a copy built from the current object's ID and save data, then
			// given afterAppID as its ID, so beforeObj itself is not changed.
			AceMSObject afterObj = AceMSObject.createObjectToCopy (beforeObj.getID (), beforeObj.getSaveData ());
			afterObj.setID (long.Parse (afterAppID));
			
			level [2].text = (55 + 10 * (afterObj.getWakeRank () - 1)).ToString ();
			level [2].color = Color.red;
			
			ArousalParamCheck (add_hp, beforeObj.getHp (), afterObj.getHp ());
			ArousalParamCheck (add_attack [0], beforeObj.getShortPower (), afterObj.getShortPower ());
			ArousalParamCheck (add_attack [1], beforeObj.getMiddlePower (), afterObj.getMiddlePower ());
			ArousalParamCheck (add_attack [2], beforeObj.getLongPower (), afterObj.getLongPower ());
			ArousalParamCheck (add_defense, beforeObj.getDefence (), afterObj.getDefence ());
			ArousalParamCheck (add_hit, beforeObj.getHit (), afterObj.getHit ());
			ArousalParamCheck (add_Reaction, beforeObj.getReaction (), afterObj.getReaction ());
			
			for (int i = 0; i < 3; i++) {
				
				if (string.IsNullOrEmpty (beforeObj.getWeaponName (i)) && string.IsNullOrEmpty (afterObj.getWeaponName (i))) {
					
					weapon [i].gameObject.SetActive (false);
					
				}
				
				// Slots with equal names show current weapon values in white; slots that change
				// show the after values in red.
				if (beforeObj.getWeaponName (i) == afterObj.getWeaponName (i)) {
					weapon [i].FindChild ("Name").GetComponent<Text> ().text = beforeObj.getWeaponName (i);
					weapon [i].FindChild ("Attack").GetComponent<Text> ().text = "攻撃力：" + beforeObj.getWeaponPower (i).ToString();
					weapon [i].FindChild ("Hit").GetComponent<Text> ().text = "命中：" + beforeObj.getWeaponHit (i).ToString();
					weapon [i].FindChild ("Name").GetComponent<Text> ().color = Color.white;
					weapon [i].FindChild ("Attack").GetComponent<Text> ().color = Color.white;
					weapon [i].FindChild ("Hit").GetComponent<Text> ().color = Color.white;
				}else{
					weapon [i].FindChild ("Name").GetComponent<Text> ().text = afterObj.getWeaponName (i);
					weapon [i].FindChild ("Attack").GetComponent<Text> ().text = "攻撃力：" + afterObj.getWeaponPower (i).ToString();
					weapon [i].FindChild ("Hit").GetComponent<Text> ().text = "命中：" + afterObj.getWeaponHit (i).ToString();
					
					weapon [i].FindChild ("Name").GetComponent<Text> ().color = Color.red;
					weapon [i].FindChild ("Attack").GetComponent<Text> ().color = Color.red;
					weapon [i].FindChild ("Hit").GetComponent<Text> ().color = Color.red;
				}
				

			}

		} else {
			for (int i = 0; i < 3; i++) {
				
				if (string.IsNullOrEmpty (beforeObj.getWeaponName (i))) {
					
					// An empty slot is hidden but its texts are still written.
					weapon [i].gameObject.SetActive (false);
					
				}
				weapon [i].FindChild ("Name").GetComponent<Text> ().text = beforeObj.getWeaponName (i);
				weapon [i].FindChild ("Attack").GetComponent<Text> ().text = "攻撃力：" + beforeObj.getWeaponPower (i).ToString();
				weapon [i].FindChild ("Hit").GetComponent<Text> ().text = "命中：" + beforeObj.getWeaponHit (i).ToString();
				
				weapon [i].FindChild ("Name").GetComponent<Text> ().color = Color.white;
				weapon [i].FindChild ("Attack").GetComponent<Text> ().color = Color.white;
				weapon [i].FindChild ("Hit").GetComponent<Text> ().color = Color.white;
			}
		}
	}

	/// <summary>
	/// Shows the after value only when it differs: hp 1200 before and 1350 after shows "1350",
	/// while equal values hide the text.
	/// </summary>
	void ArousalParamCheck (Text addText, long before, long after)
	{
	
		if (after != before) {
						
			addText.gameObject.SetActive (true);
			addText.text = after.ToString ();
		} else {
						
			addText.gameObject.SetActive (false);
			
		}
		
	}

	/// <summary>
	/// Turns an aptitude type into one sprite for each of three slots, using a bitmask from
	/// BattleMath.Aptitude.
	/// </summary>
	Sprite[] getRightnessSprite (int rightnessType)
	{

		Sprite[] viewRightness = new Sprite[3];
				
		int rightness = BattleMath.Aptitude [rightnessType];

		//１つ目
		if ((rightness & 1) != 0) {
						
			viewRightness [0] = rightnessSp [0];

				} else if ((rightness & 8) != 0) {
						
			viewRightness [0] = rightnessSp [1];
				} else {

						
			viewRightness [0] = rightnessSp [2];
				}

		//２つ目
		if ((rightness & 2) != 0) {
						
			viewRightness [1] = rightnessSp [0];
				} else if ((rightness & 16) != 0) {
						
			viewRightness [1] = rightnessSp [1];
				} else {
						
			viewRightness [1] = rightnessSp [2];
				}

		//３つ目
				if ((rightness & 4) != 0) {
						
			viewRightness [2] = rightnessSp [0];
				} else if ((rightness & 32) != 0) {
						
			viewRightness [2] = rightnessSp [1];
				} else {
						
			viewRightness [2] = rightnessSp [2];
				}
		
		// A new array is returned on each call, so callers can keep it without affecting
		// rightnessSp.
		return viewRightness;
	}
	
}
