/*
 * AnimObj combines a row's slide-in animation with the row's y and height, which main uses to
 * decide when to auto-scroll. A type of 6 marks the row whose end starts the container window.
 */
using static PrilaLio.GameConnectProt;
using UnityEngine;

public partial class ResultScene2 : MenuScene.MenuSubScene
{
	public class AnimObj
	{
		public IRes_TransAnimeObject m_obj;

		public float m_pos_y;

		public float m_size_y;
		
		public byte type;

		public AnimObj(IRes_TransAnimeObject obj, float pos_y, float size_y, byte type = 0)
		{
			m_obj = obj;
			m_pos_y = pos_y;
			m_size_y = size_y;
			this.type = type;
		}
	}
}
