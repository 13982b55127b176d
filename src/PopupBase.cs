/*
 * Popup panel component with up to one button per slot in ButtonObj. CreatePopup loads the prefab
 * from Resources, runs Create, and attaches the result under the given parent; Create sets the
 * text, the optional title sprite and which buttons show. UI buttons call Button(index), which
 * runs the callback at that position. Callers poll getEnd after PopupEnd sets the flag, and
 * destroyGameObject hides the panel and destroys only popups made by CreatePopup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class PopupBase : MonoBehaviour {
    public GameObject popupPanel;
    [SerializeField]
    protected Text information;

    [SerializeField]
    protected List<GameObject> ButtonObj;
    protected List<Button> Buttons;
    [SerializeField]
    protected Image TitleImage;
    public delegate void Callback();

    protected bool isEnd = false;

    protected string m_informationText;

    protected List<Callback> ButtonCallback;

    /// <summary>
    /// True only for popups made by CreatePopup; others are hidden but not destroyed.
    /// </summary>
    protected bool isDestory = false;

    public bool getEnd()
    {
        return isEnd;
    }

    /// <summary>
    /// The index is the position in the callback list passed to Create. Null entries keep their
    /// button hidden, so they cannot be pressed from the UI.
    /// </summary>
    public void Button(int index)
    {
        ButtonCallback[index]();
    }

    public static PopupBase CreatePopup(string text, Transform Parent, Sprite image = null, List<Callback> buttons = null)
    {
        var prefab = Resources.Load("Prefabs/Random/PopupBase") as GameObject;
        var obj = Instantiate(prefab);

        var popup = obj.transform.GetComponent<PopupBase>();
        popup.Create(text, image, buttons);

        popup.isDestory = true;

        popup.transform.SetParent(Parent);
        RectTransform rect = popup.gameObject.GetComponent<RectTransform>();
        rect.localScale = Vector3.one;
        rect.anchoredPosition3D = Vector3.zero;
        // Zero scale offset, position and size delta make the popup sit exactly on its anchors
        // within the new parent.
        rect.sizeDelta = Vector2.zero;
        return popup;
    }

    //パネルをセットする
    public PopupBase Create(string text, Sprite image = null, List<Callback> buttons = null)
    {
        m_informationText = text;

        // label
        information.text = m_informationText;

        //ボタン消す
        ButtonObj.ForEach(btn => {
            // Every slot is hidden first, so slots beyond the callback count stay hidden.
            btn.SetActive(false);
        });
        Buttons = new List<Button>();
        ButtonCallback = new List<Callback>();
        //ボタンを再設定
        if (buttons != null)
        {
            buttons.Select((callback,index) =>
            {
                return new { index=index, callback =callback };
            }).ToList().ForEach(btn =>
            {
                // Callbacks beyond the available slots are still added, keeping ButtonCallback
                // aligned with the caller's indices, e.g. three callbacks and two slots give three
                // callbacks but two Buttons.
                if(ButtonObj.Count > btn.index && ButtonObj[btn.index]!=null)
                {
               ButtonObj[btn.index].SetActive(btn.callback != null);
               Buttons.Add(ButtonObj[btn.index].GetComponent<Button>());
                }
                ButtonCallback.Add(btn.callback);
           });
        }

        

        if (TitleImage != null)
        {
            if (image != null)
            {
                TitleImage.gameObject.SetActive(true);
                TitleImage.sprite = image;
                TitleImage.SetNativeSize();

            }
            else
            {
                TitleImage.gameObject.SetActive(false);
                TitleImage.sprite = null;
            }
        }

        // Buttons are made clickable again, then the Setup hook runs and the panel is shown.
        SetButtonActive(true);
        Setup();
        Appear();
        isEnd = false;
        return this;
    }

    protected virtual void SetButtonActive(bool isActive)
    {
        foreach (var button in Buttons)
        {
            if (button != null)
                button.interactable = isActive;

        }
    }

    public virtual void Setup()
    {
    }

    public void PopupEnd()
    {
        isEnd = true;
    }

    public void Appear()
    {
        gameObject.SetActive(true);
    }

    public void destroyGameObject()
    {
        this.gameObject.SetActive(false);//Destroy 時にUpdateが呼ばれる事があるのでとりあえず非アクティブ

        
        if (isDestory)
        {
            Destroy(gameObject);
        }
    }
}
