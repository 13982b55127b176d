/*
 * Asks the ConnectCanvas_V3 singleton to start a connection, handing it a callback that loads
 * AreaSelectScene_V3.
 */
using UnityEngine;

public class BattleSelectNode_V3 : MonoBehaviour
{
	public void OnClick()
	{
		ConnectCanvas_V3 instance = SingletonMonoBehaviour<ConnectCanvas_V3>.Instance;
		ConnectDoor_V3.CallBack callback = delegate
		{
			Application.LoadLevel("AreaSelectScene_V3");
		};
		instance.StartConnection(callback);
	}
}
