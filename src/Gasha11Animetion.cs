/*
 * Sets up the eleven-card variant of the draw animation: it passes -1 so the base loads nothing,
 * loads its own sequence with later start and end times (660 and 780), and fills one card slot and
 * one tip slot per id.
 */
using UnityEngine;

public class Gasha11Animetion : GashaAnimetion
{
	public Gasha11Animetion(params int[] ids): base( -1, false)
    {
		// アニメーションデータの読み込み
		m_anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/gasha_11.bytes" );
        start_time = 660.0f;
        end_time = 780.0f;
		m_anim.ChangeSeq( 1 );
		m_anim.m_speed = 0.7f;
		m_touchAnim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes" );
		//タッチのアニメーションをデータを拡大縮小させる。
		m_touchAnim.m_scale.Set( 1.5f, 1.5f, 1.0f );
		//タッチのアニメーションを表示位置を調整する。
		m_touchAnim.m_pos.Set( 200, 300, 0 );
		m_touchAnim.Update();
		// テクスチャの名前だけ入れ替える
		int[] IA_TIP_PLAT = new int[]{ 13, 23, 16, 14, 5, 7, 9, 15, 6, 8, 10};
		int[] IA_CHR_PLAT = new int[]{ 2, 12, 11, 3, 17, 19, 21, 4, 18, 20, 22};
		for(int i=0; i<ids.Length; i++){
			IResTextureManager.load( getCordPath( ids[i] ) );
			m_anim.m_player.m_anim.m_header.m_filePtr[IA_CHR_PLAT[i]].m_unityName = getCordPath(ids[i]);
			m_anim.m_player.m_anim.m_header.m_filePtr[IA_TIP_PLAT[i]].m_unityName = GameParameter.createComaTipPath(ids[i]);
			m_anim.m_player.m_tex[IA_CHR_PLAT[i]] = IResTextureManager.getTextureInfo( getCordPath(ids[i]) );
			m_anim.m_player.m_tex[IA_TIP_PLAT[i]] = IResTextureManager.getTextureInfo( GameParameter.createComaTipPath(ids[i]) );
		}
	}
	
}
