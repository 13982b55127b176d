/*
 * Slides an edit panel in from a side offset to x = 0 and back out with iTween, clearing the
 * linked edit animation view's animations while the panel moves. iTween looks up the oncomplete
 * names on this same object, so the private StartAnime reapplies the animations after the slide-in
 * and the private destroyGameObject deactivates the parent after the slide-out.
 */
using UnityEngine;

public class EditPanelPopup_V3 : MonoBehaviour {

    //演出速度
    [SerializeField]
    private float disappearSpeed = 0.2f;
    [SerializeField]
    private float appearSpeed = 0.5f;

    //消える位置
    [SerializeField]
    private float DisappearPosX = 900f;
    [SerializeField]
    private float DisappearPosY;

	[SerializeField]
	private EditAnimationView_V3 editAnimationView;


    //開演出
    public void Appear()
    {
        // Only x is tweened afterwards, so the panel rests at DisappearPosY.
        this.transform.localPosition = new Vector2(DisappearPosX,DisappearPosY);
		StartMove();

	}

    //閉演出
    public void Disappear()
    {
 		if (editAnimationView != null)
		{
			editAnimationView.AnimetionAllClear();
		}
        iTween.MoveTo(gameObject, iTween.Hash("x",DisappearPosX,"isLocal",true,"time",disappearSpeed,"oncomplete", "destroyGameObject"));
    }

    private void destroyGameObject()
    {
        transform.parent.gameObject.SetActive(false);
    }

    private void StartMove()
    {
		//アニメーションを停止
		if (editAnimationView != null)
		{
			editAnimationView.AnimetionAllClear();
		}
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"isLocal",true,"time",appearSpeed,"oncomplete","StartAnime"));
    }

	private void StartAnime()
	{
		//アニメーションを再開
		if (editAnimationView != null)
		{
			editAnimationView.AnimetionActiveReapply();
		}
	}
}
