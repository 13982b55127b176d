/*
 * Scene manager that creates the building event UI from a prefab, loads its data through network
 * threads and passes lifecycle events to BuildingEventScene. It keeps a single BuildingEventData:
 * init hands it to the UI, and the detail callback refills its lists in place, so the UI sees new
 * contents without another SetData call. The first connect and a repeat connect start the same
 * four threads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

namespace ALVEDEX.Scene.Building {
	public class BuildingManagerScene : ALVEDEX.Scene.Common.Event.BaseManagerScene {

		private GameObject _buildingSceneObject;
		private BuildingManagerNetwork _network;
		private BuildingEventScene _eventScene;
		private BuildingEventData _eventData;

		private string _stageId;

		public BuildingManagerScene(string stageId = null) : base() {
			_network   = new BuildingManagerNetwork();
			_eventData = new BuildingEventData();
			_stageId   = stageId;
		}

		public override void init() {
			GameObject sceneObj = Resources.Load("Prefabs/Building/BuildingEventScene") as GameObject;
			_buildingSceneObject = GameObject.Instantiate(sceneObj);
			_buildingSceneObject.transform.SetParent(IResSceneManager.getInstance().mainCanvas);
			_eventScene          = _buildingSceneObject.transform.GetComponent<BuildingEventScene>();

			_eventScene.SetData(_eventData, _stageId);
		}

		NetworkThreadObject[] Connect() {
			BuildingManagerNetwork.SuccessDetailCallback successDetail = (_detail) => {
				// The lists are cleared before being refilled, so a second load replaces the data
				// rather than adding to it.
				_eventData.eventStages.Clear();
				_eventData.pointSlayers.Clear();
				_eventData.eventStages.AddRange(_detail.build_event_stage_data_list);
				_eventData.pointSlayers.AddRange(_detail.build_event_point_slayer_data_list);

				// With no stages, the saved event id and local info stay as they were.
				if(_detail.stage_num <= 0)
					return;

				Int16 eid = _detail.build_event_stage_data_list[0].event_id;
				// A new event id wipes the locally saved building event info before the new id is
				// stored.
				if(eid != LocalSaveData.buildingEventId) {
					LocalSaveData.ClearBuildingEventInfo();
				}
				LocalSaveData.buildingEventId = eid;
			};

			return new NetworkThreadObject[] {
				QuestSelectScene.createNormalStageMasterThread(false, true),
				QuestSelectScene.createEventStageMasterThread(false, true),
				NetworkThread.createLoadSaveDataThread(MenuScene.m_instance, false),
				_network.CreateLoadBuildingEventDetail(successDetail),
			};
		}

		/** 初回のみ使用するコネクト */
		public override NetworkThreadObject[] startConnect() {
			return Connect();
		}

		/** 再度ダウンロードする時に使用するコネクト */
		public override NetworkThreadObject[] returnConnect() {
			return Connect();
		}

		public override void main(IResInput input) {
			// The back key takes the same path as the back button: exit animation, then the main
			// window.
			if(input.isBackKey()) {
				_eventScene.GoToBack();
				return;
			}
		}

		public override void popFunc() {
			DestroyObject();
		}

		public override void exit() {
			DestroyObject();
		}

		void DestroyObject() {
			// This null check lets popFunc and exit both call here without destroying the object
			// twice.
			if(_buildingSceneObject == null)
				return;
			GameObject.Destroy(_buildingSceneObject);
			_buildingSceneObject = null;
		}

		public override void nextScene() {
			if(_buildingSceneObject == null)
				return;
			_buildingSceneObject.SetActive(false);
		}

		public override void restart() {
			if(_buildingSceneObject == null)
				return;
			// The list is rebuilt from the shared data before the object is shown again and
			// "Start" replays.
			_eventScene.ListUpdate(_eventData);
			_buildingSceneObject.SetActive(true);
			_eventScene.AnimationPlay();
		}
	} //BuildingManagerScene
} //namespace ALVEDEX.Scene.Building
