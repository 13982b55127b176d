/// <summary>
/// Adapts a quest-selection object to the menu scene lifecycle. The constructor only stores stage
/// data, and _init builds the object from it, optionally jumping to a quest or preselecting one.
/// _main forwards input and sets goFlag once the object reports its go-end. isEnd treats goFlag as
/// an immediate end. The return animation arms m_add_scene_remove_on so a finished object pops this
/// scene, while the restore animation clears goFlag and restarts the object.
/// </summary>
public class QuestSelectObjectWrapper : GGeneObjectInterface {
	private QuestSelectObject obj;
	private PrilaLio.GameConnectProt.stage_info_base_param[] param;
	private PrilaLio.GameConnectProt.stage_save_data[] save;
	private string stage;
	private string go;
	private string set;
	private PrilaLio.GameConnectProt.get_quest_player_num_R player_data;
	private bool goFlag;
	public QuestSelectObjectWrapper( PrilaLio.GameConnectProt.stage_info_base_param[] _param , PrilaLio.GameConnectProt.stage_save_data[] _save ,string _stage , string _go , string _set , PrilaLio.GameConnectProt.get_quest_player_num_R _player_data ){
		param = _param;
		save = _save;
		stage = _stage;
		go = _go;
		set = _set;
		player_data = _player_data;
	}
	
	public override void _init(  ){
		obj = QuestSelectObject.createObject( param , save , stage );
		obj.init();
		obj.player_data = player_data;
		goFlag = false;
		// A successful goToQuest sets goFlag, so isEnd is true before any frame of _main runs.
		if( go != null ){
			goFlag = obj.goToQuest( go );
		}
		if( set != null && set != string.Empty ){
			obj.setQuest( set );
		}
		m_add_scene_remove_on = false;
	}
	public override void _main( IResInput input ){
		if( obj == null ){
			return ;
		}
		obj.main( input );
		if( obj.isGoEnd() == true ){
			goFlag = true;
		}
		// The pop needs the flag armed by _returnAnimeStartFunc; _addSceneAnimeStartFunc clears
		// it, so ending under an added scene does not pop.
		if( obj.isEnd() == true && m_add_scene_remove_on == true ){
			m_add_scene_out_mode = false;
			m_restore_mode = false;
			m_return_end_mode = false;
			m_start_anime_mode = false;
			m_end = true;
			MenuScene.m_instance.popScene(1);
		}
	}
	public override void _draw(){
		if( obj == null ){
			return ;
		}
		obj.draw();
	}
	public override bool isEnd(){
		if( goFlag == true ){
			return true;
		}
		if( obj == null ){
			return true;
		}
		// Without goFlag, both the object and the base lifecycle must report an end.
		if( obj.isEnd() == true && base.isEnd() == true ){
			return true;
		}
		return false;
	}
	public override void _restoreAnimeStartFunc(){
		goFlag = false;
		if( obj != null ){
			obj.restart();
		}
		base._restoreAnimeStartFunc();
	}
	public override void _returnAnimeStartFunc(){
		if( obj != null ){
			obj.setEndMode();
		}
		base._returnAnimeStartFunc();
		m_add_scene_remove_on = true;
	}
	public override void _addSceneAnimeStartFunc(){
		if( obj != null ){
			obj.setEndMode();
		}
		m_add_scene_remove_on = false;
		base._addSceneAnimeStartFunc();
	}
	public override bool _isInOutAnimetionEnd(){
		if( obj != null ){
			return obj.isInOutEnd();
		}
		// With no object, in/out transitions count as already finished.
		return true;
	}
	public override string getGuidanceText(){
		return "攻略するクエストを選択してください。シリーズロゴをスライドで別のシリーズに移行します。";
	}
	public override int getDrawState(){
		return 0;
	}
}
