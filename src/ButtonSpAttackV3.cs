/*
 * Fills one special-attack entry from a SpAttackInformationV3.Data. init sets the name and the
 * unit and character thumbnails, then wires the click to the callback only when bullets remain and
 * the unit is alive, showing the mask otherwise. Last it updates the star indicators.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSpAttackV3 : MonoBehaviour {

	public delegate void ButtonSpAttackCallback(SpAttackInformationV3.Data info);


	[SerializeField]
	private Text name;

	[SerializeField]
	private RawImage unitImage;

	[SerializeField]
	private RawImage charaImage;

	[SerializeField]
	private Image unitStar;

	[SerializeField]
	private Image charaStar;

	[SerializeField]
	private Button button;

	[SerializeField]
	private Image mask;


	private SpAttackInformationV3.Data attackInfo;


	public ButtonSpAttackV3 init(SpAttackInformationV3.Data attackInfo, ButtonSpAttackCallback callback)
	{
		this.attackInfo = attackInfo;

		name.text = this.attackInfo.spWeaponName;
		unitImage.texture = GetIconTexture(this.attackInfo.unit.MachineV3.m_unit);
		charaImage.texture = GetIconTexture(this.attackInfo.unit.MachineV3.m_chara);

		// 必殺残弾数 = 0、もしくは、ユニットが死んでいる場合、使用不可とする.
		if(attackInfo.bulletCount > 0 && attackInfo.unit.isAlive())
		{
			// The lambda reads the field, so the callback gets whatever attackInfo holds at click
			// time.
			button.onClick.AddListener(() => {
				callback(this.attackInfo);
			});
		} else {
			mask.gameObject.SetActive( true );
		}

		UpdateStar() ;
		
		return this;
	}

	private void UpdateStar()
	{
		bool unitIsValid = false;
		bool charaIsValid = false;

		// With a maximum of two, 2 bullets light both stars, 1 lights only the unit star, and any
		// other count lights none. Any other maximum hides the character star's parent and lights
		// the unit star if a bullet remains.
		if(attackInfo.BULLET_MAX == 2)
		{
			//残弾が1以上でスターは「ON」となる。
			if(attackInfo.bulletCount == attackInfo.BULLET_MAX) {
				unitIsValid = true;
				charaIsValid = true;
			} else if(attackInfo.bulletCount == 1) {
				unitIsValid = true;
				charaIsValid = false;
			} else {
				unitIsValid = false;
				charaIsValid = false;
			}
		}
		// 必殺が１発しか撃てない場合、キャラ必殺ゲージを非表示とする.
		else
		{
			charaStar.transform.parent.gameObject.SetActive(false);
			unitIsValid = attackInfo.bulletCount > 0;
		}

		unitStar.gameObject.SetActive(unitIsValid);
		charaStar.gameObject.SetActive(charaIsValid);
	}


	public void ReSize(float xMul, float yMul)
	{
		// Scales only the direct children; this object's own scale is left unchanged.
		foreach(Transform node in this.transform)
		{
			node.localScale = new Vector3(xMul, yMul, 1);
		}
	}


	/// サムネのRawImageを取得する
	public static Texture GetIconTexture(CharaObject chara)
	{
		string path = GameParameter.createCharaThumbnailPath(chara.getID(), false, false);
		return IResTextureManager.getTexture(path);
	}
	
	/// サムネのRawImageを取得する
	public static Texture GetIconTexture(UnitObject unit)
	{
		string path = GameParameter.createUnitThumbnailPath(unit.getID(), false);
		return IResTextureManager.getTexture(path);
	}

}
