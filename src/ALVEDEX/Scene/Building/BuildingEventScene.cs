/*
 * Drives the building event screen: it shows the player's energy, builds the stage list from the
 * event data, and routes the back and web-view buttons through an exit animation. SetData has to
 * run before Start, because Start and CreateStageList read _buildingData. Leaving plays "Finish",
 * disables the buttons and queues the next step in _callback, which runs once when
 * AnimationEndCallback is called. If a stage id was given and the popup is not showing, Start
 * jumps straight to that stage's entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

namespace ALVEDEX.Scene.Building {

	public class BuildingEventScene : MonoBehaviour {

		[SerializeField]
		private RectTransform m_rectTransform;

		[SerializeField]
		private Button m_backButton;

		[SerializeField]
		private Button m_eventButton;

		[SerializeField]
		private Animator m_animator;

		[SerializeField]
		private EnergyNumbers m_energy;

		[SerializeField]
		private VerticalSlideController m_stageList;

		[SerializeField]
		private BuildingReleasePopup m_popup;


		/// <summary>
		/// Filled with += by GoToBack and GoToWebView, so two presses before the animation ends
		/// queue both actions.
		/// </summary>
		private Action _callback;

		private BuildingEventData _buildingData;

		private string _stageId;

		private void OnEnable() {
			// Unity calls OnEnable during instantiation, before the manager calls SetData, so the
			// first enable skips the refresh; later re-enables redraw the energy.
			if(_buildingData == null)
				return;
			UpdateTexture();
		}

		private void Start() {
			m_rectTransform.sizeDelta         = IResSceneManager.m_instance.getWindowSize();
			m_rectTransform.localScale        = Vector3.one;
			m_rectTransform.anchoredPosition3D = new Vector3(m_rectTransform.anchoredPosition3D.x, m_rectTransform.anchoredPosition3D.y, 0.0f);
			UpdateTexture();
			CreateStageList();
			// The `as` cast gives null for any list entry that is not a BuildingStageListObject.
			m_popup.CheckPointReached(m_stageList.GetContentList().Select(_stage => _stage as BuildingStageListObject));
			if(!m_popup.IsShow() && !String.IsNullOrEmpty(_stageId))
				ForcedSelect();
		}

		private void UpdateTexture() {
			m_energy.MakeNumber((int)GlobalDatas.m_userdata.LoaclPoint, (int)GlobalDatas.m_userdata.m_maxEN);
		}


		private void ForcedSelect() {
			List<build_event_quest_data> quests = new List<build_event_quest_data>();
			foreach(build_event_stage_data stage in _buildingData.eventStages) {
				foreach(build_event_quest_data quest in stage.build_event_quest_data_list.OrderBy(_quest => _quest.type)) {
					if(IsEnabledQuest(quest))
						quests.Add(quest);
				}
			}
			// The index counts enabled quests across stages in stored order, each stage's quests
			// sorted by type; e.g. if the first stage has 2 enabled quests and the match is the
			// second stage's first quest, the index is 2.
			var find = quests.Select((_data, _index) => new {_data = _data, _index = _index}).FirstOrDefault(_stage => _stage._data.stage_id == _stageId);
			if(find != null) {
				gameObject.SetActive(false);
				m_stageList.ForcedSelect(find._index);
			}
		}

		/// <summary>
		/// Passing null clears the stored stage id.
		/// </summary>
		public void ListUpdate(BuildingEventData buildingData) {
			SetData(buildingData, null);
			CreateStageList();
		}

		/**
		 * @brief   シーン終了
		 */
		public void SceneEndCallback() {
			m_animator.Play("Finish");
			SceneEnabled(false);
		}

		/**
		 * @brief   ボタンアニメーション再生
		 */
		public void AnimationPlay() {
			m_animator.Play("Start");
			SceneEnabled(true);
		}

		/**
		 * @brief   シーン起動・終了
		 */
		private void SceneEnabled(bool isEnabled) {
			ButtonEnabled(isEnabled);
		}

		/**
		 * @brief   アニメーションの終了
		 */
		public void AnimationEndCallback() {
			// The callback is cleared after running, so each queued exit runs only once.
			if(_callback != null) {
				_callback();
				_callback = null;
			}

			// SceneFinish is called on every animation end, even when no callback was queued.
			m_stageList.SceneFinish();
		}

		/**
		 * @brief   ボタンの使用可否
		 */
		private void ButtonEnabled(bool isEnable) {
			m_stageList.ClickActionEnable(isEnable);
			m_backButton.interactable  = isEnable;
			m_eventButton.interactable = isEnable;
		}
		

		/**
		 * @brief   戻るボタン
		 */
		public void GoToBack() {
			SceneEndCallback();
			
			_callback += () => {
				MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] {
						new MainWindow(MenuScene.m_instance, false, false),
				});
			};
			PlaySE();
		}

		public void GoToWebView() {
			SceneEndCallback();
			
			// WebMenu gets this as its error callback; it reactivates this object and replays
			// "Start", which turns the buttons back on.
			MenuScene.addCallback errorCallback = () => {
				gameObject.SetActive(true);
				AnimationPlay();
			};
			
			_callback += () => {
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] {
					new WebMenu(
						false,
						MenuScene.m_instance,
						NetworkConnectList.BUILDING_EVENT,
						(int)GMenu_MainMenu.eventInfo.buildingEventId,
						null,
						errorCallback,
						false
					),
				});
				
			};
			PlaySE();
		}

		private void PlaySE() {
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((int)GameParameter.sound_Se.BUTTON_01), 0);
		}

		/// <summary>
		/// A null argument is ignored and keeps the earlier data and stage id.
		/// </summary>
		public void SetData(BuildingEventData buildingData, string stageId) {
			if(buildingData == null)
				return;

			_buildingData = buildingData;
			_stageId      = stageId;
		}

		private void Update() {
			int point    = (int)GlobalDatas.m_userdata.LoaclPoint;
			int maxPoint = (int)GlobalDatas.m_userdata.m_maxEN;
			// The display is rebuilt only when the point or maximum has changed.
			if(!m_energy.IsSameNumbers(point, maxPoint))
				m_energy.MakeNumber(point, maxPoint);
		}

		private bool IsEnabledQuest(build_event_quest_data quest) {
			// Type 1 quests always count; other quests count only if time is not "000000" and
			// clear_flag is 0.
			return quest.type == 1 || (quest.time != "000000" && quest.clear_flag == 0);
		}

		private void CreateStageList() {
			List<object> stageDatas = new List<object>();

			int     open       = 0;
			int     openNumber = -1;
			long    prevPoint  = 0;
			long    new_point  = 0;
			long    nextPoint  = 0;
			int     boss_time  = 0;
			int     boss_index = -1;

			// Only stages with play_flag 1 are used, in ascending stage_no order.
			IEnumerable<build_event_stage_data> stages_li = _buildingData.eventStages.OrderBy(_stage => _stage.stage_no).Where(_stage => _stage.play_flag == 1);
			foreach(build_event_stage_data buildingEvent in stages_li) {
				long accumPoint         = System.Int64.Parse(buildingEvent.accum_point);
				long stageOpenPoint     = System.Int64.Parse(buildingEvent.next_open_border_point);
				// First throws if a stage has no reward of type 2, and Parse throws on a
				// non-numeric point string.
				long rewardOpenPoint    = System.Int64.Parse(buildingEvent.build_event_rewards_data_list.First(_reward => _reward.type == 2).point);

				IEnumerable<build_event_quest_data> quests_li = buildingEvent.build_event_quest_data_list.OrderBy(_quest => _quest.type).Where(_quest => IsEnabledQuest(_quest));
				foreach(build_event_quest_data quest in quests_li) {
					++open;
					// prevPoint and new_point hold the previous stage's open border and
					// accumulated point; both start at 0, so the first stage compares 0 <= 0,
					// which is true.
					BuildingStageListData data = new BuildingStageListData(quest, _buildingData.pointSlayers, (prevPoint <= new_point), (Int32.Parse(buildingEvent.accum_point) > 0), accumPoint, rewardOpenPoint, stageOpenPoint, buildingEvent.stage_no, quest.type, nextPoint);
					stageDatas.Add(data);

					if(data.isOpen) {
						++openNumber;

						if(!data.IsNormalQuest()) {
							int time = Int32.Parse(quest.time);
							// Keeps the open non-normal quest with the largest time; e.g. times
							// 120 then 300 move boss_index to the second, and a tie keeps the
							// earlier one.
							if(boss_time == 0 || boss_time < time) {
								boss_index = openNumber;
								boss_time  = time;
							}
						}
					}

					if(data.IsNormalQuest()) {
						// Example: border 5000 and accumulated 3200 give 1800, which is passed to
						// the entries that follow; a negative difference becomes 0.
						nextPoint = Math.Max(0, data.nextOpenBorderPoint - data.accumPoint);
					}
				}
				prevPoint = stageOpenPoint;
				new_point = accumPoint;
			}

			// Example: with 4 entries, open becomes 5 and is clamped to 4. With no open entries
			// and no boss, openNumber is -1 and is clamped to 0.
			open       = Mathf.Clamp(open + 1, 0, stageDatas.Count);
			openNumber = Mathf.Clamp(boss_index == -1 ? openNumber : boss_index, 0, stageDatas.Count);
			m_stageList.CreateList(open, openNumber, stageDatas, true);
		}

		public void ShowPopUp() {

			PopupCanvas.Callback yesCallback = () => {
				GoToWebView();
			};

			// The "no" answer only plays the button sound.
			PopupCanvas.Callback noCallback = () => {
				PlaySE();
			};

			m_popup.Show(yesCallback, noCallback);
		}

	} //BuildingEventScene
} //namespace ALVEDEX.Scene.Building
