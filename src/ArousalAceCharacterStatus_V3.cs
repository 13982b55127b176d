/*
 * Fills a character status panel and can show its values before and after an awakening. init
 * builds the character from an item ID and SetStatus takes an existing AceCharaObject. Both write
 * name, levels, experience gauge, attack, defense and avoid. When afterAppID is given, a second
 * object with that ID is built, and ArousalParamCheck shows each stat that differs. init also
 * fills four passive or specific skill rows, locking or marking them new by the after-object's
 * wake rank. It registers the new markers with MutualController_V3 on the same GameObject.
 */
using UnityEngine;

public class ArousalAceCharacterStatus_V3 : MonoBehaviour {
	
	[SerializeField] WakeRankController_V3 wakeRankController;
	[SerializeField] UnityEngine.UI.Text name;
	[SerializeField] UnityEngine.UI.Text[] level;
	[SerializeField] UnityEngine.UI.Text[] attack;
	[SerializeField] UnityEngine.UI.Text defense;
	[SerializeField] UnityEngine.UI.Text avoid;
	[SerializeField] UnityEngine.UI.Image gauge;
	[SerializeField] UnityEngine.UI.Text[] add_attack;
	[SerializeField] UnityEngine.UI.Text add_defense;
	[SerializeField] UnityEngine.UI.Text add_avoid;
	[SerializeField] UnityEngine.UI.Text skill;
	[SerializeField] UnityEngine.UI.Text skillDetail;


	[SerializeField] GameObject[] passiveSpecificObj;
	[SerializeField] UnityEngine.UI.Text[] passiveSpecificTitle;
	[SerializeField] UnityEngine.UI.Text[] passiveSpecificSkills;
	[SerializeField] UnityEngine.UI.Text[] passiveSpecificSkillsDetail;

