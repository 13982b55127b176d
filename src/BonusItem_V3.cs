/*
 * Shows a bonus slot's icon; a null texture keeps the texture the slot already has.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusItem_V3 : MonoBehaviour {

	[SerializeField] private RawImage image;

	public void SetIcon(Texture tex) {
		if (tex != null) {
			this.image.texture = tex;
		}
	}

}
