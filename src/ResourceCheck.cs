/*
 * Runs a per-frame state machine that asks the server for resource versions and builds a list of
 * sound and graphic archive downloads from the reply. It feeds that list to a DownLoadScene and
 * then reports completion. main must be called every frame: it ticks the loader and advances the
 * mode. The network success and error callbacks, and the loader's completion callback, change the
 * mode outside the switch. isEnd becomes true on MODE_END, which is reached after downloading, or
 * directly when the server lists no versions.
 */
using UnityEngine;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;
using System.Collections.Generic;

public class ResourceCheck {
	/// <summary>
	/// The two wait states are left only through callbacks. The network reply sets MODE_LOAD,
	/// MODE_LOAD_END, MODE_END or MODE_CONNECT, and the loader calls callback.
	/// </summary>
	private enum MODE_STATE {
		MODE_INIT,
		MODE_CONNECT,
		MODE_CONNECT_WAIT,
		MODE_LOAD,
		MODE_LOAD_WAIT,
		MODE_LOAD_END,
		MODE_END,
	};
	private bool m_end;
	private MODE_STATE m_mode;
	/// <summary>
	/// Filled by the success callback and turned into the loader's input when MODE_LOAD is handled.
	/// </summary>
	private List<IResCpkManager.IResCpkLoader.CpkLoaderObject> m_loaderInfo = new List<IResCpkManager.IResCpkLoader.CpkLoaderObject>();
	private DownLoadScene m_loader;

	// コンストラクタ
	public ResourceCheck() {
		m_end = false;
		m_mode = MODE_STATE.MODE_INIT;
	}

	/// <summary>
	/// Passed to DownLoadScene as its completion call. MODE_LOAD_END then becomes MODE_END on the
	/// next main call.
	/// </summary>
	public void callback() {
		m_mode = MODE_STATE.MODE_LOAD_END;
	}

	// 更新
	public void main(IResInput input, MenuScene manager) {
		// ローダー更新
		if (m_loader != null) {
			// Once created, the loader is ticked on every main call, including after MODE_END.
			m_loader.main(input);
		}

		switch (m_mode) {
			case MODE_STATE.MODE_INIT:
				// 接続開始
				m_mode = MODE_STATE.MODE_CONNECT;
				break;
			case MODE_STATE.MODE_CONNECT:
				// 情報取得開始
				manager.connectStart(new NetworkThreadObject[1]{createCheckResourceThread(false, manager)});
				m_mode = MODE_STATE.MODE_CONNECT_WAIT;
				break;
			case MODE_STATE.MODE_CONNECT_WAIT:
				break;
			case MODE_STATE.MODE_LOAD:
				m_loader = new DownLoadScene(callback);
				m_loader.init(new IResCpkManager.IResCpkLoader(m_loaderInfo.ToArray()));
				m_mode = MODE_STATE.MODE_LOAD_WAIT;
				break;
			case MODE_STATE.MODE_LOAD_WAIT:
				break;
			case MODE_STATE.MODE_LOAD_END:
				m_mode = MODE_STATE.MODE_END;
				break;
			case MODE_STATE.MODE_END:
				break;
		}
	}

	public void draw() {
		if (m_loader != null) {
			m_loader.draw();
		}
	}

	public bool isEnd()
	{
		return (m_mode == MODE_STATE.MODE_END) ? true : false;
	}

