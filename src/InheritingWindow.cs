/*
 * Shows a menu screen with the player's nickname, password, user ID and security ID, and lets the
 * player go back or open a mail draft that contains those values. On its first network pass,
 * startConnect returns two threads: one made by LocalSaveData and one that fetches the password
 * and security ID. The password thread's success callback stores those two values in static fields
 * that every instance shares. Once both are set, startConnect returns null and no further request
 * is made. Each frame, main handles input first, giving priority to an open caution dialog, and
 * draw renders the background, the values and the buttons.
 */
using System;
using IRes;
using IRes.Math;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class InheritingWindow : MenuScene.MenuSubScene
{
    private MenuScene m_manager;
    /// <summary>
    /// Read from GlobalDatas when the window is constructed. init later strips trailing NUL
    /// characters from it.
    /// </summary>
    private String m_nickname = GlobalDatas.m_userdata.m_userName;
    private String m_id = GlobalDatas.m_userdata.m_userID.ToString();
    /// <summary>
    /// Static, like m_password, so a value fetched once is reused by later instances and blocks
    /// repeat requests.
    /// </summary>
    public static String m_seqID;

    /// <summary>
    /// Index 0 places the return button and index 1 places the mail button, for both sprite and
    /// touch position.
    /// </summary>
    public Vector3[] ButtonPos = 
	{
		new Vector3(630,380,0),
		new Vector3(670,320,0)
	};

    private bool m_connect = false;
    SpriteAnimeObject m_inheritingAnimObj;
    SpriteAnimeObject m_touch_select_anim;

    CautionObject m_caution;
    IResTouchButton m_return = new IResTouchButton();
    IResTouchButton m_mail = new IResTouchButton();

    public InheritingWindow(MenuScene scene) { m_manager = scene; }
    public InheritingWindow() { m_manager = null; }

    /** 引き続きパスワード表示 */
    public static String m_password = null;

    /** 接続中 */
    public override bool isConnect()
    {
        return false;
    }

    public override bool isDrawEN()
    {
        return false;
    }
    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        dni = 0;
        m_inheritingAnimObj = new SpriteAnimeObject();
        // Plays sequence 20 of the shared frame animation as the window's body. draw advances it
        // every frame.
        m_inheritingAnimObj.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_inheritingAnimObj.ChangeSeq(20);
        m_inheritingAnimObj.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_inheritingAnimObj.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
        m_inheritingAnimObj.Update();

        SpriteAnimeObject returnSprite = new SpriteAnimeObject();
        returnSprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        returnSprite.ChangeSeq(4);
        returnSprite.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        returnSprite.m_pos = ButtonPos[0];
        returnSprite.Update();
        m_return.Height = 80;
        m_return.Width = 80;
        // The return button swaps between sprite indexes 4 and 5 depending on whether it is
        // touched.
        m_return.setSpriteAnime(returnSprite, 0, 0);
        m_return.noTouchIndex = 4;
        m_return.onTouchIndex = 5;
        m_return.Pos = ButtonPos[0];
        m_return.m_touchSe = 3;

        // The field initializer already created a button, and this replaces it with a fresh one
        // each time init runs.
        m_mail = new IResTouchButton();
        SpriteAnimeObject mailSprite = new SpriteAnimeObject();
        mailSprite.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        mailSprite.ChangeSeq(23);
        mailSprite.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        mailSprite.m_pos = ButtonPos[1];
        mailSprite.Update();
        m_mail.setSpriteAnime(mailSprite, 0.5f, 0.5f);
        m_mail.Text = "";
        m_mail.Height = 80;
        m_mail.Width = 80;
        m_mail.noTouchIndex = 23;
        m_mail.onTouchIndex = 19;
        m_mail.Pos = ButtonPos[1];
        m_mail.m_touchSe = 4;

        // Trailing '\0' characters would otherwise be drawn on screen and escaped into the mail
        // body.
        m_nickname = m_nickname.TrimEnd('\0');
    }

    public override void main(IResInput input)
    {
        // While m_connect is true, all input is ignored.
        if (m_connect)
        {
            return;
        }

        // モーダルダイアログがあると処理を中断
        if (m_caution != null)
        {
            // The open dialog receives input exclusively. Its close callback clears m_caution,
            // which brings back normal handling on the next frame.
            m_caution.main(input);
            return;
        }

        // The on-screen return button and the device back key both pop one scene through the
        // manager.
        if (m_return.isTouchUp(input) || input.isBackKey())
        {
            m_manager.popScene(1);
            return;
        }

        if (m_mail.isTouchUp(input))
        {
            string mailAddress = "";
            string emailSubject = "「引き継ぎ情報のお知らせ」";
            string emailBody = "SD%e3%82%ac%e3%83%b3%e3%83%80%e3%83%a0GGENERATION%20FRONTIER%e3%82%88%e3%82%8a%e3%81%8a%e7%9f%a5%e3%82%89%e3%81%9b%e3%81%a7%e3%81%99%e3%80%82%0a%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e7%99%bb%e9%8c%b2%e5%86%85%e5%ae%b9%e3%81%af%e4%bb%a5%e4%b8%8b%e3%81%ae%e9%80%9a%e3%82%8a%e3%81%a7%e3%81%99%e3%80%82%0a%e5%88%a5%e3%81%ae%e7%ab%af%e6%9c%ab%e3%81%a7%e5%85%a5%e3%82%8b%e9%9a%9b%e3%81%ab%e5%be%a1%e5%88%a9%e7%94%a8%e3%81%8f%e3%81%a0%e3%81%95%e3%81%84%e3%80%82%0a%0a%e3%83%8b%e3%83%83%e3%82%af%e3%83%8d%e3%83%bc%e3%83%a0%ef%bc%9a" + WWW.EscapeURL(m_nickname)
                + "%0a%e3%83%91%e3%82%b9%e3%83%af%e3%83%bc%e3%83%89%ef%bc%9a" + WWW.EscapeURL(m_password)
                + "%0a%ef%bc%a9%ef%bc%a4%ef%bc%9a" + WWW.EscapeURL(m_id)
                + "%0a%e3%82%bb%e3%82%ad%e3%83%a5%e3%83%aa%e3%83%86%e3%82%a3ID%ef%bc%9a" + WWW.EscapeURL(m_seqID)
                + "%0a%0a%e3%81%93%e3%82%8c%e3%82%89%e3%81%ae%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e6%83%85%e5%a0%b1%e3%81%af%e3%80%81%e3%83%ad%e3%82%b0%e3%82%a4%e3%83%b3%e6%99%82%e3%81%ab%e5%bf%85%e8%a6%81%e3%81%aa%e6%83%85%e5%a0%b1%e3%81%a7%e3%81%99%e3%80%82%0a%e7%b5%b6%e5%af%be%e3%81%ab%e5%bf%98%e3%82%8c%e3%81%aa%e3%81%84%e3%82%88%e3%81%86%e3%81%ab%e3%81%8a%e9%a1%98%e3%81%84%e8%87%b4%e3%81%97%e3%81%be%e3%81%99%e3%80%82";
            // Hands the mailto URL to the platform, which opens whatever mail handler is
            // registered.
            Application.OpenURL("mailto:" + mailAddress + "?subject=" + emailSubject + "&body=" + emailBody);
            return;
        }
    }

    public override void draw()
    {
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0, 0, 720, 480,
            10.0f, Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1);

        if (m_inheritingAnimObj != null)
        {
            m_inheritingAnimObj.Update();
            m_inheritingAnimObj.Draw();
        }
        // The four values are centred at x 360 in rows 80 pixels apart (y 130, 210, 290, 370).
        IRes2DManager.drawText(m_nickname, 360, 130, -1, Color.black, 14, 14, TextAnchor.MiddleCenter);
        IRes2DManager.drawText(m_password, 360, 210, -1, Color.black, 14, 14, TextAnchor.MiddleCenter);
        IRes2DManager.drawText(m_id, 360, 290, -1, Color.black, 14, 14, TextAnchor.MiddleCenter);
        IRes2DManager.drawText(m_seqID, 360, 370, -1, Color.black, 14, 14, TextAnchor.MiddleCenter);

        m_mail.draw();

        if (m_return != null)
        {
            m_return.draw();
        }

        if (m_caution != null)
        {
            m_caution.draw();
        }
    }

    public override void popFunc()
    {
        // Runs when this scene is popped and clears the locally saved value that
        // createPasswordThread sends with its request.
        LocalSaveData.deleteTicketID();
    }

    public delegate void CallBack();

    /// <summary>
    /// 注意喚起ダイアログを設定
    /// </summary>
    public void setCautionSingle(String text)
    {
        IResFontSystem.IResStringData[] guide = {
			GameParameter.T(text, 1.0f, Color.red)
		};
        // Creates a check-box dialog showing the text in red. Its callback removes the dialog when
        // it closes.
        m_caution = CautionObject.createCheckBoxObject(delegate()
        {
            m_caution = null;
        }, guide);
    }

    public override NetworkThreadObject[] startConnect()
    {
        if (m_password != null && m_seqID != null)
        {
            return null;
        }
        // Two threads are returned: the first is created by LocalSaveData and the second fetches
        // the password.
        return new NetworkThreadObject[] { 
            LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_INHERITING),
            createPasswordThread(NetworkSetting.IS_DUMMY_CONNECT_INHERITING)
        };
    }

    private NetworkThreadObject createPasswordThread(bool dummy = true)
    {
        if (m_password != null && m_seqID != null)
        {
            return null;
        }

        // The request is built inside a lambda, so the user, term and ticket IDs are read when the
        // thread invokes it, not when this method runs.
        return new NetworkThreadObject(
            () => { return new get_app_version_fot_android_Q() { user_id = LocalSaveData.getUserID(), term_id = LocalSaveData.getTermID(), ticket_id = LocalSaveData.getTicketID() }; },
            m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
            {
                // A null response leaves the stored password and security ID unchanged, so the
                // next startConnect tries again.
                if (r == null)
                {
                    return;
                }

                get_app_version_fot_android_R data = (get_app_version_fot_android_R)r;
                m_password = data.password;
                m_seqID = data.sec_id;
                // After a successful fetch the saved ID is deleted, just as popFunc does.
                LocalSaveData.deleteTicketID();
            }),
            m_manager.createErrorCall(delegate() { }),
            dummy);
    }
}
