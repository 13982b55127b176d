/*
 * Fills a scenario header: Start sets the background, the optional earth image and the title
 * banner by scene, and Init sets the EN and BP counters and the title image. On the quest select
 * scene the banner always uses image 00, while the area select and quest information scenes use
 * ScenarioData_V3.selectedMapID. Init reads user data from GlobalDatas and GlobalDatas_V3, so the
 * text stays current only if it is called again after those values change.
 */
using UnityEngine;
using Constants;
using UnityEngine.UI;

public class ScenarioHeaderPanel_V3 : MonoBehaviour {
	[SerializeField]
	private Text EN;
	[SerializeField]
	private Text BP;
	[SerializeField]
	private RawImage Title;
	[SerializeField]
	private Image TitleBG;
	[SerializeField]
	private RawImage background;
	[SerializeField]
	private RawImage earth;

	// Use this for initialization
	void Start () {

		string bgtexture = string.Empty;
		Texture tmpBG = null;
		Texture _texture = null;
		// In any other scene tmpBG stays null, so the background texture is cleared.
		if (Application.loadedLevelName == SceneName.QuestSelectScene_V3) {
			bgtexture = GameResourcesRoot.V3_PATH + "area/bg/battle_bg_menu.png";
			tmpBG = IResTextureManager.getTexture(bgtexture);

			if(earth!=null){
				SetEarthTexture();
			}

			// {0:D2} pads the number to two digits, so map 3 gives header_image_03.png.
			_texture=IRes2DManager.getTexture( GameResourcesRoot.V3_PATH + string.Format( "area/header/header_image_{0:D2}.png", 0) );
			if(_texture!=null){
				// Wraps the loaded texture's native handle in an external Texture2D so that a
				// Sprite can be built from it; the rect covers the whole texture and the pivot is
				// Vector2.one.
				Texture2D _external_texture_ = Texture2D.CreateExternalTexture(_texture.width, _texture.height, TextureFormat.RGB24, false, true, _texture.GetNativeTexturePtr());
				TitleBG.sprite=Sprite.Create(_external_texture_,new Rect(0,0,_texture.width,_texture.height),Vector2.one);     
			}
		} else if (Application.loadedLevelName == SceneName.AreaSelectScene_V3) {
			bgtexture = GameResourcesRoot.V3_PATH + "area/bg/battle_bg.png";
			tmpBG = IResTextureManager.getTexture(bgtexture);


			_texture = IRes2DManager.getTexture(GameResourcesRoot.V3_PATH + string.Format("area/header/header_image_{0:D2}.png", ScenarioData_V3.selectedMapID));
			if (_texture != null) {
				Texture2D _external_texture_ = Texture2D.CreateExternalTexture(_texture.width, _texture.height, TextureFormat.RGB24, false, true, _texture.GetNativeTexturePtr());
				TitleBG.sprite = Sprite.Create(_external_texture_, new Rect(0, 0, _texture.width, _texture.height), Vector2.one);
			}
		} else if (Application.loadedLevelName == SceneName.QuestInformationScene_V3) {
			bgtexture = GameResourcesRoot.V3_PATH + "area/bg/battle_bg_menu.png";
			tmpBG = IResTextureManager.getTexture(bgtexture);

			if(earth!=null){
			SetEarthTexture();
			}

			_texture = IRes2DManager.getTexture(GameResourcesRoot.V3_PATH + string.Format("area/header/header_image_{0:D2}.png", ScenarioData_V3.selectedMapID));
			if (_texture != null) {
				Texture2D _external_texture_ = Texture2D.CreateExternalTexture(_texture.width, _texture.height, TextureFormat.RGB24, false, true, _texture.GetNativeTexturePtr());
				TitleBG.sprite = Sprite.Create(_external_texture_, new Rect(0, 0, _texture.width, _texture.height), Vector2.one);
			}
		}

		background.texture = tmpBG;
	}

	public void Init(bool titleUpdateFlg = true) {
		UpdateEN();
		UpdateBP();

		// Pass false to refresh only the counters and keep the current title.
		if(titleUpdateFlg) {
			getTitleText(ScenarioData_V3.selectedMapID);
		}
	}

	public void UpdateEN() {
		// Both values are cast to int, so any fractional part is dropped from the display.
		string str = string.Format("{0}/{1}",(int)GlobalDatas.m_userdata.LoaclPoint, (int)GlobalDatas.m_userdata.m_maxEN);
		EN.text = str;
	}


	public void UpdateBP() {
		string str = string.Format("{0}/{1}",GlobalDatas_V3.m_userdata.m_bpData.bp_now, GlobalDatas_V3.m_userdata.m_bpData.bp_max);
		BP.text = str;
	}


	/// <summary>
	/// Does nothing when no Title image is assigned; SetNativeSize resizes the image to the loaded
	/// texture.
	/// </summary>
	private void getTitleText(int map_id) {
		if(Title != null) {
			string mapid = string.Format("{0:D2}", map_id);
			string title_path = GameResourcesRoot.V3_PATH + "area/header/header_title_" + mapid + ".png";
			Texture t = IResTextureManager.getTexture(title_path);
			Title.texture = t;
			Title.SetNativeSize();
		}
	}
	/// <summary>
	/// 地球テクスチャ設定
	/// </summary>
	private void SetEarthTexture(){
		string bgtexture = GameResourcesRoot.V3_PATH + "area/bg/battle_bg_menu2.png";
		Texture tmp = IResTextureManager.getTexture(bgtexture);
		earth.texture=tmp;

	}
}