	//[38740]AejはＡＣＥと仕様が違うので別クラス　ステータス画面表示のセットをここへ
	//覚醒時のステータス表示用
	public void init( string itemID , string afterAppID = "" ){
		AceCharaObject beforeObj = AceCharaObject.createObject( itemID );
		this.name.text = beforeObj.getName( true );
		
		byte beforeWake = beforeObj.getWakeRank();
		// The rank passed to wakeRankController is one above the stored rank.
		beforeWake+=1;

		wakeRankController.SetWake ( beforeWake );
		
		level[0].text  = beforeObj.getLevel().ToString();
		// The level cap is 55 + 10 × (rank − 1). For example, rank 3 gives 75. Because the byte is
		// promoted to int, rank 0 gives 45.
		level[1].text  = ( 55 + 10 * ( beforeObj.getWakeRank() - 1 ) ).ToString();
		this.level[2].gameObject.SetActive(false);
		
		// The fill is the ratio of current to next experience, for example 30 / 120 = 0.25.
		float gaugeParam = ( float )beforeObj.getNowExp() / ( float )beforeObj.getNextExp();
		this.gauge.fillAmount = gaugeParam;

		this.attack[0].text   = beforeObj.getShortPower().ToString();
		this.attack[1].text   = beforeObj.getMiddlePower().ToString();
		this.attack[2].text   = beforeObj.getLongPower().ToString();
		
		this.defense.text = beforeObj.getDefence().ToString();
		this.avoid.text   = beforeObj.getReaction().ToString();
		
		if( string.IsNullOrEmpty( afterAppID ) == false ){
			// The after-object is built from the same itemID and then given the parsed afterAppID,
			// which long.Parse rejects if it is not numeric. Its name replaces the before name.
			AceCharaObject afterObj = AceCharaObject.createObject( itemID );
			afterObj.setID( long.Parse( afterAppID ) );
			
			
			this.name.text = afterObj.getName( true );
			
			this.level[2].gameObject.SetActive(true);
			this.level[2].text  = ( 55 + 10 * ( afterObj.getWakeRank() - 1 ) ).ToString();
			this.level[2].color = Color.red;
			
			ArousalParamCheck(this.add_attack[0] , beforeObj.getShortPower() , afterObj.getShortPower());
			ArousalParamCheck(this.add_attack[1] , beforeObj.getMiddlePower() , afterObj.getMiddlePower());
			ArousalParamCheck(this.add_attack[2] , beforeObj.getLongPower() , afterObj.getLongPower());
			
			ArousalParamCheck(this.add_defense , beforeObj.getDefence() , afterObj.getDefence());
			ArousalParamCheck(this.add_avoid   , beforeObj.getReaction() , afterObj.getReaction());

			// The skill always comes from the before-object's skillCombinationID and is shown
			// white.
			PrilaLio.GameConnectProt.skill_base_param skillData = DataBaseAceChara.SearchSkillDataByID( int.Parse( beforeObj.getSaveData().skillCombinationID ) );
			this.skill.text	       = skillData.name;
			this.skillDetail.text  = skillData.description;
			this.skill.color       = Color.white;
			this.skillDetail.color = Color.white;

			int wake = afterObj.getWakeRank();
			bool[] mutualOK = new bool[4];
			bool[] mutualNew = new bool[4];

			// mutualOK marks which of the four rows are unlocked at the after-rank, and mutualNew
			// marks which become new at it. Rank 2 unlocks row 0 as new. Rank 3 unlocks rows 0 and
			// 1 with row 1 new. Every other rank, including 0, takes the default case: all four
			// rows are unlocked and rows 2 and 3 are new.
			switch( wake ){ 
			case 1:
				mutualOK[ 0 ] = false;
				mutualOK[ 1 ] = false;
				mutualOK[ 2 ] = false;
				mutualOK[ 3 ] = false;

				mutualNew[ 0 ] = false;
				mutualNew[ 1 ] = false;
				mutualNew[ 2 ] = false;
				mutualNew[ 3 ] = false;
			break;
			case 2:
				mutualOK[ 0 ] = true;
				mutualOK[ 1 ] = false;
				mutualOK[ 2 ] = false;
				mutualOK[ 3 ] = false;

				mutualNew[ 0 ] = true;
				mutualNew[ 1 ] = false;
				mutualNew[ 2 ] = false;
				mutualNew[ 3 ] = false;
			break;
			case 3:
				mutualOK[ 0 ] = true;
				mutualOK[ 1 ] = true;
				mutualOK[ 2 ] = false;
				mutualOK[ 3 ] = false;

				mutualNew[ 0 ] = false;
				mutualNew[ 1 ] = true;
				mutualNew[ 2 ] = false;
				mutualNew[ 3 ] = false;
			break;
			default:
				mutualOK[ 0 ] = true;
				mutualOK[ 1 ] = true;
				mutualOK[ 2 ] = true;
				mutualOK[ 3 ] = true;

				mutualNew[ 0 ] = false;
				mutualNew[ 1 ] = false;
				mutualNew[ 2 ] = true;
				mutualNew[ 3 ] = true;
			break;	
			}
			
			// Registered markers are cleared before the loop adds this call's markers.
			this.gameObject.GetComponent<MutualController_V3>().AllRemoveMutual();
			for( int i = 0; i < 4; ++i ){
				// Each row starts active and white; locked rows turn gray below, and rows with
				// empty skill text are hidden at the end.
				this.passiveSpecificObj[ i ].gameObject.SetActive( true );
				
				this.passiveSpecificSkills[ i ].color		= Color.white;
				this.passiveSpecificSkillsDetail[ i ].color	= Color.white;
				this.passiveSpecificTitle[ i ].color			= Color.white;
				
				// Rows 0 to 2 show passive skills by passiveSkillIDs[i]. Row 3 shows the specific
				// attack, whose description fills both its name and its detail text.
				if( i < 3 ){
					PrilaLio.GameConnectProt.v3_fulltime_skill_data passiveSkill = DataBaseAceChara.SearchPassiveSkillDataByID( int.Parse( beforeObj.getSaveData().passiveSkillIDs[ i ] ) );
					this.passiveSpecificSkills[ i ].text		= passiveSkill.name;
					this.passiveSpecificSkillsDetail[ i ].text	= passiveSkill.description;
				}else{
					PrilaLio.GameConnectProt.v3_suicide_data specificSkill = DataBaseAceChara.SearchSpecificAtkDataByID( beforeObj.getSaveData().specificID );
					this.passiveSpecificSkills[ i ].text		= specificSkill.description;
					this.passiveSpecificSkillsDetail[ i ].text	= specificSkill.description;
				}

				if( mutualOK[ i ] == true ){
					this.passiveSpecificObj[ i ].transform.FindChild("Lock").gameObject.SetActive( false );
					if( mutualNew[ i ] == true ){
						this.passiveSpecificObj[ i ].transform.FindChild("New").gameObject.SetActive( true );
						// Each new row registers its own New object plus the shared MutualDummy
						// child. At rank 4 or more, MutualDummy is therefore added twice.
						this.gameObject.GetComponent<MutualController_V3>().AddMutual( this.passiveSpecificObj[ i ].transform.FindChild("New").gameObject );
						this.gameObject.GetComponent<MutualController_V3>().AddMutual( this.transform.FindChild( "MutualDummy" ).gameObject );
						
					}else{
						this.passiveSpecificObj[ i ].transform.FindChild("New").gameObject.SetActive( false );
					}
				}else{
					this.passiveSpecificObj[ i ].transform.FindChild("Lock").gameObject.SetActive( true );
					this.passiveSpecificObj[ i ].transform.FindChild("New").gameObject.SetActive( false );
		
					this.passiveSpecificSkills[ i ].color		= Color.gray;
					this.passiveSpecificSkillsDetail[ i ].color	= Color.gray;
					this.passiveSpecificTitle[ i ].color			= Color.gray;
				
				}
				
				// Whenever Lock is active, New is hidden.
				if( this.passiveSpecificObj[ i ].transform.FindChild("Lock").gameObject.activeSelf == true ){
					this.passiveSpecificObj[ i ].transform.FindChild("New").gameObject.SetActive( false );
				}
				
				// The text is read from the row's "Skill/Skill" child, and this local hides the
				// name field inside the loop. An empty or null text hides the whole row.
				string name = this.passiveSpecificObj[ i ].transform.FindChild("Skill/Skill").GetComponent< UnityEngine.UI.Text >().text;
				if( name == string.Empty || name == null ){
				this.passiveSpecificObj[ i ].gameObject.SetActive( false );
				}
			}
				

		}else{
			// Without afterAppID, the skill comes from CharaSkillData, indexed by ability, with
			// column 0 as the name and column 1 as the detail. The passive rows are left as they
			// were.
			this.skill.text	          = CharaSkillData.charaSkill[ ( int )beforeObj.getAbility() , 0 ];
			this.skillDetail.text     = CharaSkillData.charaSkill[ ( int )beforeObj.getAbility() , 1 ];

		}
			
	}

