/// <summary>
/// Sets up the rebuild animation, which then runs through GashaAnimetion's main and draw. It passes
/// -1 so the base loads nothing, then loads its own sequence with start and end times 120 and 240
/// and the touch prompt. It puts the card picture of id in slot 8 and its tip in slot 2. The card
/// pictures of ids[0] to ids[4] go into slots 3 to 7, so ids needs at least five entries.
/// </summary>
public class RebuildGashaAnimetion : GashaAnimetion
{
	public RebuildGashaAnimetion( int id, params int[] ids): base( -1, false)
    {
		// アニメーションデータの読み込み
		m_anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/rebuild.bytes" );
        start_time = 120.0f;
        end_time = 240.0f;
		m_anim.ChangeSeq( 1 );
		m_anim.m_speed = 0.7f;

		m_touchAnim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes" );
		//タッチのアニメーションをデータを拡大縮小させる。
		m_touchAnim.m_scale.Set( 1.5f, 1.5f, 1.0f );
		//タッチのアニメーションを表示位置を調整する。
		m_touchAnim.m_pos.Set( 200, 300, 0 );
		m_touchAnim.Update();

		// テクスチャの名前だけ入れ替える
		IResTextureManager.load( getCordPath( id ) );
		IResTextureManager.load( GameParameter.createComaTipPath(id) );
		m_anim.m_player.m_anim.m_header.m_filePtr[8].m_unityName = getCordPath(id);
		m_anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = GameParameter.createComaTipPath(id);
		m_anim.m_player.m_tex[8] = IResTextureManager.getTextureInfo( getCordPath(id) );
		m_anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( GameParameter.createComaTipPath(id) );
		// 配合テクスチャだけ入れ替える
		for( int i=0; i<5; i++){
			IResTextureManager.load( getCordPath( ids[i] ) );
			m_anim.m_player.m_anim.m_header.m_filePtr[3+i].m_unityName = getCordPath(ids[i]);
			m_anim.m_player.m_tex[3+i] = IResTextureManager.getTextureInfo( getCordPath(ids[i]) );
		}
	}
	
}
