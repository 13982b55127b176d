/*
 * Camera-return event built on CameraSetEventV3. The static one_flag allows only one such event at
 * a time; it is set on creation and cleared once exec reaches END. After the base step, exec shows
 * hidden objects from mode 2 on. If all enemies or raid bosses are destroyed, it interrupts the
 * event queue and then moves to END.
 */
using UnityEngine;

/// <summary>
/// カメラ戻しイベントクラスV3
/// </summary>
class ReturnCameraObjectV3 : CameraSetEventV3
{
	/// <summary>
	/// イベント二重発生防止フラグ
	/// </summary>
	public static bool one_flag = false;

	/// <summary>
	/// 作成
	/// </summary>
	public static ReturnCameraObjectV3 createObject(UnitManager managr, float h, int target, byte army, bool wait = true, int pri = 800)
	{
		//発生フラグ既にたっていたら生成しない
		if( one_flag ){
			// Returns null while another camera-return event is still active.
			return null;
		}

		ReturnCameraObjectV3 ret = new ReturnCameraObjectV3();
		ret.load();
		ret.m_height = h;
		ret.m_target = target;
		ret.m_unitManager = managr;
		ret.m_touch_wait = wait;
		ret.m_priorty = pri;
		ret.m_army = army;
		one_flag = true;
		return ret;
	}
	
	public override void exec( IResInput input )
	{
		base.exec( input );

		
		if( m_mode >= 2 ){
			BattleScene.setObjectHide(false);
		}
		
		//敵いなくなったら中断して決着演出に移行
		if( ((UnitManagerV3)BattleScene.getUnitManager()).isEnemyAllDestroy() || ((UnitManagerV3)BattleScene.getUnitManager()).isRaidBossAllDestroy() ) {
			//中断
			((EventManagerV3)BattleScene.getEventManager()).updateEvent( null );
			//中断完了
			if (!((EventManagerV3)BattleScene.getEventManager()).isAddUnit()) {
				// Once the interrupt has finished, objects are hidden again, and END_EVENT is
				// moved on to END.
				if( m_mode >= 2 ){
					BattleScene.setObjectHide(true);
				}
				if (m_mode == (int)ECamera_Mode.END_EVENT) {
					m_mode = (int)ECamera_Mode.END;
				}
			}
		}
		
		if (m_mode == (int)ECamera_Mode.END) {	
			// Lets the next camera-return event be created.
			one_flag = false;
		}
	}
}