	//ステータス画面表示のセット(旧バージョン：汎用)
	public void SetStatus( AceCharaObject beforeObj , string afterAppID = "" ) {
		this.name.text = beforeObj.getName( true );

		byte beforeWake = beforeObj.getWakeRank();
		beforeWake+=1;

		wakeRankController.SetWake ( beforeWake );
		
		level[0].text  = beforeObj.getLevel().ToString();
		level[1].text  = ( 55 + 10 * ( beforeObj.getWakeRank() - 1 ) ).ToString();
		this.level[2].gameObject.SetActive(false);
		
		float gaugeParam = ( float )beforeObj.getNowExp() / ( float )beforeObj.getNextExp();
		this.gauge.fillAmount = gaugeParam;

		this.attack[0].text   = beforeObj.getShortPower().ToString();
		this.attack[1].text   = beforeObj.getMiddlePower().ToString();
		this.attack[2].text   = beforeObj.getLongPower().ToString();
		
		this.defense.text = beforeObj.getDefence().ToString();
		this.avoid.text   = beforeObj.getReaction().ToString();	
		
	
		
		if( string.IsNullOrEmpty( afterAppID ) == false ){
			AceCharaObject afterObj = AceCharaObject.createObjectToCopy( beforeObj.getID() , beforeObj.getSaveData() );
			afterObj.setID( long.Parse( afterAppID ) );
			
			
			this.level[2].gameObject.SetActive(true);
			this.level[2].text  = ( 55 + 10 * ( afterObj.getWakeRank() - 1 ) ).ToString();
			this.level[2].color = Color.red;
			
			ArousalParamCheck(this.add_attack[0] , beforeObj.getShortPower() , afterObj.getShortPower());
			ArousalParamCheck(this.add_attack[1] , beforeObj.getMiddlePower() , afterObj.getMiddlePower());
			ArousalParamCheck(this.add_attack[2] , beforeObj.getLongPower() , afterObj.getLongPower());
			
			ArousalParamCheck(this.add_defense , beforeObj.getDefence() , afterObj.getDefence());
			ArousalParamCheck(this.add_avoid   , beforeObj.getReaction() , afterObj.getReaction());
			
			// The skill turns red only when the after-ability differs, in which case the
			// after-ability's skill is shown.
			if( beforeObj.getAbility() == afterObj.getAbility() ){
				this.skill.text	       = CharaSkillData.charaSkill[ ( int )beforeObj.getAbility() , 0 ];
				this.skillDetail.text  = CharaSkillData.charaSkill[ ( int )beforeObj.getAbility() , 1 ];
				this.skill.color       = Color.white;
				this.skillDetail.color = Color.white;
			}else{
				this.skill.text	       = CharaSkillData.charaSkill[ ( int )afterObj.getAbility() , 0 ];
				this.skillDetail.text  = CharaSkillData.charaSkill[ ( int )afterObj.getAbility() , 1 ];
				this.skill.color       = Color.red;
				this.skillDetail.color = Color.red;
			}
		}else{
			this.skill.text	          = CharaSkillData.charaSkill[ ( int )beforeObj.getAbility() , 0 ];
			this.skillDetail.text     = CharaSkillData.charaSkill[ ( int )beforeObj.getAbility() , 1 ];

		}
	}
	
	/// <summary>
	/// Shows the new value, not the difference, and only when it changed. For example, 120 to 135
	/// shows "135", and equal values hide the text.
	/// </summary>
	private void ArousalParamCheck(UnityEngine.UI.Text addText , long before , long after){
		if( after != before ){
			addText.gameObject.SetActive(true);
			addText.text = after.ToString();
		}else{
			addText.gameObject.SetActive(false);
		}
	}
}
