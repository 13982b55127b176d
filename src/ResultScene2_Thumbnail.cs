public partial class ResultScene2 : MenuScene.MenuSubScene
{
	public partial class ContainerWindow
	{
		/// <summary>
		/// Flash effect for the container being revealed; null between reveals.
		/// </summary>
		private SpriteAnimeObject m_effect_anim;
		public bool m_effect_end;
		public bool m_push_active;
		private System.Collections.Generic.List<ResultScene2.ContainerWindow.ContainerData> m_container_data_list = new System.Collections.Generic.List<ResultScene2.ContainerWindow.ContainerData>();
		/// <summary>
		/// Index of the next container to reveal.
		/// </summary>
		public int m_effect_end_num;
		/// <summary>
		/// Set by main when the main reward row finishes sliding in; the reveals wait until then.
		/// </summary>
		public bool m_play_start;
		public int m_data_num;
		/// <summary>
		/// Set when the reveal of a type 0 container begins.
		/// </summary>
		public bool m_capital_effect_start;

		public ContainerWindow()
		{
			
		}

		/// <summary>
		/// types and ids are read at the same index, so ids must be at least as long as types; init
		/// builds them with equal length.
		/// </summary>
		public static ContainerWindow create(System.Collections.Generic.List<int> types, System.Collections.Generic.List<long> ids)
		{
			ContainerWindow t = new ContainerWindow();
			
			t.m_push_active = false;
			t.m_effect_end = false;
			t.m_play_start = false;
			t.m_effect_end_num = 0;
			t.m_container_data_list.Clear();
			{
				UnityEngine.Vector3 start_pos = new UnityEngine.Vector3();
				start_pos.Set(0, 0, 0);
				for (int i = 0; i < types.Count; i++) {
					t.m_container_data_list.Add(ContainerData.create(types[i], ids[i], start_pos));
				}
			}
			t.m_data_num = t.m_container_data_list.Count;

			return t;
		}

		/// <summary>
		/// Returns the id of the first container reporting a long press once reveals have ended,
		/// and 0 otherwise.
		/// </summary>
		public long main(IResInput input)
		{
			if (m_push_active) {
				for (int i = 0; i < m_container_data_list.Count; i++) {
					if (m_container_data_list[i].main(input)) {
						return m_container_data_list[i].m_id;
					}
				}
			}
			return 0;
		}

		public void update(IRes.Math.Vector3 pos)
		{
			for (int i = 0; i < m_container_data_list.Count; i++) {
				// Slot i sits 160 + 60 × i right of the row and 15 below it.
				m_container_data_list[i].m_pos.Set(pos.x + 100 + 60 + i*60, pos.y + 15, 0);
			}
		}

		public void draw(float offset)
		{
			for (int i = 0; i < m_container_data_list.Count; i++) {
				m_container_data_list[i].draw(offset);
			}
			effect_draw();
		}

		/// <summary>
		/// Reveals one container at a time. Its flash starts with sound 38, and at total time 22
		/// the slot switches to its thumbnail with sound 8. When the flash ends, the next container
		/// follows. After the last one, every slot becomes active and m_effect_end is set.
		/// </summary>
		public void effect_draw()
		{
			if (m_effect_end) {
				return ;
			}
			if (!m_play_start) {
				return ;
			}
			if (m_effect_anim != null) {
				m_effect_anim.Update();
				m_effect_anim.Draw();
				if (m_effect_anim.m_player.m_totalTime >= 22 && m_container_data_list[m_effect_end_num].m_effect_end_flag == false) {
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(8), 0);
					m_container_data_list[m_effect_end_num].m_effect_end_flag = true;
				}
				if (m_effect_anim.isEnd()) {
					m_effect_anim = null;
					m_effect_end_num++;
				}
			} else if (m_effect_end_num < m_container_data_list.Count) {
				m_effect_anim = new SpriteAnimeObject();
				m_effect_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/res_fl.bytes");
				m_effect_anim.ChangeSeq(0);
				m_effect_anim.m_pos.Set(m_container_data_list[m_effect_end_num].m_pos.x + 44, m_container_data_list[m_effect_end_num].m_pos.y + 44, 0);
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(38), 0);
				if (m_container_data_list[m_effect_end_num].m_type == 0) {
					m_capital_effect_start = true;
				}
			} else {
				for (int i = 0; i < m_container_data_list.Count; i++) {
					m_container_data_list[i].m_active = true;
				}
				m_effect_end = true;
				m_push_active = true;
			}
		}
		
		/// <summary>
		/// Marks every slot as revealed and active at once, for the skip path.
		/// </summary>
		public void skipEffectEnd()
		{
			for (int i = 0; i < m_container_data_list.Count; i++) {
				m_container_data_list[i].m_active = true;
				m_container_data_list[i].m_effect_end_flag = true;
			}
			m_effect_end = true;
			m_push_active = true;
		}

	}
}
