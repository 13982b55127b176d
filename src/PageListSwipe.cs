/*
 * Turns pointer input into page changes on a list via the PageListPageManager singleton. Update
 * treats a vertical drag longer than 30 pixels as a swipe. Separate up and down button handlers
 * give one page step on a short press, or repeated steps while a press is held. The press flags
 * are shared between the handlers and the LongPressCor coroutine, which decides whether the
 * release still counts as a single click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Page list swipe.
/// </summary>
public class PageListSwipe : MonoBehaviour {

    //リストをフリックさせるためのスワイプ量用変数
    private float pressedY;

    /// <summary>
    /// Set on press start and cleared either by the release or by LongPressCor when the hold turns
    /// into a long press.
    /// </summary>
    private bool isPressingUp;
    private bool isPressingDown;
    private IEnumerator upCor;
    private IEnumerator downCor;
    /// <summary>
    /// Shared by both directions; it tells the release handler to skip its single step and stops
    /// the repeat loop.
    /// </summary>
    private bool isLongPress;

    private void Update()
    {
        //前進のイメージが表示されている場合はスワイプを受け付けない
        if (SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage)
        {
            // pressedY is reset every frame while the front image is shown, so a later release
            // measures only from the last blocked frame.
            pressedY = Input.mousePosition.y;
            return;
        }

        
        //スワイプを検知
        if (Input.GetMouseButtonDown(0)) {
            pressedY = Input.mousePosition.y;
        }else if (Input.GetMouseButtonUp(0)) {
            // Screen y grows upward. For example, a press at 500 and release at 450 gives -50 and
            // goes back a page, a release at 540 gives +40 and goes to the next page, and a
            // release at 520 gives +20 and does nothing.
            if (Input.mousePosition.y - pressedY < -30f) {
                SingletonMonoBehaviour<PageListPageManager>.Instance.OnClickBackPage();
            }
            if (Input.mousePosition.y - pressedY > 30f) {
                SingletonMonoBehaviour<PageListPageManager>.Instance.OnClickNextPage();
            }
        }

        
    }

    public void OnPressStartedUp()
    {
        isPressingUp = true;
        // The IEnumerator is kept so the matching release can stop this exact coroutine.
        upCor = LongPressCor(true);
        StartCoroutine(upCor);
    }

    public void OnPressReleasedUp()
    {
        // A short press steps once; after a long press, the repeats have already moved the page.
        if (!isLongPress)
        {
            SingletonMonoBehaviour<PageListPageManager>.Instance.OnClickBackPage();
        }
        isPressingUp = false;
        isLongPress = false;
        // Stopping the coroutine here cancels a pending 1-second wait so a quick release never
        // triggers repeats.
        StopCoroutine(upCor);
    }

    public void OnPressStartedDown()
    {
        isPressingDown = true;
        downCor = LongPressCor(false);
        StartCoroutine(downCor);
    }

    public void OnPressReleasedDown()
    {
        if (!isLongPress)
        {
            SingletonMonoBehaviour<PageListPageManager>.Instance.OnClickNextPage();
        }
        isPressingDown = false;
        isLongPress = false;
        StopCoroutine(downCor);
    }

    IEnumerator LongPressCor(bool isUp)
    {
        // Waits 1 second, then continues only if the button has not been released.
        yield return new WaitForSeconds(1f);

        if (isUp)
        {
            if (!isPressingUp)
            {
                yield break;
            }
            // Clearing the pressing flag here marks that the hold has turned into a long press.
            isPressingUp = false;
        }
        else
        {
            if (!isPressingDown)
            {
                yield break;
            }
            isPressingDown = false;
        }
        
        isLongPress = true;
        // Steps one page every 0.08 seconds until the release clears isLongPress.
        while (isLongPress)
        {
            yield return new WaitForSeconds(0.08f);

            if (isUp)
            {
                SingletonMonoBehaviour<PageListPageManager>.Instance.OnClickBackPage();
            }
            else
            {
                SingletonMonoBehaviour<PageListPageManager>.Instance.OnClickNextPage();
            }
        }


    }

}
