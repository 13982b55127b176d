/// <summary>
/// A menu subscene that passes its object to MenuScene on its first main call, then pops one scene
/// once the object manager reports that everything for this subscene's hash code has ended.
/// </summary>
public class CautionBaseSubscen : MenuScene.MenuSubScene{
	GGeneObjectInterface m_ggobj;
	
	public CautionBaseSubscen( GGeneObjectInterface GGeneObj ){
		m_ggobj = GGeneObj;
	}
	
	public override void init(){
		restart();
	}
	public override void restart(){
		MenuScene.m_instance.on_menu = true;
	}
	
	public override void main( IResInput input ){
		base.main( input );
		if( m_ggobj != null ){
			MenuScene.m_instance.addGGeneObject( m_ggobj );
			m_ggobj = null;
		}
		if( MenuScene.m_instance.m_ggeneObjManager.isAllEnd( GetHashCode() ) ){
			MenuScene.m_instance.popScene(1);
		}
	}
}
