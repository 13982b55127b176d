using System;
using System.Collections.Generic;

namespace PrilaLio
{
	/// <summary>
	/// Webページ用URL作成
	/// makeURI gives url + "?user_id=..&term_id=.." followed by "&key=value" for each setParame,
	/// in the order they were set.
	/// </summary>
	public class GameConnectUrlmake
	{
		private List<KeyValuePair<string, string>> m_params = new List<KeyValuePair<string, string>>();

		public void setParame( string key, string value )
		{
			m_params.Add( new KeyValuePair<string, string>( key, value ) );
		}

		public string makeURI( string url, int user_id, string term_id )
		{
			string uri = url + "?user_id=" + user_id + "&term_id=" + Uri.EscapeDataString( term_id ?? string.Empty );
			foreach( KeyValuePair<string, string> p in m_params ) {
				uri += "&" + p.Key + "=" + Uri.EscapeDataString( p.Value ?? string.Empty );
			}
			return uri;
		}
	}
}
