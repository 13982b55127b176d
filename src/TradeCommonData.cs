/*
 * Holds the current trade tab, the current page and the trade counters as static fields, so every
 * trade screen reads and writes the same values; TradeSelect shows the send and completed counts
 * from here.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using IRes;
using IRes.Math;

	/// <summary>
	/// Shared trade state.
	/// </summary>
	class TradeCommonData
	{
		/** トレードを管理するタブ */
		public static byte m_tab = 1;
		/** トレードを管理するページ */
		public static short m_pageNum = 1;
		/** 取引データ一覧のMax表示件数 */
		public static int m_dataNumMax = 0;
		/** 取引の成立件数 */
		public static int m_tradeNum = 0;
		/** 取引可能な最大の成立件数 */
		public static int m_tradeNumMax = 0;
		/** 取引中の件数 */
		public static int m_tradeRunNum = 0;
		/** 申請可能件数 */
		public static byte m_tradeSendNum = 0;
		/** 申請可能最大件数 */
		public static byte m_tradeSendNumMax = 0;

		/// <summary>
		/// Restores the defaults: tab and page 1, every count 0.
		/// </summary>
		public static void init()
		{
			m_tab = 1;
			m_pageNum = 1;
			m_dataNumMax = 0;
			m_tradeNum = 0;
			m_tradeNumMax = 0;
			m_tradeRunNum = 0;
			m_tradeSendNum = 0;
			m_tradeSendNumMax = 0;
		}
	}
