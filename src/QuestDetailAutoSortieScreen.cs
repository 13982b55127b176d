/// <summary>
/// Drives the auto sortie part of a quest detail screen: a start button, then a popup that shows a
/// countdown while the sortie runs and a result confirmation once it is done. SetStatus looks up
/// the quest's sortie data and builds all sprites, touch areas and animations; if the lookup gives
/// null, the guarded methods return early and the state flags stay false. Each frame, UpdateOrder
/// advances the countdown; when it runs out, UpdateOrder fetches fresh sortie data and marks
/// completion. A tap on the confirmation then plays a button effect in MainOrder, and when the
/// effect ends control passes to QuestDetailAutoSortie.CompleteTo.
/// </summary>
public class QuestDetailAutoSortieScreen
{
	public delegate void Callback(bool isRun);

	private IRes_AnimeObject m_autoSortieButton;
	private IRes_AnimeObject m_resultConfirmation;
	private IRes_AnimeObject m_resultConfirmationButton;
	private IRes_AnimeObject m_resultConfirmationButtonEffect;
	private IRes_AnimeObject m_autoSortieIn;
	private IRes_AnimeObject m_autoSortieCompleted;
	private IRes_UnityTouchState m_autoSortieButtonTouch;
	private IRes_UnityTouchState m_resultConfirmationTouch;
	private IRes_TransAnimeObject m_autoSortieAnimation;
	private IRes_TransAnimeObject m_cautionAnimation;
	private QuestDetailRaidBossTimer m_autoSortieTimer;

	/// <summary>
	/// True only for flag 1 entries whose team passes CanAutoSortieForce; it gates both the
	/// button's touch and its drawing.
	/// </summary>
	private bool m_canAutoSortie;
	/// <summary>
	/// Set from flag 2 in SetStatus or by the organization callback; while it is false, UpdateOrder
	/// and RunningDraw do nothing.
	/// </summary>
	private bool m_isAutoSortieRunning;
	private bool m_isAutoSortieComplete;

	private IRes_AnimeObject m_popup;
	private PrilaLio.GameConnectProt.raid_boss_sortie_data m_autoSortieData;

	/// <summary>
	/// Set by a tap on the result confirmation; MainOrder plays the effect while it is set and
	/// clears it when the effect ends.
	/// </summary>
	private bool m_isAutoSortieCompleteEffect;
	private QuestDetailAutoSortie m_questDetailAutoSortie;
	private PrilaLio.GameConnectProt.stage_info_base_param m_questInfo;
	private string m_raidBossId;

	private bool IsCreateData()
	{
		return m_autoSortieData != null;
	}

	public QuestDetailAutoSortieScreen()
	{
	}

	/// <summary>
	/// Must follow SetStatus, which creates the objects parented here. The popup hangs off the
	/// given parent, and the confirmation, completed and in-progress sprites hang off the popup, so
	/// they move with it.
	/// </summary>
	public void SetRoot(IRes_Object parent)
	{
		if (!IsCreateData())
		{
			return;
		}

		m_autoSortieButton.root = parent;
		m_popup.root = parent;
		m_resultConfirmation.root = m_popup;
		m_autoSortieCompleted.root = m_popup;
		m_resultConfirmationButton.root = m_popup;
		m_resultConfirmationButtonEffect.root = m_resultConfirmationButton;
		m_autoSortieIn.root = m_popup;
		m_autoSortieButtonTouch.root = m_autoSortieButton;
		m_resultConfirmationTouch.root = m_resultConfirmation;

		m_autoSortieAnimation.FirstUpdate();
		m_cautionAnimation.FirstUpdate();
	}

