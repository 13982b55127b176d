/*
 * Base behaviour for a list row that slides sideways when selected and defers work until its scene
 * finishes. Subclasses set callback, and SceneFinish runs it once and then clears it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class VerticalSlideContent : MonoBehaviour
{
    [SerializeField]
    protected GameObject MoveObj;
    [SerializeField]
    protected Button ClickObj;
    protected int id;
    protected delegate void SceneFinishCallback();
    protected SceneFinishCallback callback;
    [SerializeField]
    protected Button.ButtonClickedEvent sceneFinishEvent;
    /// <summary>
    /// Local x that MoveObj moves to when selected. Unselecting returns it to 0, taking time
    /// seconds when tweened.
    /// </summary>
    protected float scroll = -100f;
    protected float time = 1f;

    public virtual void Setup(int index, UnityAction<int> action, object param)
    {
        id = index;
        gameObject.transform.localPosition = Vector3.zero;
        // Clicks pass this row's index to the caller's action.
        ClickObj.onClick.AddListener(() => { action(id); });
    }

    public virtual void ClickAction()
    {

    }

    public virtual void SelectAction(bool isSkip = false)
    {
        // With isSkip, MoveObj snaps into place instead of tweening, and its y and z are kept.
        if (!isSkip)
        {
            iTween.MoveTo(MoveObj, iTween.Hash("x", scroll, "isLocal", true, "time", time));
        }
        else
        {
            Vector3 pos = MoveObj.transform.localPosition;
            pos.x = scroll;
            MoveObj.transform.localPosition = pos;
        }
    }

    public virtual void UnselectAction(bool isSkip = false)
    {
        if (!isSkip)
        {
            iTween.MoveTo(MoveObj, iTween.Hash("x", 0f, "isLocal", true, "time", time));
        }
        else
        {
            Vector3 pos = MoveObj.transform.localPosition;
            pos.x = 0;
            MoveObj.transform.localPosition = pos;
        }
    }

    public virtual void ForceClickAction()
    {

    }

    public virtual void OnDelete()
    {
        iTween.Stop(MoveObj);
    }

    public void ClickActionEnable(bool isEnable)
    {
        ClickObj.interactable = isEnable;
    }

    public void SceneFinish()
    {
        if (callback == null)
        {
            return;
        }

        // Cleared after the call, so a second SceneFinish does nothing.
        callback();
        callback = null;
    }

    protected Sprite GetOpenConditionSprite()
    {
        // Returns null when the caution texture fails to load. Otherwise it crops a fixed 200×32
        // region at pixel (4, 80), measured from the texture's bottom-left.
        if (!IResTextureManager.loadResouce("FrameWork/anim/tex/caution"))
        {
            return null;
        }

        var image_tex = IResTextureManager.getTexture("FrameWork/anim/tex/caution") as Texture2D;
        return Sprite.Create(
            image_tex,
            new Rect(4, 80, 200, 32),
            Vector2.zero);
    }
}
