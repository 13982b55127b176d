/*
 * Tracks time-limited stages reported by the server and draws countdown timers for them. Connect's
 * request stores each stage id with its time span in a shared static map and stamps Drawer's start
 * time when the response arrives. Drawer objects created from that map pass their timer the time
 * elapsed since that stamp. TimeUpdate must be called before main each frame, because main reads
 * the last stored now value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;



public class Guerrilla
{
	/// <summary>
	/// Passed as the dummy-connection flag, so this request is sent as a real connection.
	/// </summary>
	private const bool CONNECT_OFF = false;

	public class Drawer
	{
		private static DateTime m_startTime;

		private static DateTime m_nowTime;

		private QuestOneTimer m_timer;

		public static Drawer createObject( TimeSpan t, float x, float y )
		{
			return new Drawer(){ m_timer = new QuestOneTimer( t, x, y, QuestOneTimer.CountType.EVENT ) };
		}

		public static void SetStartTime( DateTime startTime )
		{
			Drawer.m_startTime = startTime;
		}

		public static void TimeUpdate()
		{
			Drawer.m_nowTime = DateTime.Now;
		}

		public void SetRoot(IRes_Object parent)
		{
			this.m_timer.SetRoot( parent );
		}

		public void SetPosition( float x, float y )
		{
			this.m_timer.SetPosition( x, y );
		}

		/// <summary>
		/// Elapsed time is the last TimeUpdate value minus the response time. For example, a
		/// response at 12:00:00 and a TimeUpdate at 12:00:30 pass 30 seconds to the timer.
		/// </summary>
		public void main()
		{
			this.m_timer.Main( Drawer.m_nowTime - m_startTime );
		}

		public void draw()
		{
			this.m_timer.Draw();
		}
	}


	public class Connect
	{
		public static bool isGet = true;

		/// <summary>
		/// isGuerrilla and isGet must both be true, or the send step returns null instead of a
		/// request.
		/// </summary>
		public static bool isGuerrilla = false;

		protected static Dictionary<string, TimeSpan> map = new Dictionary<string, TimeSpan>();

		/// <summary>
		/// Returns null for an id that was not in the last response.
		/// </summary>
		public static Drawer getObject( string id, float x=0, float y=0 )
		{
			TimeSpan time;

			if ( map.TryGetValue( id, out time ) == false )
				return null;

			return Drawer.createObject( time, x, y );
		}

		/// <summary>
		/// Ids are split numerically at 99000: below it counts as a quest, and at or above it
		/// counts as a raid boss.
		/// </summary>
		public static bool isGuerrillaQuest()
		{
			foreach ( var key in map.Keys )
			{
				if ( int.Parse(key) < 99000 )
					return true;
			}

			return false;
		}

		public static bool isGuerrillaRaidBoss()
		{
			foreach ( var key in map.Keys )
			{
				if ( int.Parse(key) >= 99000 )
					return true;
			}

			return false;
		}

		public static string getSampleID()
		{
			if ( isGuerrilla == false ) return null;

			if ( map == null ) return null;

			try
			{
				if ( map.Count <= 0 )
					return null;

				// Keeps the numerically smallest key, starting from 99999, so keys 12000 and 99001
				// give 12000. A parse failure returns null through the catch.
				string id = "99999";
				foreach ( var key in map.Keys )
				{
					if ( int.Parse(id) > int.Parse(key) )
						id = key;
				}

				return id;
			}
			catch ( Exception )
			{
				return null;
			}
		}

		public static NetworkThreadObject createConnectObject( MenuScene manager )
		{
			return new NetworkThreadObject(

				//【SEND】
				() =>
				{
					if ( isGuerrilla == false || isGet == false)
						return null;

					Debug.LogWarning("Guerrilla Connect start");

					var prot = new get_guerrilla_state_Q();
					prot.user_id = LocalSaveData.getUserID();
					return prot;
				},


				//【RECV】
				manager.createSuccessCall(
				(GssProtocolBase r) =>
				{
					Drawer.SetStartTime( DateTime.Now );

					Debug.LogWarning("Guerrilla Connect end");
					if (r == null)
					{
						Debug.LogWarning("Guerrilla Connect end r == null");
						return;
					}

					get_guerrilla_state_R tmp = (get_guerrilla_state_R)r;

					// Each response replaces the whole map, and each time string is converted with
					// TimeSpan.Parse.
					map.Clear();

					for ( int i=0; i<tmp.num; i++ )
					{
						Debug.LogWarning("Guerrilla : " + tmp.stage_id[i]);
						map.Add( tmp.stage_id[i], TimeSpan.Parse(tmp.time[i]) );
					}
				}),

				//【ERROR CALLBACK】
				manager.createErrorCall(
				() =>
				{
				}),
				//【DUMMYCONNECT】
				CONNECT_OFF, 200, 0, false
			);
		}
	}
}