	public void SetStatus(PrilaLio.GameConnectProt.stage_info_base_param questInfo, string raidBossId)
	{
		m_autoSortieData = AutoSortieManager.GetInstance().GetData(questInfo.id);

		if (!IsCreateData())
		{
			return;
		}

		m_questInfo = questInfo;
		m_raidBossId = raidBossId;

		//ボタン
		m_autoSortieButton = new IRes_AnimeObject(590f, 120f, "menu/data/anim/quest3.bytes", ((short)88));
		m_resultConfirmation = new IRes_AnimeObject(325f, 250f, "menu/data/anim/quest3.bytes", ((short)89));
		m_resultConfirmationButton = new IRes_AnimeObject(291f, 238f, "menu/data/anim/hensei2.bytes", ((short)46));
		m_resultConfirmationButtonEffect = new IRes_AnimeObject(0f, 0f, 0f, 1f, 1f, 1f, 0f, "menu/data/anim/hensei2.bytes", ((short)47), GameParameter.button_effect_speed, true);

		m_autoSortieIn = new IRes_AnimeObject(300f, 150f, "menu/data/anim/quest3.bytes", ((short)90));
		m_autoSortieCompleted = new IRes_AnimeObject(295f, 150f, "menu/data/anim/quest3.bytes", ((short)91));

		//ポップアップ
		m_popup = new IRes_AnimeObject(-200f, 0f, 0f, 1f, 1f, 1f, 0f, "FrameWork/anim/caution.bytes", ((short)0), 1f, false);

		//タッチ
		m_autoSortieButtonTouch = new IRes_UnityTouchState(0f, 0f, 77f, 25f, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(16f, 5f),
			new UnityEngine.Vector2(143f, 5f),
			new UnityEngine.Vector2(154f, 25f),
			new UnityEngine.Vector2(143f, 49f),
			new UnityEngine.Vector2(16f, 49f),
			new UnityEngine.Vector2(5f, 25f)
		});
		m_resultConfirmationTouch = new IRes_UnityTouchState(0f, 0f, 77f, 25f, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(16f, 5f),
			new UnityEngine.Vector2(143f, 5f),
			new UnityEngine.Vector2(154f, 25f),
			new UnityEngine.Vector2(143f, 49f),
			new UnityEngine.Vector2(16f, 49f),
			new UnityEngine.Vector2(5f, 25f)
		});

		//アニメーション
		m_autoSortieAnimation = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, m_autoSortieButton, 0, new float[]{
			0f,
			10f,
			30f
		}, new UnityEngine.Vector3[]{
			new UnityEngine.Vector3(250f, 500f, 0f),
			new UnityEngine.Vector3(250f, 190f, 0f),
			new UnityEngine.Vector3(570f, 135f, 0f)
		});
		m_cautionAnimation = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,GameParameter.move_speed, m_popup, 0, new float[]{
			0f,
			10f,
			30f
		}, new UnityEngine.Vector3[]{
			new UnityEngine.Vector3(0f, 400f, 0f),
			new UnityEngine.Vector3(0f, 0f, 0f),
			new UnityEngine.Vector3(0f, 0f, 0f)
		});

		m_questDetailAutoSortie = new QuestDetailAutoSortie(m_autoSortieData, questInfo, raidBossId);

		// Flag 1 means a sortie can be started if the team matches, and flag 2 means one is
		// already running. Any other value leaves the button hidden and nothing running.
		switch (m_autoSortieData.flag)
		{
		case 1:
			m_canAutoSortie = m_questDetailAutoSortie.CanAutoSortieForce();
			break;
		case 2:
			m_isAutoSortieRunning = true;
			// An already finished sortie skips the timer, so it is not created here; every use of
			// the timer sits on the not-complete path.
			if (AutoSortieManager.IsAutoSortieCompleted(m_autoSortieData))
			{
				m_isAutoSortieComplete = true;
			}
			else
			{
				SetupAutoSortieTime();
			}
			break;
		}
	}

	private void SetupAutoSortieTime()
	{		
		m_questDetailAutoSortie.UpdateAutoSortieRestTime();
		m_autoSortieTimer = new QuestDetailRaidBossTimer();
		m_autoSortieTimer.setup(m_popup, new IRes.Math.Vector3(390f,230f, 0f));
		m_autoSortieTimer.update(m_questDetailAutoSortie.GetRestTime());
	}
	public bool MainOrder()
	{
		if (!IsCreateData())
		{
			return false;
		}

		m_autoSortieButton.main(null);
		m_resultConfirmationButton.main(null);
		// The confirmation effect plays only after a tap. When it finishes it is reset, the result
		// flow starts, and the method returns true to report the hand-off.
		if (m_isAutoSortieCompleteEffect)
		{
			m_resultConfirmationButtonEffect.main(null);
			if (m_resultConfirmationButtonEffect.isEnd())
			{
				m_resultConfirmationButtonEffect.reset();
				m_isAutoSortieCompleteEffect = false;
				m_questDetailAutoSortie.CompleteTo();
				return true;
			}
		}
		m_popup.main(null);
		m_resultConfirmation.main(null);
		m_autoSortieCompleted.main(null);
		m_autoSortieIn.main(null);
		return false;
	}

	public bool UpdateOrder(IResInput input)
	{
		if (!IsCreateData() || !m_isAutoSortieRunning)
		{
			return false;
		}

		if (!m_isAutoSortieComplete)
		{
			// HasTimeElapsed also moves the countdown. Once it reports true, the sortie data is
			// fetched again, and the end call marks completion on success.
			if (m_questDetailAutoSortie.HasTimeElapsed())
			{
				MenuScene.m_instance.connectStart(new NetworkThreadObject[]{
					AutoSortieManager.GetInstance().createRaidBossAutoSortieDataThread(false, false),
					CreateAutoSortieCompleteCheckEndCall()
				});
			}
			
			m_autoSortieTimer.update(m_questDetailAutoSortie.GetRestTime());
			m_autoSortieTimer.main();
		}
		else
		{
			// In the finished state only the confirmation tap matters; it starts the effect that
			// MainOrder plays.
			if (m_resultConfirmationTouch.isTouchUp(input))
			{
				m_isAutoSortieCompleteEffect = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			}
		}
		// Returns true whenever a sortie is running, even if nothing changed this frame.
		return true;
	}

	public bool IsTouchAutoSortieButton(IResInput input, Callback callback)
	{
		if (!IsCreateData())
		{
			return false;
		}

		if (m_canAutoSortie && m_autoSortieButtonTouch.isTouchUp(input))
		{
			// The organization screen reports whether a sortie was really started. The countdown
			// begins only then, but the caller's callback is invoked either way.
			AutoSortieOrganization.CALLBACK tempOrgCall = (bool _isAutoSortieStarted) => {
				m_isAutoSortieRunning = _isAutoSortieStarted;

				if (m_isAutoSortieRunning)
				{
					SetupAutoSortieTime();
				}
				callback.Invoke(m_isAutoSortieRunning);
			};

			AutoSortieOrganization organization = new AutoSortieOrganization(m_autoSortieData, m_raidBossId, m_questInfo.location, tempOrgCall);

			// The organization object is added to the menu scene, and the tap returns true at
			// once, before any start is reported.
			MenuScene.m_instance.addGGeneObject(organization);
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			
			return true;
		}
		return false;
	}

	public void ForceCheck()
	{
		if (m_autoSortieData == null)
		{
			return;
		}

		// Only entries that have not started are rechecked, so a change to the player's team can
		// show or hide the start button.
		if (m_autoSortieData.flag == 1)
		{
			m_canAutoSortie = m_questDetailAutoSortie.CanAutoSortieForce();
		}
	}

	public void AutoSortieButtonDraw()
	{
		if (!IsCreateData())
		{
			return;
		}

		if (m_canAutoSortie && !m_isAutoSortieRunning)
		{
			m_autoSortieButton.draw();
		}
	}

	public void RunningDraw()
	{
		if (!IsCreateData() || !m_isAutoSortieRunning)
		{
			return;
		}

		IRes2DManager.sendBuffer();
		m_popup.draw();
		// The finished state draws the confirmation button and panels, plus the effect after a
		// tap; otherwise the in-progress sprite and the countdown are drawn.
		if (m_isAutoSortieComplete)
		{
			m_resultConfirmationButton.draw();
			m_autoSortieCompleted.draw();
			m_resultConfirmation.draw();
			if (m_isAutoSortieCompleteEffect)
			{
				m_resultConfirmationButtonEffect.draw();
			}
		}
		else
		{
			m_autoSortieIn.draw();
			m_autoSortieTimer.draw();
		}
	}

	public void AnimationUpdate()
	{
		if (!IsCreateData())
		{
			return;
		}

		m_autoSortieAnimation.update();
		m_cautionAnimation.update();
	}

	public bool IsAnimationEnd()
	{
		// Without sortie data there is nothing to animate, so a wait on this animation ends at
		// once.
		if (!IsCreateData())
		{
			return true;
		}

		return m_autoSortieAnimation.isEnd() && m_cautionAnimation.isEnd();
	}


	public bool IsAnimationEffectRunning()
	{
		return m_isAutoSortieCompleteEffect;
	}

	public bool IsAutoSortieRunning()
	{
		return m_isAutoSortieRunning;
	}

	public bool IsAutoSortieComplete()
	{
		return m_isAutoSortieComplete;
	}

	public void SetMode(int mode)
	{
		if (!IsCreateData())
		{
			return;
		}

		m_autoSortieAnimation.SetMode(mode);
		m_cautionAnimation.SetMode(mode);
	}

	private NetworkThreadObject CreateAutoSortieCompleteCheckEndCall()
	{
		return new NetworkThreadObject(() => null, MenuScene.m_instance.createSuccessCall((_dummy) => {
			// Only success sets the flag; on error nothing changes and the sortie stays in the
			// running state.
			m_isAutoSortieComplete = true;
		}), MenuScene.m_instance.createErrorCall(()=>{}), true, 0, 0, false, string.Empty);
	}
}
