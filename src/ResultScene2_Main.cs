public partial class ResultScene2 : MenuScene.MenuSubScene
{
	public partial class ContainerWindow
	{

		/// <summary>
		/// One slot in the container window. It plays a container animation chosen by m_type until
		/// m_effect_end_flag is set, then shows a thumbnail chosen by the range of m_id.
		/// </summary>
		public class ContainerData
		{
			/// <summary>
			/// Values 0 to 3 pick the container animation file; any other value leaves the
			/// animation object without a loaded file.
			/// </summary>
			public int m_type;
			/// <summary>
			/// Reward id. Its range picks the thumbnail, and ContainerWindow.main returns it when
			/// the slot is long-pressed.
			/// </summary>
			public long m_id;
			/// <summary>
			/// Top-left of the slot, rewritten on every frame by ContainerWindow.update.
			/// </summary>
			public UnityEngine.Vector3 m_pos = new UnityEngine.Vector3(0, 0, 0);
			/// <summary>
			/// Enables long-press detection; set when the reveal sequence finishes or is skipped.
			/// </summary>
			public bool m_active;
			/// <summary>
			/// Switches draw from the container animation to the reward thumbnail.
			/// </summary>
			public bool m_effect_end_flag;

			private SpriteAnimeObject m_container_anim;
			private ThumbnailObject m_thumbnail;

			public ContainerData()
			{
				
			}

			/// <summary>
			/// Ranges are exclusive at both ends, so 40000000 itself falls through to the fallback.
			/// Ship ids get a half-size 27.5 image with the ship flag. Ids 0 to 16 are the special
			/// ids init maps container rewards to, for example 50020005 becomes 1. Everything else
			/// gets unit thumbnail 0. Option, item, special, premium and fallback thumbnails have
			/// their button disabled.
			/// </summary>
			public static ContainerData create(int type, long id, UnityEngine.Vector3 pos)
			{
				var t = new ContainerData();
				t.m_type = type;
				t.m_id = id;
				t.m_active = false;
				t.m_effect_end_flag = false;
				t.m_pos = pos;

				// anim.
				t.m_container_anim = new SpriteAnimeObject();
				if (type == 0) {
					t.m_container_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container01_a.bytes");
					t.m_container_anim.ChangeSeq(0);
				} else if (type == 1) {
					t.m_container_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container02_a.bytes");
					t.m_container_anim.ChangeSeq(0);
				} else if (type == 2) {
					t.m_container_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container03_a.bytes");
					t.m_container_anim.ChangeSeq(0);
				} else if (type == 3) {
					t.m_container_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container04_a.bytes");
					t.m_container_anim.ChangeSeq(0);
				}

				// thumbnail.
				if (id > 40000000 && id < 50000000) {
					t.m_thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(id, false), false);
					t.m_thumbnail.setImageSize(55, 55);
					t.m_thumbnail.m_button.m_touchSe = 1;
					t.m_thumbnail.m_pos.Set(pos.x, pos.y);
				} else if (id > 30000000 && id < 40000000) {
					t.m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(id, false), false);
					t.m_thumbnail.setImageSize(55, 55);
					t.m_thumbnail.m_button.m_touchSe = 1;
					t.m_thumbnail.m_pos.Set(pos.x, pos.y);
				} else if (id > 20000000 && id < 30000000) {
					t.m_thumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(id, false), true);
					t.m_thumbnail.setImageSize(27.5f, 27.5f);
					t.m_thumbnail.m_button.m_touchSe = 1;
					t.m_thumbnail.m_pos.Set(pos.x, pos.y);
				} else if (id > 10000000 && id < 20000000) {
					t.m_thumbnail = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(id, false), false);
					t.m_thumbnail.setImageSize(55, 55);
					t.m_thumbnail.m_button.m_touchSe = 1;
					t.m_thumbnail.m_pos.Set(pos.x, pos.y);
					t.m_thumbnail.m_button.m_active = false;
				} else if (id > 80000000 && id < 90000000) {
					t.m_thumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(id), false);
					t.m_thumbnail.setImageSize(55, 55);
					t.m_thumbnail.m_button.m_touchSe = 1;
					t.m_thumbnail.m_pos.Set(pos.x, pos.y);
					t.m_thumbnail.m_button.m_active = false;
				} else if (id >= 0 && id <= 16) {
					t.m_thumbnail = ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(id), false);
					t.m_thumbnail.setImageSize(55, 55);
					t.m_thumbnail.m_button.m_touchSe = 1;
					t.m_thumbnail.m_pos.Set(pos.x, pos.y);
					t.m_thumbnail.m_button.m_active = false;
				} else if (id >120000000 && id < 130000000) {
					t.m_thumbnail = ThumbnailObject.createObject(GameParameter.createPremiumPointItemThumbnailPath(id), false);
					t.m_thumbnail.setImageSize(55, 55);
					t.m_thumbnail.m_button.m_touchSe = 1;
					t.m_thumbnail.m_pos.Set(pos.x, pos.y);
					t.m_thumbnail.m_button.m_active = false;
				} else {
					t.m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false);
					t.m_thumbnail.setImageSize(55, 55);
					t.m_thumbnail.m_button.m_touchSe = 1;
					t.m_thumbnail.m_pos.Set(pos.x, pos.y);
					t.m_thumbnail.m_button.m_active = false;
				}

				return t;
			}

			public bool main(IResInput input)
			{
				if (m_active) {
					// Reports true on the release of a long touch (threshold 20), and only after
					// the slot has been activated.
					if (m_thumbnail.isLongTouchUp(input, 20)) {
						return true;
					}
				}
				return false;
			}

			public void draw(float offset)
			{
				if (m_effect_end_flag) {
					if (m_thumbnail != null) {
						// Ship thumbnails are pushed down by 13.75, the same shift draw_frame
						// applies to ship reward icons.
						m_thumbnail.m_pos.Set(m_pos.x, (m_thumbnail.getisShip() ? (m_pos.y + 13.75f) : m_pos.y));
						m_thumbnail.draw();
					}
				} else {
					if (m_container_anim != null) {
						m_container_anim.Update();
						// The container animation is drawn 44 right and down from the slot, plus
						// the caller's x offset; effect_draw centres its flash at the same +44.
						m_container_anim.Draw(IRes.Math.Matrix44.createTranslate(m_pos.x+offset+44, m_pos.y+44, m_pos.z));
					}
				}
			}
		}
		
	}
}
