/*
 * Runs a startup check sub-scene. It supplies the network requests that refresh the app and master
 * versions and the master tables, and, when the matching flags are set, the server time, a ticket,
 * a login check and the save data. Once those are supplied it runs a resource check until that
 * ends, then replaces itself with the scenes the callback returns. The time request's success
 * writes the shared time field, which both the ticket predicate and the login check request read.
 * The login check waits for a callback queued on the scene manager before it builds its request.
 */
using System;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;
using UnityEngine;

public class GameStateCheck : MenuScene.MenuSubScene
{
	/// <summary>
	/// Returns the sub-scenes that replace this one; main calls it whenever no resource checker
	/// remains.
	/// </summary>
	public delegate MenuScene.MenuSubScene[] localCallBack();

	private MenuScene m_manager;

	private bool m_load_save;

	private bool m_login_check;

	private bool m_check_resource;

	private DateTime time;

	/// <summary>
	/// Created only when resource checking is requested; main sets it to null once it reports the
	/// end, which switches main to the hand-over path.
	/// </summary>
	private ResourceCheck m_resourceChecker;

	private localCallBack m_callback;

	public GameStateCheck(MenuScene scene, bool load_save, bool login_check, bool resource_check, localCallBack callback)
	{
		m_manager = scene;
		m_load_save = load_save;
		m_login_check = login_check;
		m_check_resource = resource_check;
		if (m_check_resource)
		{
			m_resourceChecker = new ResourceCheck();
		}
		m_callback = callback;
	}

	public override NetworkThreadObject[] startConnect()
	{
		// Slots for disabled checks hold null, so the array always has 12 entries. The time
		// request is listed before the ticket and login check entries, whose code reads the time
		// it stores.
		return new NetworkThreadObject[12]
		{
			createAppVersionThread(m_manager, false),
			NetworkThread.createMasterVersionThread(m_manager, delegate(string str)
			{
				LocalSaveData.master_version = str;
			}, false),
			NetworkThread.createloadMasterUnitThread(m_manager, false),
			NetworkThread.createloadMasterShipThread(m_manager, false),
			NetworkThread.createloadMasterCharacterThread(m_manager, false),
			NetworkThread.createloadMasterOpThread(m_manager, false),
			NetworkThread.createloadMasterSkillThread(m_manager, false),
			NetworkThread.createloadMasterItemThread(m_manager, false),
			(!m_login_check) ? null : createTimeThread(false),
			(!m_login_check) ? null : LocalSaveData.createGetTicketThread3(m_manager, () =>
			{
				// The predicate is true exactly when isLoginCheck returns true for the time stored
				// by the time request.
				bool isCheck = true;
				return LocalSaveData.isLoginCheck(time) == isCheck;
			}, false, null, false, string.Empty),
			(!m_login_check) ? null : createLoginCheckThread(false),
			(!m_load_save) ? null : NetworkThread.createLoadSaveDataThread(m_manager, false)
		};
	}

	public override void init()
	{
		MenuScene.m_instance.on_menu = false;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void main(IResInput input)
	{
		if (m_resourceChecker != null)
		{
			m_resourceChecker.main(input, m_manager);
			if (m_resourceChecker.isEnd())
			{
				m_resourceChecker = null;
			}
		}
		else
		{
			// With no resource check requested, this branch runs on the first frame and hands over
			// at once.
			m_manager.clearAddScene(m_callback());
		}
	}

	public override void draw()
	{
		IRes2DManager.drawSprite("Image/connect_bg", 0f, 0f, 720f, 480f, 10f, Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f);
		if (m_resourceChecker != null)
		{
			m_resourceChecker.draw();
		}
	}

	public override void exit()
	{
	}

	private NetworkThreadObject createLoginCheckThread(bool dummy)
	{
		// The terminal ID is read when the thread object is built, not when the request is created
		// later.
		string termIDTemp = LocalSaveData.getTermID();
		return new NetworkThreadObject(() =>
		{
			// No request is built (null is returned) when isLoginCheck returns false for the
			// stored time.
			if (!LocalSaveData.isLoginCheck(time))
			{
				return null;
			}
			bool rootError = false;
			bool wait = true;
			// The root check runs in a callback queued on the scene manager, and this thread polls
			// every 10 ms until that callback has set wait to false.
			IResSceneManager.m_callBack.Add(delegate
			{
				if (DeviceMemory.checkAndroidSUCommand())
				{
					rootError = true;
				}
				wait = false;
			});
			while (wait)
			{
				System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(10.0));
			}
			PrilaLio.GameConnectProt.user_login_check_Q user_login_check_Q = new PrilaLio.GameConnectProt.user_login_check_Q();
			user_login_check_Q.user_id = LocalSaveData.getUserID();
			if (rootError)
			{
				// A positive root check is reported by adding 10 to the terminal type, so type 1
				// would be sent as 11.
				user_login_check_Q.os_type = (byte)(DeviceMemory.getTermType() + 10);
			}
			else
			{
				user_login_check_Q.os_type = DeviceMemory.getTermType();
			}
			user_login_check_Q.term_id = termIDTemp;
			user_login_check_Q.ticket_id = LocalSaveData.getTicketID();
			user_login_check_Q.play_version = 2;
			return user_login_check_Q;
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r)
		{
			// On success the ticket is discarded and the login check time is updated to the server
			// time.
			LocalSaveData.deleteTicketID();
			LocalSaveData.updateLoginCheckTime(time);
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	private NetworkThreadObject createTimeThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_time_Q
		{
			user_id = LocalSaveData.getUserID()
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r)
		{
			PrilaLio.GameConnectProt.get_time_R get_time_R = (PrilaLio.GameConnectProt.get_time_R)r;
			// Stores the server time, converted by GameParameter.createTime, for the ticket
			// predicate and the login check.
			time = GameParameter.createTime(get_time_R.time);
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}
}
