/*
 * Turns comma-separated command strings from a web view into a Result that tells the menu what to
 * do next: close the view, switch to a sub-scene, open a URL, play result animations or launch
 * another app. The constructor fills three lookup tables keyed by the token after the command
 * word. analysisAndRun walks the tokens, picks the first known command and hands the remaining
 * tokens to the matching entry. Scene entries are createPack objects that may parse key/value
 * tokens into an object array before building the scene, and may supply network threads to run
 * with it. The token list is shared and consumed front to back, so each parser removes the tokens
 * it reads and later readers see only what is left.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// Holds per-instance command tables built once in the constructor; analysisAndRun only reads them,
/// apart from the token list each call owns.
/// </summary>
class MessageChecker
{
	/// <summary>
	/// Tells the caller which Result fields are filled: TransScene uses m_nextScene and
	/// m_returnURL, Animetion uses m_animetion, OpenApp uses appScheme and errorOpenUrl.
	/// </summary>
	public enum Action
	{
		NoAction,
		TransScene,
		CloseWebView,
		Connect,
		Animetion,
		OpenApp,
	};

	public static List<PrilaLio.GameConnectProt.stage_info_base_param> m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>();
	
	/// <summary>
	/// Returns null for a null message, when no header token matches a command, or after a URL has
	/// been handed to the platform; otherwise it returns on the first command it can build.
	/// </summary>
	public Result analysisAndRun(MenuScene manager, string message)
	{
		if (message == null) return null;

		// Every token is a plain comma split, so a value that itself contains a comma arrives as
		// two tokens; "transScene,shopTop" becomes ["transScene", "shopTop"].
		List<string> paramList = new List<string>(message.Split(','));

		// Tokens that are not command words are dropped one at a time, so leading noise before a
		// command is skipped rather than rejected.
		while (paramList.Count > 0)
		{
			string hed = paramList[0];
			paramList.RemoveAt(0);

			// Any token after the close word, whatever its value, adds a save-data load thread to
			// the result.
			if (hed == webviewCommandList[0]) // webview終了
			{
				Result result = new Result();
				result.m_nextScene = null;
				result.m_action = Action.CloseWebView;

				if (paramList.Count > 0)
				{
					result.m_connectObjects.Add(NetworkThread.createLoadSaveDataThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE));
				}
				return result;
			}
			else if (hed == webviewCommandList[1]) // transScene
			{
				// With no key left the loop ends; an unknown key (next check) is left in place and
				// is then tried as a header on the next pass.
				if (paramList.Count == 0) continue;
				bool isMenuTop = false; 
				// Only the "baseTop" key sets clearAdd; "menuTop" builds the same window without
				// it.
				if(paramList[0] == "baseTop") isMenuTop = true;

				createPack pack;
				m_commandMap.TryGetValue(paramList[0], out pack);

				if (pack == null) continue;
				paramList.RemoveAt(0);

				Result result = new Result();
				result.m_returnURL = null;
				// The return URL is read before pack.create runs, because the scene parsers
				// consume the list by reference; the "return_url" pair itself is not removed and
				// is still seen by those parsers.
				for(int i=0; i<paramList.Count; ++i)
				{
					if(paramList[i] == "return_url" && i < paramList.Count - 1)
					{
						result.m_returnURL = paramList[i+1];
						List<string> urlParamList = new List<string>(result.m_returnURL.Split('?'));

						// Each "p=" segment is removed and j2 steps back so the element that
						// shifted into its slot is checked too.
						for(int j2=0; j2<urlParamList.Count; ++j2)
						{
							if(urlParamList[j2].StartsWith("p=") == true)
							{
								urlParamList.RemoveAt(j2);
								j2--;
							}
						}

						// Rejoins the kept segments with '?': "a.html?p=3?x=1" splits to
						// ["a.html", "p=3", "x=1"], loses "p=3" and becomes "a.html?x=1".
						if(urlParamList.Count > 0) 
						{
							result.m_returnURL = urlParamList[0];
						}
						for(int j2=1; j2<urlParamList.Count; ++j2)
						{
							result.m_returnURL = result.m_returnURL + "?" + urlParamList[j2];
						}

						break;
					}
				}
				result.clearAdd = isMenuTop;
				// The list is passed by ref so the entry's parser can consume its key/value tokens
				// before the scene is built.
				result.m_nextScene = pack.create(manager, ref paramList);
				result.m_action = Action.TransScene;

				//通信相互存在
				result.m_connectObjects = pack.connect(manager);
				return result;
			}
			else if (hed == webviewCommandList[2]) // 外部ブラウザを開く
			{
				if (paramList.Count == 0) continue;

				createOpenBrowser open;
				m_openCommand.TryGetValue(paramList[0], out open);

				if (open == null) continue;

				paramList.RemoveAt(0); 

				// The handler reads and removes its own tokens; a null URL falls through and the
				// loop resumes on whatever tokens remain.
				string url = open(paramList);
				if (url != null)
				{
					UnityEngine.Application.OpenURL(url);
					return null;
				}
			}
			else if (hed == webviewCommandList[3]) // アニメーション
			{
				if (paramList.Count == 0) continue;

				createAnimetion createFunc;
				m_animetionCommand.TryGetValue(paramList[0], out createFunc);

				if (createFunc == null) continue;

				paramList.RemoveAt(0);

				Result result = new Result();
				// gasya returns null for an unknown type, which still yields an Animetion result
				// with a null m_animetion.
				result.m_animetion = createFunc(paramList);
				result.m_action = Action.Animetion;

				return result;
			}
			else if (hed == webviewCommandList[4]) // アプリ起動
			{
				if (paramList.Count == 0) continue;

				Result result = new Result();
				// The count is already known to be non-zero here, so the first token after the
				// header (a label) is always dropped.
				if(paramList.Count > 0)
				{
					paramList.RemoveAt(0); 
				}

				result.m_action = Action.OpenApp;
				// The layout is label, scheme, label, fallback URL; "application,k,S,k,U" gives
				// appScheme S and errorOpenUrl U, and without at least two tokens after the header
				// this indexing throws.
				result.appScheme = paramList[0];
				paramList.RemoveAt(0); 
				
				if(paramList.Count > 0)
				{
					paramList.RemoveAt(0); 
				}

				if(paramList.Count > 0)
				{
					// The fallback URL is optional and stays null when the message ends after the
					// scheme.
					result.errorOpenUrl = paramList[0];
				}

				return result;
			}
		}
		return null;
	}

	/// <summary>
	/// Plain data returned to the menu; which fields matter depends on m_action.
	/// </summary>
	public class Result
	{
		public MenuScene.MenuSubScene m_nextScene;
		public Action m_action;
		public string m_returnURL;
		public List<WebviewAnimInterface> m_animetion;
		/// <summary>
		/// True only for the "baseTop" transition.
		/// </summary>
		public bool clearAdd;

		public string appScheme;
		public string errorOpenUrl;

		/// <summary>
		/// Starts empty; the close command appends to it and transScene overwrites it.
		/// </summary>
		public List<NetworkThreadObject> m_connectObjects = new List<NetworkThreadObject>();
	};

	//-------------------------------------------------------

	private class createPack
	{
		/// <summary>
		/// Bundles a scene factory with an optional argument parser and an optional network-thread
		/// factory for one transScene key.
		/// </summary>
		public createPack(createSceneCall create_call, createSceneParams create_param, createConnectObject connect)
		{
			call = create_call;
			param = create_param;
			m_connect = connect;
		}

		/// <summary>
		/// Without a parser the factory receives null data, so factories for such keys must not
		/// index param.
		/// </summary>
		public MenuScene.MenuSubScene create(MenuScene manager, ref List<string> list)
		{
			object[] data = (param == null) ? null : param(ref list);

			return call(manager, data);
		}

		/// <summary>
		/// Copies the factory's array into a new list, or returns null when the key has no network
		/// work.
		/// </summary>
		public List<NetworkThreadObject> connect(MenuScene manager)
		{
			if (m_connect != null)
			{
				return new List<NetworkThreadObject>(m_connect(manager));
			}

			return null;
		}

		createSceneCall call;
		createSceneParams param;
		createConnectObject m_connect;
	};

	//-------------------------------------------------------

	delegate MenuScene.MenuSubScene createSceneCall(MenuScene manager, params object[] param);
	/// <summary>
	/// Parsers take the list by ref and remove what they read, matching how analysisAndRun hands
	/// the rest of the message on.
	/// </summary>
	delegate object[] createSceneParams(ref List<string> list);
	/// <summary>
	/// A null return means nothing to open; analysisAndRun then keeps scanning.
	/// </summary>
	delegate string createOpenBrowser(List<string> list);
	delegate List<WebviewAnimInterface> createAnimetion(List<string> list);
	delegate NetworkThreadObject[] createConnectObject(MenuScene manager);

	//-------------------------监听-webview-开始------------------------
	string[] webviewCommandList;
	/// <summary>
	/// Keys are the token after "transScene"; built once in the constructor.
	/// </summary>
	Dictionary<string, createPack> m_commandMap;
	/// <summary>
	/// Keys are the token after "openBrowser".
	/// </summary>
	Dictionary<string, createOpenBrowser> m_openCommand;
	/// <summary>
	/// Keys are the token after "animation".
	/// </summary>
	Dictionary<string, createAnimetion> m_animetionCommand;
	List<int> m_useItemIDList;
	List<int> m_loadSaveDataList;
	bool close;

	/// <summary>
	/// Fills the tables with Dictionary.Add, which throws on a repeated key, so every key in each
	/// table must be unique. Several keys build the same scene and differ only in the network work
	/// that runs with it.
	/// </summary>
	public MessageChecker()
	{
		// コマンド
		webviewCommandList = new string[] { "closeWebView" ,"transScene", "openBrowser", "animation", "application" };

		//遷移
		Dictionary<string, createPack> dic = new Dictionary<string, createPack>();
		{
			//imporetant
			dic.Add ("important", new createPack ((MenuScene manager, object[] param) =>
			{
				return new ImportantScene(manager);
			},
			null, null));
		}
		{
			//title
			dic.Add("title", new createPack((MenuScene manager, object[] param) =>
			{
				return new LogoScene(manager);
			},
			null, null));
		}
		{
			//information
			dic.Add("information", new createPack((MenuScene manager, object[] param) =>
			{
				return new InformationScene(manager, true);
			},
			null, null));
		}
		{
			//downLoadResource
			dic.Add("downLoadResource", new createPack((MenuScene manager, object[] param) =>
			{
				return new DownLoadScene(manager);
			},
			null, null));
		}
		{
			//baseTop
			dic.Add("baseTop", new createPack((MenuScene manager, object[] param) =>
			{
				// Same window as "menuTop", but this key also reloads save data and sets clearAdd
				// in analysisAndRun.
				return new MainWindow(manager, false, true);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadSaveDataThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//organizationTop
			dic.Add("organizationTop", new createPack((MenuScene manager, object[] param) =>
			{
				return new ForceBrigade(manager, false, 0, true, 0, true);
			},
			null, null));
		}
		{
			//forceOrganization
			dic.Add("forceOrganization", new createPack((MenuScene manager, object[] param) =>
			{
				// Identical to "organizationTop" except that save data is reloaded alongside it.
				return new ForceBrigade(manager, false, 0, true, 0, true);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadSaveDataThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//msList
			dic.Add("msList", new createPack((MenuScene manager, object[] param) =>
			{
				// The five list keys differ only in which of the last five arguments is 1 and in
				// which load thread runs next to the user-info load.
				return new ListSence(manager, 1, 0, 0, 0, 0);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadUserInfoThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE), NetworkThread.createLoadMSThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//shipList
			dic.Add("shipList", new createPack((MenuScene manager, object[] param) =>
			{
				return new ListSence(manager, 0, 0, 1, 0, 0);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadUserInfoThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE), NetworkThread.createLoadShipThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//charaList
			dic.Add("charaList", new createPack((MenuScene manager, object[] param) =>
			{
				return new ListSence(manager, 0, 1, 0, 0, 0);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadUserInfoThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE), NetworkThread.createLoadCharaThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//opList
			dic.Add("opList", new createPack((MenuScene manager, object[] param) =>
			{
				return new ListSence(manager, 0, 0, 0, 1, 0);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadUserInfoThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE), NetworkThread.createLoadOpThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//itemList
			dic.Add("itemList", new createPack((MenuScene manager, object[] param) =>
			{
				return new ListSence(manager, 0, 0, 0, 0, 1);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadSaveDataThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//shopTop
			dic.Add("shopTop", new createPack((MenuScene manager, object[] param) =>
			{
				return new ShopWindow2(manager);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadUserInfoThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//moneyPurchase
			dic.Add("moneyPurchase", new createPack((MenuScene manager, object[] param) =>
			{
				return new PointWindow2(manager);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadUserInfoThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//developmentTop
			dic.Add("developmentTop", new createPack((MenuScene manager, object[] param) =>
			{
				// All six development keys construct the same window and ignore the manager.
				return new DevelopMainWindow(false, true);
			},
			null, null));
		}
		{
			//developmentMain
			dic.Add("developmentMain", new createPack((MenuScene manager, object[] param) =>
			{
				return new DevelopMainWindow(false, true);
			},
			null, null));
		}
		{
			//msDesign
			dic.Add("msDesign", new createPack((MenuScene manager, object[] param) =>
			{
				return new DevelopMainWindow(false, true);
			},
			null, null));
		}
		{
			//msStrengthening
			dic.Add("msStrengthening", new createPack((MenuScene manager, object[] param) =>
			{
				return new DevelopMainWindow(false, true);
			},
			null, null));
		}
		{
			//charaStrengthening
			dic.Add("charaStrengthening", new createPack((MenuScene manager, object[] param) =>
			{
				return new DevelopMainWindow(false, true);
			},
			null, null));
		}
		{
			//shipStrengthening
			dic.Add("shipStrengthening", new createPack((MenuScene manager, object[] param) =>
			{
				return new DevelopMainWindow(false, true);
			},
			null, null));
		}
		{
			//menuTop
			dic.Add("menuTop", new createPack((MenuScene manager, object[] param) =>
			{
				return new MainWindow(manager, false, true);
			},
			null, null));
		}
		{
			//acceptanceBox
			dic.Add("acceptanceBox", new createPack((MenuScene manager, object[] param) =>
			{
				return new PresentsListScene(GGenePopObject.SLIDETYPE.NOthing, GGenePopObject.SLIDETYPE.NOthing, 1.5f);
			},
			null, (MenuScene manager) =>
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadSaveDataThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//trade
			dic.Add("trade", new createPack((MenuScene manager, object[] param) =>
			{
				return new NewTradeListScene(true);
			},
			null, null));
		}
		{
			//firend
			dic.Add("firend", new createPack((MenuScene manager, object[] param) =>
			{
				return new FriendNewList();
			},
			null,
				(MenuScene manager) =>
				{
					// Uses the local helper below, which stores friend counts rather than a friend
					// list.
					return new NetworkThreadObject[] { createLoadFriendInfo(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
				}));
		}
		{
			//baseList
			dic.Add("baseList", new createPack((MenuScene manager, object[] param) =>
			{
				return new HomebaseListScene();
			},
			null, null));
		}
		{
			//operatorList
			dic.Add("operatorList", new createPack((MenuScene manager, object[] param) =>
			{
				return new OperatorList2();
			},
			null, null));
		}
		{
			//userInfo
			dic.Add("userInfo", new createPack((MenuScene manager, object[] param) =>
			{
				return new UserinfScene();
			},
			null, null));
		}
		{
			//performanceList
			dic.Add("performanceList", new createPack((MenuScene manager, object[] param) =>
			{
				return new PerformanceWindow2();
			},
			null, null));
		}
		{
			//colosseumTop
			dic.Add("colosseumTop", new createPack((MenuScene manager, object[] param) =>
			{
				return new ColiseumScene(manager, true, true);
			},
			null, null));
		}
		{
			//colosseumSearch
			dic.Add("colosseumSearch", new createPack((MenuScene manager, object[] param) =>
			{
				return new ColiseumScene(manager, true, true);
			},
			null, null));
		}
		{
			//colosseumChallengeList
			dic.Add("colosseumChallengeList", new createPack((MenuScene manager, object[] param) =>
			{
				return new ChallengeListScene(manager);
			},
			null, delegate (MenuScene manager)
			{
				return new NetworkThreadObject[] { NetworkThread.createLoadSaveDataThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
			}));
		}
		{
			//questMenu
			dic.Add("questMenu", new createPack((MenuScene manager, object[] param) =>
			{
				return new QuestSelectScene(manager);
			},
			null, null));
		}
		{
			//serialcode
			dic.Add("serialcode", new createPack((MenuScene manager, object[] param) =>
			{
				return new SerialCodeWindow(manager);
			},
			null, null));
		}
		{
			//boss
			dic.Add("boss", new createPack((MenuScene manager, object[] param) =>
			{
				// Reads the parser's array through the BossParam index constants, so the array
				// order stage, boss, sortie must stay in step with them.
				return new RaidBossDetailsScene(manager, (string)param[BossParam_stageID],  (string)param[BossParam_BossID], false, (bool)param[BossParam_Sortie]);
			},
			delegate (ref List<string> list)
			{
				// Defaults apply when a key is missing: boss id "0", empty stage id, sortie on.
				string attack_boss_id = "0";
				string stage_id = "";
				bool sortie_flag = true;

				while (list.Count != 0)
				{
					string str = list[0]; list.RemoveAt(0);

					// Each known key consumes its value; an unknown key consumes only itself, so
					// its value is then read as the next key.
					if (str == "attack_boss_id") { attack_boss_id = list[0]; list.RemoveAt(0); }
					else if (str == "stage_id") { stage_id = list[0]; list.RemoveAt(0); }
					else if (str == "sortie_flag") { sortie_flag = (list[0] == "1") ? false : true; list.RemoveAt(0); }
					else
					{

					}
				}

				return new object[] { stage_id, attack_boss_id, sortie_flag };
			},
			null));
		}
		{
			//raidbossUserInfo
			dic.Add("raidbossUserInfo", new createPack((MenuScene manager, object[] param) =>
			{
				// Unboxing needs the exact stored type, so each cast must match what the parser
				// boxed: int, string, int, int, byte.
				return new RaidBoss_UserDataDetaile(manager, (int)param[0], (string)param[1], (int)param[2], (int)param[3], (byte)param[4]);
			},
			delegate (ref List<string> list)
			{
				int user_id = 0;
				string nick_name = string.Empty;
				int rank_no = 0;
				int kill = 0;
				byte isFriend = 0;

				while (list.Count != 0)
				{
					string str = list[0]; list.RemoveAt(0);

					// int.Parse and byte.Parse throw on non-numeric or out-of-range text, and
					// nothing here catches it, so a bad value aborts the whole call.
					if (str == "user_id") { user_id = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "nick_name") { nick_name = list[0]; list.RemoveAt(0); }
					else if (str == "rank_no") { rank_no = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "kill") { kill = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "is_friend") { isFriend = byte.Parse(list[0]); list.RemoveAt(0); }
					else
					{

					}
				}
				return new object[] { user_id, nick_name, rank_no, kill, isFriend };
			},
			null));

		}
		{
			//colosseumUserInfo
			dic.Add("colosseumUserInfo", new createPack((MenuScene manager, object[] param) =>
			{
				// Index 3 is a boxed long here; casting it as int would throw, so parser and
				// factory types must change together.
				return new ForceViewerSence(manager, (int)param[0], (string)param[1], (int)param[2], (long)param[3], (byte)param[4], false);
			},
			delegate (ref List<string> list)
			{
				int user_id = 0;
				string nick_name = string.Empty;
				int rank_no = 0;
				long point = 0;
				byte isFriend = 0;

				while (list.Count != 0)
				{
					string str = list[0]; list.RemoveAt(0);

					if (str == "user_id") { user_id = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "nick_name") { nick_name = list[0]; list.RemoveAt(0); }
					else if (str == "rank_no") { rank_no = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "point") { point = long.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "is_friend") { isFriend = byte.Parse(list[0]); list.RemoveAt(0); }
					else
					{

					}
				}
				return new object[] { user_id, nick_name, rank_no, point, isFriend };
			},
			null));

		}
		{
			//spQuestUserInfo
			dic.Add("spQuestUserInfo", new createPack((MenuScene manager, object[] param) =>
			{
				// Same layout as the colosseum entry, but index 3 is a float time and the shorter
				// constructor overload is used.
				return new ForceViewerSence(manager, (int)param[0], (string)param[1], (int)param[2], (float)param[3], (byte)param[4]);
			},
			delegate (ref List<string> list)
			{
				int user_id = 0;
				string nick_name = string.Empty;
				int rank_no = 0;
				float time = 0f;
				byte isFriend = 0;
				// The time value is parsed with the invariant culture, so "1.5" reads the same on
				// every device locale.
				while (list.Count != 0)
				{
					string str = list[0]; list.RemoveAt(0);

					if (str == "user_id") { user_id = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "nick_name") { nick_name = list[0]; list.RemoveAt(0); }
					else if (str == "rank_no") { rank_no = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "time") { time = float.Parse(list[0], System.Globalization.CultureInfo.InvariantCulture); list.RemoveAt(0); }
					else if (str == "is_friend") { isFriend = byte.Parse(list[0]); list.RemoveAt(0); }
					else
					{

					}
				}
				return new object[] { user_id, nick_name, rank_no, time, isFriend };
			},
			null));

		}
		{
			//raidbossPointUserInfo
			dic.Add("raidbossPointUserInfo", new createPack((MenuScene manager, object[] param) =>
			{
				// Same parser layout as the colosseum entry; only the final constructor argument
				// differs.
				return new ForceViewerSence(manager, (int)param[0], (string)param[1], (int)param[2], (long)param[3], (byte)param[4], true);
			},
			delegate (ref List<string> list)
			{
				int user_id = 0;
				string nick_name = string.Empty;
				int rank_no = 0;
				long point = 0;
				byte isFriend = 0;

				while (list.Count != 0)
				{
					string str = list[0]; list.RemoveAt(0);

					if (str == "user_id") { user_id = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "nick_name") { nick_name = list[0]; list.RemoveAt(0); }
					else if (str == "rank_no") { rank_no = int.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "point") { point = long.Parse(list[0]); list.RemoveAt(0); }
					else if (str == "is_friend") { isFriend = byte.Parse(list[0]); list.RemoveAt(0); }
					else
					{

					}
				}
				return new object[] { user_id, nick_name, rank_no, point, isFriend };
			},
			null));
		}
		{
			//webview
			dic.Add("webview", new createPack((MenuScene manager, object[] param) =>
			{
				return new WebMenu(false, manager, (string)param[0], true, null);
			},
			delegate (ref List<string> list)
			{
				string url = string.Empty;
				while (list.Count > 0)
				{
					// Stops at the first "url" key and takes the next token; tokens after it stay
					// in the list, and the URL is empty if the key never appears.
					if (list[0] == "url") 
					{
						list.RemoveAt(0); 
						url = list[0]; 
						list.RemoveAt(0); 
						break; 
					}
					list.RemoveAt(0);
				}

				return new object[] { url };
			},
			null));
		}
		{
			//missionGashaResult
			dic.Add("missionGashaResult", new createPack((MenuScene manager, object[] param) =>
			{


				// Reads the array through the GashaResultParam constants, whose order must match
				// the parser's return array.
				return new GashaResultListScene(manager, (int)param[GashaResultParam_ResultType], (List<string>)param[GashaResultParam_NameList], (List<int>)param[GashaResultParam_NumList], (int)param[GashaResultParam_PremiumPointMin], (int)param[GashaResultParam_PremiumPointMax]);
			},
			delegate (ref List<string> list)
			{
				List<string> nameList = new List<string>();
				List<int> numList = new List<int>();

				int premiumPointMin = 0;
				int premiumPointMax = 0;
				bool premium = false;

				//typeParam
				list.RemoveAt(0);
				// Expected layout is label, type, two skipped tokens, names up to "rankNo",
				// numbers up to "getPremiumPoint", then min, a label and max.
				int aria = int.Parse(list[0]);
				list.RemoveAt(0); list.RemoveAt(0);

				// The marker "rankNo" ends the names and is consumed; if it never appears, every
				// remaining token becomes a name.
				while(list.Count > 0)
				{
					string a = list[0];
					list.RemoveAt(0);
					if(a == "rankNo") break;
					nameList.Add(a);
				}

				// Every token before the premium marker must parse as an int.
				while(list.Count > 0)
				{
					string a = list[0];
					list.RemoveAt(0);
					if(a == "getPremiumPoint")
					{
						premium = true;
						break;
					}
					numList.Add(int.Parse(a));
				}

				// Example tail "getPremiumPoint,10,k,20" gives min 10 and max 20; without the
				// marker both stay 0.
				if(premium == true)
				{
					//min
					int a = int.Parse(list[0]);
					list.RemoveAt(0); 
					premiumPointMin = a;

					//max
					list.RemoveAt(0);
					a = int.Parse(list[0]);
					list.RemoveAt(0);
					premiumPointMax = a;
				}
				return new object[] { aria, nameList, numList, premiumPointMin, premiumPointMax};
			},
			null));
		}
		{
			//randamQuest
			dic.Add("randamQuest", new createPack((MenuScene manager, object[] param) =>
			{
				// The factory reads indices 0, 3, 4 and 5 through the ParamType constants; the
				// stage id and friend flag are carried in the array but not passed on.
				return new QuestDetailsScene(MenuScene.m_instance,(PrilaLio.GameConnectProt.stage_info_base_param)param[ParamTypeStageParam],false,-1,false, false,(short)param[ParamTypeEventID],(int)param[ParamTypeFriendID],(PrilaLio.GameConnectProt.random_event_quest_data)param[ParamTypeRandamEventData]);
			},
			delegate (ref List<string> list)
			{
				short eventID = 0;
				string stageID = string.Empty;
				short isFriend = 0;
				int friend_id = 0;
				PrilaLio.GameConnectProt.stage_info_base_param stageParam = null;
				PrilaLio.GameConnectProt.random_event_quest_data randamData = null;

				while (list.Count != 0)
				{
					string str = list [0];
					list.RemoveAt (0);
					if (str == "event_id") {
						eventID = short.Parse (list [0]);
						list.RemoveAt (0);
					} else if (str == "stage_id") {
						stageID = list [0];
						list.RemoveAt (0);
						// Stage data is looked up as soon as the id is read, through the static
						// menu instance rather than the manager argument.
						stageParam = MenuScene.m_instance.GetStageData (stageID);
					} else if (str == "is_friend_excavation") {
						isFriend = short.Parse (list [0]);
						list.RemoveAt (0);
					} else if (str == "friend_id") {
						friend_id = int.Parse (list [0]);
						list.RemoveAt (0);
					} else if (str == "gaining_excavation_num") {
						// The event data object exists only when this key is present; otherwise a
						// null is passed to the scene.
						randamData = new PrilaLio.GameConnectProt.random_event_quest_data ();
						randamData.gaining_excavation_num = int.Parse (list [0]);
						list.RemoveAt (0);
					} else {
					}
				}

				// Order must match the ParamType constants: event, stage id, friend flag, friend
				// id, stage data, event data.
				return new object[] { eventID, stageID, isFriend, friend_id, stageParam, randamData};
			},
			null));
		}
		// Scene table is complete; the browser and animation tables follow.
		m_commandMap = dic;

		//----------openBrowser

		Dictionary<string, createOpenBrowser> wlist = new Dictionary<string, createOpenBrowser>();
		{
			// Reads "id" and "msg" pairs until the list is empty, posts the text through the
			// social plugin when the id is non-zero, and always returns null so analysisAndRun
			// opens no URL.
			wlist.Add("twitter", (list) =>
			{
				int shareSNSID = 0;
				string text = string.Empty;

				// Keys without a matching branch consume only themselves, as in the scene parsers.
				while (list.Count != 0)
				{
					string str = list[0]; list.RemoveAt(0);

					if (str == "id") { shareSNSID = int.Parse(list[0]); list.RemoveAt(0); }
					if (str == "msg") { text = list[0]; list.RemoveAt(0); }
				}

				// An id of 0, whether sent or missing, skips posting.
				if (shareSNSID == 0) return null;

				string url = "https://twitter.com/intent/tweet?&text={0}";
				string aaa = string.Format(url, text);
				
				UnitySocialPlugin.postTwitter(text);
				return null;
			});
		}
		{
			// Same flow as the entry above, posting through the plugin's second share call.
			wlist.Add("line", (list) =>
			{
				int shareSNSID = 0;
				string text = string.Empty;

				while (list.Count !=0)
				{
					string str = list[0]; list.RemoveAt(0);
					if (str == "id") { shareSNSID = int.Parse(list[0]); list.RemoveAt(0); }
					if (str == "msg") { text = list[0]; list.RemoveAt(0); }
				}

				if (shareSNSID == 0) return null;

				string url = "https://twitter.com/intent/tweet?&text={0}";
				string aaa = string.Format(url, text);
				UnitySocialPlugin.postLine(text);
				return null;
			});
		}
		{
			// Same flow again, posting through the plugin's third share call.
			wlist.Add("facebook", (list) =>
			{
				int shareSNSID = 0;
				string text = string.Empty;

				while (list.Count != 0)
				{
					string str = list[0]; list.RemoveAt(0);

					if (str == "id") { shareSNSID = int.Parse(list[0]); list.RemoveAt(0); }
					if (str == "msg") { text = list[0]; list.RemoveAt(0); }
				}

				if (shareSNSID == 0) return null;

				string url = "https://twitter.com/intent/tweet?&text={0}";
				string aaa = string.Format(url, text);
				UnitySocialPlugin.postFaceBook(text);
				return null;
			});
		}

		// Returns the token after the first "url" key, or an empty string when the key is absent;
		// tokens after the URL are left in the list.
		wlist.Add("basic", (list) =>
		{
			while(list.Count != 0)
			{
				string str = list[0]; list.RemoveAt(0);
				if(str == "url")
				{
					return list[0];
				}
			}
			return string.Empty;
		});

		m_openCommand = wlist;

		Dictionary<string, createAnimetion> animeList = new Dictionary<string, createAnimetion>();
		// Binds the instance method gasya as the only animation builder.
		animeList.Add("gashaDirection", gasya);

		m_animetionCommand = animeList;

		// Both lists start empty in each new instance.
		m_useItemIDList = new List<int>();
		m_loadSaveDataList = new List<int>();
	}

	//-------------------------------------------------------

	static NetworkThreadObject createLoadFriendInfo(MenuScene manager, bool dummy = true)
	{
		// Builds a thread object from a request builder, a success callback, an error callback and
		// the dummy-connection flag passed straight through.
		return new NetworkThreadObject(
			delegate ()
			{
				//オーバー処理
				var param = new PrilaLio.GameConnectProt.get_friend_info_Q();
				// Requests info for a single id, the local user's own, so the response's first
				// entry carries the user's own friend limits.
				param.user_id = LocalSaveData.getUserID();
				param.friend_id_array = new int[] { LocalSaveData.getUserID() };
				param.num = 1;
				return param;
			},
			manager.createSuccessCall(
				delegate (PrilaLio.GameConnect.GssProtocolBase r)
				{
					try
					{
						// A null or empty response leaves the stored counts unchanged, and any
						// exception in the cast or copy is swallowed.
						if (r == null) return;
						var response = (PrilaLio.GameConnectProt.get_friend_info_R)r;

						//フレンド情報を保存
						if (response.friend_array.Length == 0) return;
						// Only the friend maximum and current count are kept from the response.
						GlobalDatas.m_userdata.m_friend_max = response.friend_array[0].friend_max;
						GlobalDatas.m_userdata.m_friend_num = response.friend_array[0].friend_num;
					}
					catch (System.Exception)
					{
					}
				}),
				manager.createErrorCall(delegate () { }),
				dummy);
	}

	//---------------------------------------

	const int GashaResultParam_ResultType	  = 0;
	/// <summary>
	/// Index layout of the missionGashaResult argument array.
	/// </summary>
	const int GashaResultParam_NameList			= 1;
	const int GashaResultParam_NumList			= 2;
	const int GashaResultParam_PremiumPointMin	= 3;
	const int GashaResultParam_PremiumPointMax	= 4;

	/// <summary>
	/// Index layout of the boss argument array.
	/// </summary>
	const int BossParam_stageID			= 0;
	const int BossParam_BossID	= 1;
	const int BossParam_Sortie			= 2;

	/// <summary>
	/// Index layout of the randamQuest argument array.
	/// </summary>
	const int ParamTypeEventID = 0;
	const int ParamTypeStageID = 1;
	const int ParamTypeIsFriend = 2;
	const int ParamTypeFriendID = 3;	
	const int ParamTypeStageParam = 4;
	const int ParamTypeRandamEventData = 5;
	
	/// <summary>
	/// Reads a type number after one leading token and builds the animation list for that type;
	/// each case hides the web view before parsing, and the last case needs no extra tokens after
	/// its value lists.
	/// </summary>
	private List<WebviewAnimInterface> gasya(List<string> list)
	{
		list.RemoveAt (0);
		int type = int.Parse (list [0]);
		list.RemoveAt (0);
		List<WebviewAnimInterface> outList = new List<WebviewAnimInterface>();
		List<int> unitID = new List<int>();
		List<int> buildList = new List<int>();
		List<int> limitBreakList = new List<int>();

		int newCardID = 0;

		int seedID = 0;
		int seedLeafID = 0;

		int rarity = 0;

		// Types 1 and 3 parse identically; type 4 differs only in forcing the top rarity; type 2
		// has its own flat layout.
		switch (type) 
		{
		case 1:
			{
				// 通常ガシャ結果演出
				WebViewMnagaer.hideView (true);

				// Drops a label, then maps the value: three specific values give rarity 0, 1 and
				// 2, and any other value, including 0, leaves rarity at 0.
				list.RemoveAt (0);
				int tmpChara = int.Parse (list [0]);
				list.RemoveAt (0);
				if (tmpChara == 0)
				{
				}
				else if( tmpChara == 60000001)
				{
					rarity = 0;
				}
				else if( tmpChara == 60000003)
				{
					rarity = 1;
				}
				else if( tmpChara == 60000005)
				{
					rarity = 2;
				}
				// A positive second value overrides the first and sets rarity 3.
				list.RemoveAt (0);
				tmpChara = int.Parse (list [0]);
				list.RemoveAt (0);
				if(tmpChara > 0)
				{
					rarity = 3;
				}
				// Drops the label that precedes the unit id list.
				list.RemoveAt (0);

				// Ids run until "level", which is consumed; levels then run until "limitBreak".
				while(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "level") break;
					unitID.Add(int.Parse(index));
				}

				//level
				while(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "limitBreak") break;
					buildList.Add(int.Parse(index));
				}

				//limit
				while(list.Count > 0)
				{
					// Peeks before removing, so a marker stays in the list for the check below
					// instead of being parsed as an int.
					string index = list[0];
					if(index == "newtypeGashaCard" || index == "SeedEffect") break;
					list.RemoveAt(0);
					limitBreakList.Add(int.Parse(index));
				}

				// At most one trailing block is read: either a new-card id or a seed block, never
				// both.
				if(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "newtypeGashaCard")
					{
						index = list[0];
						list.RemoveAt(0);
						newCardID = int.Parse(index);
					}
					else if(index == "SeedEffect")
					{
						int seedFactor = int.Parse(list[0]);
						list.RemoveAt(0);
						seedID = int.Parse(list[0]);
						list.RemoveAt(0);
						// The leaf id is present only when the factor exceeds 1:
						// "SeedEffect,2,7,9" gives seed 7 and leaf 9, while "SeedEffect,1,7" gives
						// seed 7 and leaf 0.
						if(seedFactor > 1)
						{
							seedLeafID = int.Parse(list[0]);
							list.RemoveAt(0);
						}
					}
				}
				// The main animation is always first; its two flags tell it whether a new-card or
				// seed animation follows in the list.
				outList.Add(new NewGashaAnimetion(unitID.ToArray(), limitBreakList.ToArray(), buildList.ToArray(), rarity, (newCardID > 0) ? true : false, (seedID > 0) ? true : false));

				if(newCardID > 0)
				{
					outList.Add(new NewTypeAnimetion(newCardID));
				}

				if(seedID > 0)
				{
					outList.Add(new SeedGashaAnimetion(seedID, seedLeafID));
				}

			}
			break;
		// Layout is a skipped token, then ints mixed with optional marker blocks in any order.
		case 2:
			{
				WebViewMnagaer.hideView (true);


				list.RemoveAt (0);
				// All non-marker tokens go to unitID, which needs at least six entries: the first
				// is passed alone and the next five as an array.
				while(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "newtypeGashaCard")
					{
						newCardID = int.Parse(list[0]);
						list.RemoveAt (0);
					}
					else if(index == "SeedEffect")
					{
						int seedFactor = int.Parse(list[0]);
						list.RemoveAt(0);
						seedID = int.Parse(list[0]);
						list.RemoveAt(0);
						if(seedFactor > 1)
						{
							seedLeafID = int.Parse(list[0]);
							list.RemoveAt(0);
						}
					}
					else
					{
						unitID.Add(int.Parse(index));
					}
				}

				//0 番目がガシャID
				outList.Add(new RebuildGashaAnimetion(unitID[0], new int[]{unitID[1], unitID[2], unitID[3], unitID[4], unitID[5]}));

				// 新タイプカードガシャ
				if(newCardID > 0)
				{
					outList.Add(new NewTypeAnimetion(newCardID));
				}

				if(seedID > 0)
				{
					outList.Add(new SeedGashaAnimetion(seedID, seedLeafID));
				}
			}
			break;
		// Same parsing as type 1.
		case 3:
			{
				// プレミアムガシャ結果演出
				WebViewMnagaer.hideView (true);

				list.RemoveAt (0);
				int tmpChara = int.Parse (list [0]);
				list.RemoveAt (0);
				if (tmpChara == 0)
				{
				}
				else if( tmpChara == 60000001)
				{
					rarity = 0;
				}
				else if( tmpChara == 60000003)
				{
					rarity = 1;
				}
				else if( tmpChara == 60000005)
				{
					rarity = 2;
				}
				list.RemoveAt (0);
				tmpChara = int.Parse (list [0]);
				list.RemoveAt (0);
				if(tmpChara > 0)
				{
					rarity = 3;
				}
				list.RemoveAt (0);

				while(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "level") break;
					unitID.Add(int.Parse(index));
				}

				//level
				while(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "limitBreak") break;
					buildList.Add(int.Parse(index));
				}

				//limit
				while(list.Count > 0)
				{
					string index = list[0];
					if(index == "newtypeGashaCard" || index == "SeedEffect") break;
					list.RemoveAt(0);
					limitBreakList.Add(int.Parse(index));
				}

				if(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "newtypeGashaCard")
					{
						index = list[0];
						list.RemoveAt(0);
						newCardID = int.Parse(index);
					}
					else if(index == "SeedEffect")
					{
						int seedFactor = int.Parse(list[0]);
						list.RemoveAt(0);
						seedID = int.Parse(list[0]);
						list.RemoveAt(0);
						if(seedFactor > 1)
						{
							seedLeafID = int.Parse(list[0]);
							list.RemoveAt(0);
						}
					}
				}
				outList.Add(new NewGashaAnimetion(unitID.ToArray(), limitBreakList.ToArray(), buildList.ToArray(), rarity, (newCardID > 0) ? true : false, (seedID > 0) ? true : false));

				if(newCardID > 0)
				{
					outList.Add(new NewTypeAnimetion(newCardID));
				}

				if(seedID > 0)
				{
					outList.Add(new SeedGashaAnimetion(seedID, seedLeafID));
				}
			}
			break;
		// Same layout as type 1, but the second value is read and then ignored.
		case 4:
			{
				// 確定ガシャ実行演出
				WebViewMnagaer.hideView (true);

				// キャラ情報郡
				list.RemoveAt (0);
				int tmpChara = int.Parse (list [0]);
				list.RemoveAt (0);
				if (tmpChara == 0)
				{

				}
				else if(tmpChara == 60000001)
				{
					rarity = 0;
				}
				else if(tmpChara == 60000003)
				{
					rarity = 1;
				}
				else if(tmpChara == 60000005)
				{
					rarity = 2;
				}
				list.RemoveAt (0);
				tmpChara = int.Parse (list [0]);
				list.RemoveAt (0);
				// Rarity is 3 for this type whatever the first value mapped to.
				rarity = 3;
				list.RemoveAt (0);

				while(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "level") break;
					unitID.Add(int.Parse(index));
				}

				//level
				while(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "limitBreak") break;
					buildList.Add(int.Parse(index));
				}

				//limit
				while(list.Count > 0)
				{
					string index = list[0];
					if(index == "newtypeGashaCard" || index == "SeedEffect") break;
					list.RemoveAt(0);
					limitBreakList.Add(int.Parse(index));
				}

				if(list.Count > 0)
				{
					string index = list[0];
					list.RemoveAt(0);
					if(index == "newtypeGashaCard")
					{
						index = list[0];
						list.RemoveAt(0);
						newCardID = int.Parse(index);
					}
					else if(index == "SeedEffect")
					{
						int seedFactor = int.Parse(list[0]);
						list.RemoveAt(0);
						seedID = int.Parse(list[0]);
						list.RemoveAt(0);
						if(seedFactor > 1)
						{
							seedLeafID = int.Parse(list[0]);
							list.RemoveAt(0);
						}
					}
				}
				outList.Add(new NewGashaAnimetion(unitID.ToArray(), limitBreakList.ToArray(), buildList.ToArray(), rarity, (newCardID > 0) ? true : false, (seedID > 0)? true : false));

				if(newCardID > 0)
				{
					outList.Add(new NewTypeAnimetion(newCardID));
				}

				if(seedID > 0)
				{
					outList.Add(new SeedGashaAnimetion(seedID, seedLeafID));
				}
			}
			break;
		// Any other type yields null, after the type token has already been consumed.
		default:
			return null;
		}

		return outList;
	}
}
