/*
 * A popup that adds one ButtonSpAttackV3 per SpAttackInformationV3 entry, then scales its own
 * size, the grid and the close button from the design size to the screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpAttackPopupV3 : DialogPopup_V3
{
	[SerializeField]
	private UnityEngine.Object ButtonSpAttack;

	[SerializeField]
	private GameObject ContentRoot;

	[SerializeField]
	private GridLayoutGroup grid;

	[SerializeField]
	private RectTransform closeButton;

	public void Appear(SpAttackInformationV3 info, UnitManagerV3 _unitManager, ButtonSpAttackV3.ButtonSpAttackCallback callback)
	{
		RectTransform rectTransform = (RectTransform)base.transform;
		// Screen-to-design ratios: a 1920-wide screen with a v3_width of 960 gives 2.
		float num = (float)Screen.width / (float)BattleSceneV3.v3_width;
		float num2 = (float)Screen.height / (float)BattleSceneV3.v3_height;
		foreach (SpAttackInformationV3.Data current in info.ListData)
		{
			GameObject gameObject = (UnityEngine.Object.Instantiate(this.ButtonSpAttack) as GameObject);
			gameObject.transform.SetParent(this.ContentRoot.transform);
			ButtonSpAttackV3 component = gameObject.GetComponent<ButtonSpAttackV3>();
			if (component != null)
			{
				component.init(current, callback);
			}
		}
		// Multiplies the current sizes, so calling Appear twice on the same popup scales them
		// twice.
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x * num, rectTransform.sizeDelta.y * num2);
		this.grid.cellSize = new Vector2(this.grid.cellSize.x * num, this.grid.cellSize.y * num2);
		this.grid.spacing = new Vector2(this.grid.spacing.x * num, this.grid.spacing.y * num2);
		this.closeButton.sizeDelta = new Vector2(this.closeButton.sizeDelta.x * num, this.closeButton.sizeDelta.y * num2);
		this.Appear();
	}

	public override void Disappear()
	{
		base.Disappear();
		// Destroys the created buttons and then the popup itself, so each popup is used once.
		foreach (Transform transform in this.ContentRoot.transform)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
