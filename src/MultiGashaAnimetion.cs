using UnityEngine;
using System.Collections.Generic;
using IRes.Math;

/// <summary>
/// Plays one reveal per card id in the order given, loading the next card's animation once the
/// current one ends, and ends after the last card or after a skip fade.
/// </summary>
public class MultiGashaAnimetion : GashaAnimetion {

	List <int> cardIDs;
	int backup_cardID;
	IResTouchButton m_nextButton;
	bool skipMode;
	float skipTime = 0.5f;

	/// <summary>
	/// At least one id is required, because the first is loaded at once and removed from the queue,
	/// so an empty call fails on index 0.
	/// </summary>
	public MultiGashaAnimetion (params int[] id) : base (-1, false)
	{
		cardIDs = new List <int> (id);
		load_Animetion (cardIDs [0]);
		cardIDs.RemoveAt (0);
	}

	public void load_Animetion (int id)
	{
		// Rarity 4 or higher gets the grander effect file; ids that getRarityForID cannot classify
		// return 0 and get the plain one.
		if (getRarityForID (id) >= 4) {
			m_anim.LoadFromFile (GameResourcesRoot.EFFECT_PATH + "anim/gasha_02.bytes");
		} else {
			m_anim.LoadFromFile (GameResourcesRoot.EFFECT_PATH + "anim/gasha_01.bytes");
		}
		
		start_time = 120;
		end_time = 240;
		
		m_anim.ChangeSeq (1);
		m_anim.m_speed = 0.7f;
		
		m_touchAnim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
		m_touchAnim.m_scale.Set (1.5f, 1.5f, 1f);
		m_touchAnim.m_pos.Set (200, 300, 0);
		m_touchAnim.Update ();
		
		// The card texture is loaded before slots 2 and 13 of the animation are pointed at it, so
		// the texture info lookup finds it.
		IResTextureManager.load (getCordPath (id));
		
		m_anim.m_player.m_anim.m_header.m_filePtr [2].m_unityName = getCordPath (id);
		m_anim.m_player.m_anim.m_header.m_filePtr [13].m_unityName = GameParameter.createComaTipPath (id);
		
		m_anim.m_player.m_tex [2] = IResTextureManager.getTextureInfo (getCordPath (id));
		m_anim.m_player.m_tex [13] = IResTextureManager.getTextureInfo (GameParameter.createComaTipPath (id));

		m_isTouch = false;
		m_loop = true;
		m_touch = false;
		m_textAnim = -1;
		
		// The previous card's texture is released only after the new one is loaded, and
		// backup_cardID stays 0 until the first card, so nothing is freed on the first call.
		if (backup_cardID > 0 && backup_cardID != id) {
			IRes2DManager.delegateTextureMaterial (getCordPath (backup_cardID));
			IResTextureManager.deleteTexture (getCordPath (backup_cardID));
		}
		backup_cardID = id;
		// The skip button is created once and reused for every later card in the queue.
		if (m_nextButton == null) {
			this.m_nextButton = new IResTouchButton();
			SpriteAnimeObject p = new SpriteAnimeObject();
			p.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			p.ChangeSeq(0x1a);
			m_nextButton.setSpriteAnime(p, 0f, 0f, false, false);
			m_nextButton.Pos.Set(640f, 0f, 0f);
			m_nextButton.noTouchIndex = 0x1a;
			m_nextButton.onTouchIndex = 0x1b;
			m_nextButton.Width = 80f;
			m_nextButton.Height = 80f;
			m_nextButton.m_touchSe = 4;
		}

		if (getGoldEffect (id)) {
			for(int n=0;n<m_anim.m_player.m_anim.m_header.m_filePtr.Length;n++){
				if(m_anim.m_player.m_anim.m_header.m_filePtr[n].m_unityName == GameResourcesRoot.EFFECT_PATH + "anim/tex/gasha_01.png")
					m_anim.m_player.m_anim.m_header.m_filePtr[n].m_unityName = GameResourcesRoot.EFFECT_PATH + "anim/tex/gasha_03.png";
			}
		}
	}

	public byte getRarityForID(int id){
		// Id ranges are checked from the highest down, so an id is tested against 40000000 before
		// the lower bounds of 30000000 and 20000000.
		if(id > 40000000)
			return CharaObject.createObjectNoSave(id,1,0).getRarity();
			else if(id > 30000000)
			return MSObject.createObjectNoSave(id,1,0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0).getRarity();
			else if(id > 20000000)
			return WSObject.createObjectNoSave(id,1,0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0).getRarity();
		return 0;
	}

	public override void main (IResInput input)
	{
		if (this.m_isEnd) {
			return;
		}
		// Releasing the skip button only arms the fade; touches on the button never reach the
		// reveal logic below.
		if (this.m_nextButton.isTouchUp (input)) {
			skipMode = true;
			return;
		} else if (!this.m_nextButton.isTouch (input.getTouchPos ()) && !skipMode) {
			if (m_loop) {
				if (m_touch) {
					if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH) {
						m_isTouch = true;
					} else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_isTouch) {
						m_loop = false;
						m_anim.m_player.RestartSeq ();
						m_anim.m_speed = end_time;
						m_anim.setSeFlag (false);
					}
				
					m_textAnim += 0.02f;
					if (m_textAnim >= 1.0f) {
						m_textAnim = -1.0f;
					}
				
					m_touchAnim.m_pos.Set (200, 300, 0);
					m_touchAnim.color.setA ((byte)(m_textAnim * m_textAnim * 255));
				} else {
					if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH) {
						m_anim.m_player.RestartSeq ();
						m_anim.m_speed = start_time;
						m_anim.setSeFlag (false);
						IResSceneManager.m_soundManager.stopSeAll ();
						m_touch = true;
					}
				}
				if (m_anim.m_player.m_totalTime >= end_time) {
					m_anim.m_player.RestartSeq ();
					m_anim.m_player.m_anim.m_header.m_seqPtr [1].m_loopType = (byte)SpriteAnimetion.O_SEQ_LOOPTYPE_STOP;
					m_anim.m_speed = start_time;
					m_anim.setSeFlag (false);
				
					m_touch = true;
				}
			}
		}
		if (skipMode) {
			// skipTime starts at 0.5 and drops by the frame time, so the fade lasts about half a
			// second; at 0.25 the overlay alpha is 1 - 0.5 = 0.5.
			skipTime = IRes.Math.Common.CLAMP (1f, 0f, skipTime - Time.deltaTime);
			if (skipTime <= 0) {
				this.m_isEnd = true;
			}
		}
		
		m_anim.Update ();
		// Speed and sound are reset after each update, so the jump speeds set on touch last for
		// one frame only.
		m_anim.m_speed = 0.7f;
		m_anim.setSeFlag (true);
		if (m_anim.isEnd ()) {
			if (cardIDs.Count == 0) {
				this.m_isEnd = m_anim.isEnd ();
			} else {
				load_Animetion (cardIDs [0]);
				cardIDs.RemoveAt (0);
			}
		}
	}

	public override void draw ()
	{
		base.draw ();
		this.m_nextButton.draw ();
		if (skipMode) {
			IRes2DManager.clearDepth (0, 0, 720, 480, 100);
			// This black overlay goes from transparent to opaque as skipTime falls to zero.
			IRes2DManager.drawSprite (string.Empty, 0, 0, 720, 480, 0, Matrix44.identity (), new UnityEngine.Color (0, 0, 0, 1 - skipTime * 2), 0, 0, 0, 0);
		}
	}
}
