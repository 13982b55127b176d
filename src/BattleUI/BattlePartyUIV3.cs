/*
 * Shows one battle party's panel. Initialize turns every child Image into a Design with 0–1
 * texture coordinates. Update then watches each member's death state and swaps that member's icon
 * between the alive, ace-alive and dead textures. draw renders every panel at a given base
 * position. Initialize must run first, because the other methods use the designs array,
 * unitDesignStart, isMemberDead and the textures it loads. Ship members have no icon; their death
 * only turns on the separate ship design in draw.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

namespace BattleUI
{
	//バトルパーティUI(バトルUIV3用)
	public class BattlePartyUIV3 : MonoBehaviour
	{
		[SerializeField]
		int partyNo;		//パーティ番号
		[SerializeField]
		BattleUnitV3[] member;		//所属しているユニットの配列
		[SerializeField]
		Design[] designs;			//パーティの描画設定配列
		[SerializeField]
		Design shipDesign;
		/// <summary>
		/// Index in designs of the first image under a parent named Unit; the ace icon uses this
		/// slot and the other non-ship members follow it.
		/// </summary>
		int unitDesignStart;             //ユニットの描画設定が始まるインデックス
		bool[] isMemberDead;				//ユニットが死亡したかどうか
		bool isShipDead;

		Texture[] commandTex = new Texture[3];
		Texture unitArriveTex;
		Texture unitAceArriveTex;
		Texture unitDeadTex;

		public BattleUnitV3[] MemberList { get{ return member; } }

		//毎フレーム更新
		void Update () 
		{
			if (member != null) 
			{
				int count = 0;
				for (int i = 0; i < member.Length; i++) 
				{
					BattleUnitV3 mem = member [i];

					// Icons change only when a member goes from alive to dead or back, as tracked
					// in isMemberDead, so textures are not reassigned every frame.
					if (mem.isDead () && !isMemberDead [i]) 
					{
						//死亡した時
						if (mem.isShip ()) 
						{
							//修理ユニットの場合
							isShipDead = true;
						} 
						else if (mem.m_IsAceUnit)
						{
							designs [unitDesignStart].ChangeImage (unitDeadTex);
						} else {
							// count is the number of non-ship members before this one, so with
							// members [ship, A, B] member B gets slot unitDesignStart + 2.
							designs [unitDesignStart + count+1].ChangeImage (unitDeadTex);
						}

						isMemberDead [i] = true;
					} else if (!mem.isDead () && isMemberDead [i]) {
						//生き返った時
						if (mem.isShip ()) {
							//修理ユニットの場合
							isShipDead = false;
						} else if(mem.m_IsAceUnit){
							designs [unitDesignStart].ChangeImage (unitAceArriveTex);
						} else {
							designs [unitDesignStart + count + 1].ChangeImage (unitArriveTex);
						}

						isMemberDead [i] = false;
					}

					if(!mem.isShip ()){
						count++;
					}
				}
			}
		}

		//生成時の初期化処理
		public void Initialize(
			int no,					//パーティの番号
			BattleUnitV3[] member,	//所属するユニットの配列
			Material material		//デザインの描画に使用するマテリアル
		){
			this.partyNo = no;
			this.member = member;
			this.isMemberDead = new bool[member.Length];

			int effectiveCount = member.Length - 1;

			unitDesignStart = -1;
			//パーティの新パネルを作成
			Image[] im = this.GetComponentsInChildren<Image>(true);
			designs = new Design[im.Length];
			int i = 0;
			foreach (Image g in im)
			{
				Design d = new Design();
				d.Rect = g.transform as RectTransform;
				d.Image = g.mainTexture;
				Rect r = g.sprite.textureRect;
				float w = d.Image.width;
				float h = d.Image.height;
				// Converts the sprite's pixel rect to 0–1 texture coordinates, e.g. x 64 in a
				// 256-wide texture gives 0.25.
				d.TextureCord = new Rect(r.x/w, r.y/h, r.width/w, r.height/h);
				d.Initialize(material);
				if (g.transform.parent.name == "Unit"){
					if (unitDesignStart < 0) {
						unitDesignStart = i;
					}
					// Unit images at or past member count minus one, counted from unitDesignStart,
					// get no Design.
					if (effectiveCount <= i - unitDesignStart) {
						continue;
					}
				}

				// The Ship image is kept out of designs, so draw shows it only while isShipDead is
				// set; designs slots left unfilled stay null.
				if (g.name == "Ship"){
					shipDesign = d;
				}
				else{
					designs[i++] = d;	
				}
			}

			isMemberDead = Enumerable.Repeat (false, isMemberDead.Length).ToArray ();

			unitArriveTex = Load<Texture> ("battle_icon2");
			unitAceArriveTex = Load<Texture> ("battle_icon4");
			unitDeadTex = Load<Texture> ("battle_icon3");
			commandTex = new Texture[3];
			commandTex [0] = Load<Texture> ("group_window_2");
			commandTex [1] = Load<Texture> ("group_window_3");
			commandTex [2] = Load<Texture> ("group_window_1");
		}

		//描画
		public void draw(Vector2 bp)
		{
			if (gameObject.activeSelf)
			{
				foreach (var d in designs)
				{
					if (d != null)
					{
						d.Draw (bp.x, bp.y, 0);
					}
				}

				if (isShipDead) {
					shipDesign.Draw (bp.x, bp.y, 0);
				}
			}
		}

		//コマンドを変更
		public void ChangeCommand(int c){
			var command = designs.FirstOrDefault (d => d.Rect.name == "Command");
			if (command != null) {
				// c indexes commandTex, so only 0 to 2 are valid.
				command.ChangeImage (commandTex [c]);
			}
		}

	    private T Load<T>(string file) where T : Object
	    {
	        // Paths are read from a Resources folder under Image/battleV3UI.
	        return Resources.Load<T>("Image/battleV3UI/" + file);
	    }
	}
}
