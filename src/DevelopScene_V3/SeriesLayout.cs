/*
 * Shows one page of a series' entries as icons. SetUp clears all icons, keeps or replaces the
 * series data, draws the requested page through UpdateIcons and shows the series logo for every
 * series but 0. Pages are SHOW_ICON_NUM entries long, and offsetIconData holds the page drawn
 * last, with -1 meaning none, so UpdateIcons skips a repeat call for the same page. UpdateIcons
 * only adds icons, so the clearing in SetUp must come before it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DevelopScene_V3
{
	public class SeriesLayout : MonoBehaviour
	{
		private const int SHOW_ICON_NUM = 16;

		[SerializeField]
		private TitleLayout titleObj;

		[SerializeField]
		private IconLayout iconsObj;

		private int offsetIconData = 0;

		private byte lastSeriesIndex;

		private List<DevelopmentSceneManager_V3.ShowDataStructs> currentSeriesData;

		[SerializeField]
		private Object listIconObject;

		void Start () 
		{
			if(listIconObject == null)
			{
				Debug.LogError("listIconObjectの参照がありません");
				return;
			}
			if(titleObj == null)
				titleObj = this.transform.FindChild("TitleLayout").gameObject.GetComponent<TitleLayout>();

			if(iconsObj == null)
				iconsObj = this.transform.FindChild("IconLayout").gameObject.GetComponent<IconLayout>();
		}

		/// <summary>
		/// シリーズビューのTitle、並んでいるクローンの整理。
		/// </summary>
		/// <param name="seriesIndex">Series index.</param>
		/// <param name="datas">Datas.</param>
		public void SetUp(byte seriesIndex,int pageNum, List<DevelopmentSceneManager_V3.ShowDataStructs> datas)
		{
			// A null list returns before anything is cleared, so the icons and title from the last
			// call stay on screen.
			if (datas == null)
				return;

			//それぞれのシリーズごとにリストを作成しなおしました。

			foreach(Transform childTransform in iconsObj.transform)
				Destroy(childTransform.gameObject);

			// The icons are all gone, so the offset is reset for UpdateIcons to redraw even the
			// page drawn last. On page 0 or a series change the new data replaces the old.
			// Otherwise the data from the earlier call is kept and only the page changes.
			resetOffset();
			if(pageNum == 0 || seriesIndex != lastSeriesIndex)
			{
				currentSeriesData = datas;
			}

			UpdateIcons(pageNum);

			titleObj.gameObject.SetActive(!(seriesIndex == 0));

			if(titleObj.gameObject.activeSelf)
				titleObj.SetSeriesLogo(seriesIndex);

			lastSeriesIndex = seriesIndex;
		}

		public void UpdateIcons(int pageNum)
		{
			if(offsetIconData == pageNum)return;
			offsetIconData = pageNum;

			List<string> forceUnits = GlobalDatas_V3.m_userdata.forceSearchUnit ();
			List<string> forceChars = GlobalDatas_V3.m_userdata.forceSearchChar ();
			// E.g. page 2 with 40 entries: indexBegin is 32 and only 8 remain, so indexEnd is 8
			// and entries 32 to 39 are drawn; a page past the data gives a negative count and
			// draws nothing.
			int indexBegin = offsetIconData * SHOW_ICON_NUM;
			int indexEnd = currentSeriesData.Count - indexBegin > SHOW_ICON_NUM ? SHOW_ICON_NUM : currentSeriesData.Count - indexBegin;
			var dataIndex = 0;
			DevelopmentSceneManager_V3.ShowDataStructs showData = null;

			for(int i = 0;i < indexEnd;i++)
			{
				dataIndex = indexBegin + i;
				showData = currentSeriesData[dataIndex];

				ListIcon_V3 icon = InstantiateIcon();
				icon.OnDevelopEnable (showData);
				if (showData.unitData != null) {
					icon.data = CreatePageListInfo.CreateCurrentUnitIconData(showData,forceUnits.Contains(showData.appli_item_id));
				} else if (showData.charaData != null) {
					icon.data = CreatePageListInfo.CreateCurrentCharaIconData(showData,forceChars.Contains(showData.appli_item_id));
				}
				
				icon.UpdateIcon ();

				// Entries with no taskData whose HasNeedMaterial is false are grayed out.
				if (showData.taskData == null && !showData.HasNeedMaterial)
					icon.SetGrayOut ();

				icon.UpdateMutual();
			}
		}

		public int getCurrentOffset()
		{
			return offsetIconData;
		}

		public byte getLastSeriesIndex()
		{
			return lastSeriesIndex;
		}

		/// <summary>
		/// Any index other than 100 then counts as a series change, so the next SetUp replaces the
		/// data even on a later page.
		/// </summary>
		public void ResetLastSeriesIndex()
		{
			lastSeriesIndex = 100;
		}

		/// <summary>
		/// With increment, true means the data reaches past the start of the current page, e.g.
		/// page 1 with 20 entries gives 20 &gt; 16; without it, true means the first page is shown.
		/// </summary>
		public bool IsPageFinished(bool increment)
		{
			if(increment)
			{
				var nextIndex = offsetIconData * SHOW_ICON_NUM;
				return currentSeriesData.Count > nextIndex;
			}else
			{
				return offsetIconData == 0;
			}
		}

		public void resetOffset()
		{
			offsetIconData = -1;
		}

		private ListIcon_V3 InstantiateIcon()
		{
			var c = Instantiate(listIconObject, Vector3.zero, Quaternion.identity) as GameObject;
			c.transform.SetParent(iconsObj.transform);
			c.transform.localScale = Vector3.one;

			return c.GetComponent<ListIcon_V3>();
		}

		[ContextMenu("Test_AddIcon")]
		public void TestFuncAddIcon()
		{
			var c = Instantiate(listIconObject, Vector3.zero, Quaternion.identity) as GameObject;
			c.transform.SetParent(iconsObj.transform);
			c.transform.localScale = Vector3.one;
		}

		[ContextMenu("Test_SetLogo")]
		public void TestSetLogo()
		{
			titleObj.SetSeriesLogo(12);
		}
	}

}