	/// <summary>
	/// True only in MODE_LOAD and MODE_LOAD_END, and main leaves each of these on its next call.
	/// </summary>
	public bool isActive() {
		if (m_mode == MODE_STATE.MODE_LOAD || m_mode == MODE_STATE.MODE_LOAD_END) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// リソース情報取得スレッド
	/// </summary>
	/// <param name="dummy">通信状態にかかわらず動く</param>
	/// <param name="manager">マネージャ</param>
	/// <returns>リソース情報取得スレッド</returns>
	private NetworkThreadObject createCheckResourceThread(bool dummy, MenuScene manager) {
		return new NetworkThreadObject (() => {
				return new resource_version_check_Q {
					current_version = "000000"
				};
			},
			manager.createSuccessCall((GssProtocolBase r) => {
				if (r == null) {
					return;
				}
				resource_version_check_R response = (resource_version_check_R)r;

				// 最大バージョンを求める
				int maxVersion = 0;
				// Entries that int.Parse rejects are skipped, so a list of "3", "x", "5" gives 5.
				for (int i = 0; i < response.num; ++i) {
					int version = 0;
					try {
						version = int.Parse(response.version_list [i]);
					} catch (System.Exception) {
						continue;
					}

					if (version > maxVersion) {
						maxVersion = version;
					}
				}

				// サーバーの情報がなければ何もしない
				if (response.num == 0) {
					// An empty version list skips all downloading and deleting and ends the check
					// directly.
					m_mode = MODE_STATE.MODE_END;
				} else {
					// 取得したアドレスを保存
					NetworkConnectList.resource_base_path = response.url_list;
				
					//サウンド処理
					// サウンド情報を取得
					IResCpkManager.RSDFReader reader = new IResCpkManager.RSDFReader();
					reader.readRSDFToServer(NetworkConnectList.createSoundVersionFileUrl());
					// The names returned here are exactly the sound archives queued for download
					// below.
					List<string> dllist = reader.getLoadList(LocalSaveData.m_soundCpkManager);
				
					// ダウンロードするものを設定
					for (int i = 0; i < dllist.Count; ++i) {
						// Each entry carries a callback that registers the archive's name, size
						// and version with the sound archive manager.
						m_loaderInfo.Add(
							new IResCpkManager.IResCpkLoader.CpkLoaderObject(NetworkConnectList.createDownLoadSoundCpkUrlPath(dllist [i]),
							                                                 NetworkConnectList.createDownLoadSoundCpkUrlPathDir(dllist [i]),
							                                                 LocalSaveData.m_soundCpkManager.getCpkFullPath(dllist [i]),
							                                                 dllist [i],
							                                                 LocalSaveData.m_soundCpkManager.createCpkName(dllist [i]),
							                                                 ((string name, int size, string v) => {
										// バージョン情報を登録
										LocalSaveData.m_soundCpkManager.addCpk_Version(name, size, v);
									})));
					}

					// 使わないリソースを削除する
					LocalSaveData.m_soundCpkManager.deleteCpk(reader.getDeleteList());

					// 画像処理
					// リソースバージョンいろいろを取得
					reader = new IResCpkManager.RSDFReader();
					// Graphic versions are read from the reply's version_list, whereas sound
					// versions come from a separate server file.
					reader.readRSDFToServer(LocalSaveData.m_graphicCpkManager, response.version_list);
					dllist = reader.getLoadList(LocalSaveData.m_graphicCpkManager);

					// 更新リソースがあったらダウンロードリストに追加
					for (int i = 0; i < dllist.Count; ++i) {
						m_loaderInfo.Add(
							new IResCpkManager.IResCpkLoader.CpkLoaderObject(NetworkConnectList.createDownLoadCpkUrlPath(dllist [i]),
							                                                 NetworkConnectList.createDownLoadCpkUrlPathDir(dllist [i]),
							                                                 LocalSaveData.m_graphicCpkManager.getCpkFullPath(dllist [i]),
							                                                 dllist [i],
							                                                 LocalSaveData.m_graphicCpkManager.createCpkName(dllist [i]),
							                                                 ((string name, int size, string v) => {
										// バージョン情報を登録
										LocalSaveData.m_graphicCpkManager.addCpk_Version(name, size, v);
									})));
					}

					// 使わないリソースを削除する
					LocalSaveData.m_graphicCpkManager.deleteCpk(reader.getDeleteList());

					// 更新リソースがない場合は終了
					if (m_loaderInfo.Count > 0) {
						// ダウンロードに切り替え
						m_mode = MODE_STATE.MODE_LOAD;
					} else {
						// Even with nothing to download the mode passes through MODE_LOAD_END, so
						// MODE_END follows on the next main call.
						m_mode = MODE_STATE.MODE_LOAD_END;
					}
				}
			}),
			manager.createErrorCall(() => {
				// After an error the mode returns to MODE_CONNECT, so the next main call sends the
				// request again.
				m_mode = MODE_STATE.MODE_CONNECT;
			}), dummy);
	}
}
