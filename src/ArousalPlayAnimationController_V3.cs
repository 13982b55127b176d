/*
 * Drives the awakening animation for the card held by the target image button. PlayAnimetion reads
 * that button's arouse data and loads the before and after card textures. It picks the odd or even
 * animation variant from the material count, then fills or hides each material slot, with
 * GroupCheck mapping every material ID to a tip texture by its numeric range. Start hides the
 * object when the scene starts.
 */
using UnityEngine;
using PrilaLio;
using static PrilaLio.GameConnectProt;

public class ArousalPlayAnimationController_V3 : MonoBehaviour {

	/// <summary>
	/// アニメーションの配列を制御するスクリプトの参照
	/// </summary>
	[SerializeField]
	private ArousalAnimationController_V3 animeController;

	[SerializeField]
	private ArousalTargetImageButton_V3 targetImage;

	private enum ArousalMaterialGroup {
		NULL,
		CHAR_SERIES_CORE,
		UNIT_SERIES_CORE,
		CHAR_ADD_CORE,
		UNIT_ADD_CORE,
		CHAR_MATERIAL_CARD,
		UNIT_MATERIAL_CARD
	}

	public void Start() {
		gameObject.SetActive( false );
	}

	public void PlayAnimetion() {
		// false: キャラ
		// true : ユニット
		bool materialType = false;

		v3_arouse_data arouseData = targetImage.GetArouseData();
		string beforeCardPath = string.Empty;
		string afterCardPath = string.Empty;
		Texture beforeTexture = null;
		Texture afterTexture = null;

		// ace_type 1 : ユニット 
		if ( arouseData.ace_type == 1 ) { 
			beforeCardPath = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + arouseData.before_appli_item_id + ".png";
			beforeTexture = IResTextureManager.getTexture( beforeCardPath );

			afterCardPath = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + arouseData.after_appli_item_id + ".png";
			afterTexture = IResTextureManager.getTexture( afterCardPath );
		} else {
			// Any ace_type other than 1 falls to character card art under the cl_ prefix.
			beforeCardPath = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + arouseData.before_appli_item_id + ".png";
			beforeTexture = IResTextureManager.getTexture( beforeCardPath );

			afterCardPath = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + arouseData.after_appli_item_id + ".png";
			afterTexture = IResTextureManager.getTexture( afterCardPath );
		}

		// An odd material count selects the ODD variant, e.g. 3 materials gives ODD and 4 gives
		// EVEN.
		materialType = arouseData.material_array_num % 2 == 1 ? true : false;
		ArousalAnimationController_V3.AnimationType type = materialType ? ArousalAnimationController_V3.AnimationType.ODD : ArousalAnimationController_V3.AnimationType.EVEN;

		// アニメーション再生
		animeController.PlayAnimation( type );

		// ImageCard(before)
		animeController.CardTextureChange( type, 0, beforeTexture );

		// 後テクスチャ切り替え
		animeController.CardTextureChange( type, 1, afterTexture );
		// The looping variant receives only the after image at slot 1, so it keeps showing the
		// awakened card.
		animeController.CardTextureChange( ArousalAnimationController_V3.AnimationType.LOOP, 1, afterTexture );

		// ODD has seven material slots and EVEN six. With 3 materials, slots 0 to 2 get textures
		// and are shown while 3 to 6 are hidden; materials past the slot count are never shown.
		int materialNum = materialType ? 7 : 6;
		for ( int i = 0 ; i < materialNum ; i++ ) {
			if ( i < arouseData.material_array_num ) {
				animeController.MaterialTextureChange( type, i, GroupCheck( arouseData.material_appli_item_id_array[ i ] ) );
				animeController.MaterialActiveChange( type, i, true );
			} else {
				animeController.MaterialActiveChange( type, i, false );
			}
		}
			
	}

	/// <summary>
	/// マテリアルのIDを渡して文字列を判定し取得する
	/// 素材IDの桁位置をグループ化し取得
	/// </summary>
	private Texture GroupCheck( string appliID ) {
		// long.Parse throws on an ID that is not a plain integer, while the unparsed string is
		// what goes into the file name.
		long intAppliId = long.Parse( appliID );
		string path = string.Empty;
		Texture newTexture = null;
		// Bounds are checked from the highest down, so the first match wins: 6000000000 and above
		// uses item tips, 40000000 up to that uses character tips and 30000000 to 39999999 uses
		// unit tips. For example, 31000000 gives tip/unit/mst_31000000.png, and IDs below 30000000
		// return null.
		if ( intAppliId >= 9000000000 ) {
			path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliID + ".png";
			newTexture = IResTextureManager.getTexture( path );
		} else if ( intAppliId >= 8000000000 ) {
			path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliID + ".png";
			newTexture = IResTextureManager.getTexture( path );
		} else if ( intAppliId >= 7000000000 ) {
			path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliID + ".png";
			newTexture = IResTextureManager.getTexture( path );
		} else if ( intAppliId >= 6000000000 ) {
			path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliID + ".png";
			newTexture = IResTextureManager.getTexture( path );
		} else if ( intAppliId >= 40000000 ) {
			path = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + appliID + ".png";
			newTexture = IResTextureManager.getTexture( path );
		} else if ( intAppliId >= 30000000 ) {
			path = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + appliID + ".png";
			newTexture = IResTextureManager.getTexture( path );
		} 

		return newTexture;
	}
}
