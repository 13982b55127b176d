/*
 * Keeps a stack of menu objects: only the top one is updated, and it is removed once it reports
 * isEnd, while every entry is drawn from bottom to top. addObject either pushes an object at once
 * or, when its connectStart returns exchanges, appends one final exchange whose success pushes it.
 * createObject must run first, since addObject does nothing without an instance.
 */
using System.Collections.Generic;
using PrilaLio.GameConnect;

// メニューにおけるオブジェクトを管理するクラス
public class MenuObjectManager{
	// シングルトンなクラスです
	private static MenuObject waitObject;

	private MenuObjectManager(){}
	static private MenuObjectManager m_instance = null;
	/// <summary>
	/// Each call replaces the instance, so objects held by the previous one are no longer reached.
	/// </summary>
	static public MenuObjectManager createObject()
	{
		m_instance = new MenuObjectManager();
		return m_instance;
	}

	// 更新と解放
	List< MenuObject > list = new List< MenuObject >();
	public void main( IResInput input )
	{
		if( list.Count > 0 )
		{
			// Only the top object gets input; the one below resumes once the top is removed after
			// reporting isEnd.
			int idx = list.Count - 1;
			list[ idx ].main( input );
			if( list[ idx ].isEnd() )
			{
				list.RemoveAt( idx );
			}
		}
	}

	public void draw()
	{
		for( int i = 0; i < list.Count; i++ )
		{
			IRes2DManager.clearDepth (0, 0, 720, 480, 100);
			list[ i ].draw();
			IRes2DManager.textBufferDraw();
		}
	}

	private MenuObject getObject()
	{
		if( list.Count > 0 )
		{
			return list[ list.Count - 1 ];
		}
		return null;
	}

	public void playEndModeAll()
	{
		for( int i = 0; i < list.Count; i++ )
		{
			list[i].endPlay();
		}
	}

	public void playEndMode()
	{
		MenuObject obj = getObject();
		if( obj != null )
		{
			obj.endPlay();
		}
	}

	public bool isMenuActive()
	{
		if( getObject() == null )
		{
			// An empty stack counts as active; otherwise the top object's isGMenu decides.
			return true;
		}
		return getObject().isGMenu();
	}

	//ダイアログの追加
	public static void addObject( MenuObject obj )
	{
		if( m_instance == null ){
			return;
		}

		NetworkThreadObject[] startConnects = obj.connectStart( MenuScene.m_instance );
		if( startConnects == null ){
			obj.init();
			m_instance.list.Add( obj );
		}else{
			// With two start exchanges the array has three slots: indexes 0 and 1 copy them, and
			// index 2 holds the exchange that adds obj.
			NetworkThreadObject[] nwos = new NetworkThreadObject[ startConnects.Length + 1 ];
			for( int i = 0; i < startConnects.Length; i++ ){
				nwos[ i ] = startConnects[ i ];
			}
			// Each pending object is captured by its own final exchange, so a second addObject
			// before the exchanges finish does not replace the first.
			waitObject = obj;
			nwos[ nwos.Length - 1 ] = m_instance.createNetworkObject();
			MenuScene.m_instance.connectStart( nwos );
		}
	}

	public static bool pushedYouTurn()
	{
		return true;
	}

	private NetworkThreadObject createNetworkObject(){
		MenuObject pending = MenuObjectManager.waitObject;
		return new NetworkThreadObject (
			new NetworkThreadObject.connectSetup( delegate () {
				return null;
			}
			),
			MenuScene.m_instance.createSuccessCall( new NetworkThreadObject.connectSuccess( delegate (GssProtocolBase response) {
				// The pending object is initialised and joins the stack here, as on the
				// direct path.
				pending.init();
				list.Add( pending );
				// The shared field is cleared only if no later addObject has replaced it.
				if( MenuObjectManager.waitObject == pending ){
					MenuObjectManager.waitObject = null;
				}
				return;
			} )),
			MenuScene.m_instance.createErrorCall( new MenuScene.addCallback( delegate() {return;} ) ),
			true, 200, 0, false, string.Empty
		);
	}

	public bool isObject()
	{
		return list.Count > 0;
	}

	static public void drawStatic(){
		m_instance.draw ();
	}
}
