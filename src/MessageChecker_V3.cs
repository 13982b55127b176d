/*
 * Parses comma-separated command strings into a MessageResult_V3 that tells the caller what to do
 * next, or acts directly for browser and sharing commands. analysisAndRun removes tokens from the
 * front of a list and drops unknown ones until it meets a recognised command. That command's
 * branch reads its arguments from the tokens that follow and returns. The m_openCommand table
 * supplies a handler for each openBrowser target.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MessageChecker_V3 : MonoBehaviour {
	public enum Action {
		NoAction,
		TransScene,
		CloseWebView,
		Connect,
		Animetion,
        OpenApp,
	}
	
	/// <summary>
	/// Command names are matched by index in analysisAndRun, so reordering this array changes which
	/// branch each name triggers.
	/// </summary>
	string[] webviewCommandList = {
				"closeWebView", 
				"transScene", 
				"openBrowser",
				"animation",
				"application",
	};
	/// <summary>
	/// A handler receives the tokens after the target name and may consume them; a non-null return
	/// is a URL that the caller opens.
	/// </summary>
	private delegate string createOpenBrowser(List<string> list);
	Dictionary<string, createOpenBrowser> m_openCommand = new Dictionary<string, createOpenBrowser> {
		{"twitter", (list) => {
			int id = 0;
			string msg = string.Empty;
			while (list.Count != 0) {
				string tag = list[0];
				list.RemoveAt(0);
				if (tag == "id") {
					id = int.Parse(list[0]);
					list.RemoveAt(0);
				}
				if (tag == "msg") {
					msg = list[0];
					list.RemoveAt(0);
				}
			}
			if (id == 0) {
				return null;
			}

			string pattern = @"https://twitter.com/intent/tweet?&text={0}";
			string url = string.Format(pattern, msg);
			UnitySocialPlugin.postTwitter(msg);
			return null;
		}},
		{"line", (list) => {
			int id = 0;
			string msg = string.Empty;
			while (list.Count != 0) {
				string tag = list[0];
				list.RemoveAt(0);
				if (tag == "id") {
					id = int.Parse(list[0]);
					list.RemoveAt(0);
				}
				if (tag == "msg") {
					msg = list[0];
					list.RemoveAt(0);
				}
			}
			if (id == 0) {
				return null;
			}
			
			string pattern = @"https://twitter.com/intent/tweet?&text={0}";
			string url = string.Format(pattern, msg);
			UnitySocialPlugin.postLine(msg);
			return null;
		}},
		{"facebook", (list) => {
			int id = 0;
			string msg = string.Empty;
			while (list.Count != 0) {
				string tag = list[0];
				list.RemoveAt(0);
				if (tag == "id") {
					id = int.Parse(list[0]);
					list.RemoveAt(0);
				}
				if (tag == "msg") {
					msg = list[0];
					list.RemoveAt(0);
				}
			}
			if (id == 0) {
				return null;
			}
			
			string pattern = @"https://twitter.com/intent/tweet?&text={0}";
			string url = string.Format(pattern, msg);
			UnitySocialPlugin.postFaceBook(msg);
			return null;
		}},
		{"basic", (list) => {
			while (list.Count != 0) {
				string tag = list[0];
				list.RemoveAt(0);
				if (tag == "url") {
					return list[0];
				}
			}
			return string.Empty;
		}},
	};

	/// <summary>
	/// Returns null for a null message, when no command is recognised, or after opening a URL for
	/// openBrowser.
	/// </summary>
	public MessageResult_V3 analysisAndRun(string message) {
		if (message == null) {
			return null;
		}
		List<string> list = new List<string>(message.Split(','));
		while (list.Count > 0) {
			string tag = list[0];
			list.RemoveAt(0);
			if (tag == webviewCommandList[0]) {
				return new MessageResult_V3{
					m_nextScene = string.Empty,
					m_action = Action.CloseWebView,
				};
			} else if (tag == webviewCommandList[1]) {
				MessageResult_V3 messageResult = new MessageResult_V3();
				if (list.Count == 0) {
					continue;
				}
                bool isBaseTop = false;
                if(list[0] == "baseTop") {
                    isBaseTop = true;
                }
				// The first token after transScene is taken as the scene name.
				messageResult.m_nextScene = list[0];
				list.RemoveAt(0);
				messageResult.m_returnURL = null;
				for (int j = 0; j < list.Count; j++) {
					if (list[j] == "return_url" && j < list.Count - 1) {
						messageResult.m_returnURL = list[j + 1];
						List<string> returnUrlList = new List<string>(messageResult.m_returnURL.Split('?'));
                        for (int r = 0; r < returnUrlList.Count; r++)
                        {
                            if(returnUrlList[r].StartsWith("p="))
                            {
                                returnUrlList.RemoveAt(r);
                                r--;
                            }
                        }
                        if(returnUrlList.Count > 0)
                        {
                            messageResult.m_returnURL = returnUrlList[0];
                        }
                        for (int r = 1; r < returnUrlList.Count; r++)
                        {
                            messageResult.m_returnURL = messageResult.m_returnURL + "?" + returnUrlList[r];
                        }
                        break;
					}
				}
				messageResult.m_action = Action.TransScene;
				return messageResult;
			} else if (tag == webviewCommandList[2]) {
				// A missing or unknown target skips to the next token instead of failing.
				if (list.Count == 0) {
					continue;
				}
				createOpenBrowser func;
				if (!m_openCommand.TryGetValue(list[0], out func) || func == null) {
					continue;
				}
				list.RemoveAt(0);
				// The handler consumes tokens from list, so on a null return the outer loop
				// resumes with what it left; the id/msg handlers leave none.
				string result = func(list);
				if (result != null) {
					Application.OpenURL(result);
					return null;
				}
			} else if (tag == webviewCommandList[3]) {
				if (list.Count == 0) {
					continue;
				}
				// The token right after animation is dropped and the next one becomes the
				// animation name, e.g. animation,x,fadeIn gives fadeIn.
				list.RemoveAt(0);
				return new MessageResult_V3{
					m_animetion = list[0],
					m_action = Action.Animetion,
				};
			}else if(tag == webviewCommandList[4]) {
                //appScheme
                //openApp,
                //appStoreOpenUrl,
                //outOfScopeOpenUrl,
                if (list.Count == 0)
                {
                    continue;
                }
                MessageResult_V3 messageResult = new MessageResult_V3();

                // Expected layout is application,<skipped>,<scheme>,<skipped>,<error URL>;
                // errorOpenUrl stays null when the last token is absent.
                if (list.Count > 0) list.RemoveAt(0);
                messageResult.m_action = Action.OpenApp;
                messageResult.appScheme = list[0];
                list.RemoveAt(0);

                if(list.Count > 0) list.RemoveAt(0);
                if(list.Count > 0)
                {
                    messageResult.errorOpenUrl = list[0];
                }
                return messageResult;
            }
		}
		return null;
	}
	
	/// <summary>
	/// Fields unrelated to m_action keep their default values.
	/// </summary>
	public class MessageResult_V3 {
		public Action m_action;
		public string m_nextScene;
		public string m_returnURL;
        public string errorOpenUrl;
		public string m_animetion;
        public string appScheme;
	}
}
