/// <summary>
/// Camera event built on CameraSetEvent that only one instance may hold at a time, through the
/// static one_flag. After the base step it unhides battle objects from mode 2 on. When every enemy
/// or raid boss is destroyed and the event manager reports no unit-adding event, it hides them
/// again and moves mode 3 straight to 4, which releases one_flag.
/// </summary>
class ReturnCameraObject : CameraSetEvent
	{
	    public static ReturnCameraObject createObject(UnitManager managr, float h, int target, byte army, bool wait = true, int pri = 800 )
	    {
	        // Callers get null while another instance is live.
	        if (one_flag == true) {
	            return null;
	        }
	        ReturnCameraObject obj = new ReturnCameraObject();
	        obj.load();
	        obj.m_height = h;
	        obj.m_target = target;
	        obj.m_unitManager = managr;
	        obj.m_touch_wait = wait;
	        obj.m_priorty = pri;
	        obj.m_army = army;
	        one_flag = true;
	        return obj;
	    }
	    public static bool one_flag = false;
	
	    public override void exec(IResInput input)
	    {
	        base.exec(input);
	        if( m_mode >= 2 ){
	            BattleScene.setObjectHide(false);
	        }
	        if (BattleScene.getUnitManager().isEnemyAllDestroy() || BattleScene.getUnitManager().isRaidBossAllDestroy() )
	        {
	            // updateEvent(null) runs before isAddUnit is asked.
	            BattleScene.getEventManager().updateEvent( null );
	            if( BattleScene.getEventManager().isAddUnit() == false ){
	                if( m_mode >= 2 ){
	                    /** 登場キャラ非表示*/
	                    BattleScene.setObjectHide(true);
	                }
	
	                if (m_mode == 3)
	                {
	                    m_mode = 4;
	                }
	            }
	        }
	        if (m_mode == 4) one_flag = false;
	    }
	}
