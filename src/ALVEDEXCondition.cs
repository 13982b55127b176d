using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 利用規約と年齢の確認. connect tells whether the terms and the device's condition were sent to
/// the server; it is kept in GameResourcesRoot.SAVE_FILE_ALVEDEXCondition. PaymentCheck asks
/// before a purchase whether a minor has the consent of a guardian; ALVEDEXConditionAgeDraw shows
/// the terms panel (AgeSystem1).
/// </summary>
public class ALVEDEXCondition
{
    private static bool s_loaded;
    private static bool s_connect;

    public static bool connect
    {
        get
        {
            if (!s_loaded)
            {
                s_loaded = true;
                byte[] data = FileLoader.loadFile3Des(GameResourcesRoot.SAVE_FILE_ALVEDEXCondition);
                s_connect = data != null && Encoding.UTF8.GetString(data) == "1";
            }
            return s_connect;
        }
        set
        {
            s_loaded = true;
            s_connect = value;
        }
    }

    /// <summary>Writes connect to the condition file.</summary>
    public static void saveCoonect()
    {
        FileWriter.fileWriter3Des(Encoding.UTF8.GetBytes(connect ? "1" : "0"), GameResourcesRoot.SAVE_FILE_ALVEDEXCondition);
    }

    /// <summary>Whether one born on birth is 20 or older on now.</summary>
    public static bool ageCheck20(DateTime now, DateTime birth)
    {
        return birth.AddYears(20) <= now;
    }

    /// <summary>
    /// 購入前の確認: a yes/no dialog; yes (ok) lets the purchase go on. It runs by itself (main,
    /// draw, isEnd) or as a GGene object of the screen, which then hears the answer through onExit.
    /// </summary>
    public class PaymentCheck : GGeneObjectInterface
    {
        public delegate void ExitCallback(bool ok);

        public bool ok;
        public ExitCallback onExit;
        private CautionObject m_caution;

        public static PaymentCheck createObject()
        {
            PaymentCheck check = new PaymentCheck();
            check.m_caution = CautionObject.createYesNoObject(
                "未成年の方は、親権者の同意を得てから\n購入してください。\n購入しますか？",
                () => { check.exit(true); },
                () => { check.exit(false); });
            check.m_is_gmenu_on = false;
            return check;
        }

        private void exit(bool answer)
        {
            ok = answer;
            if (onExit != null)
            {
                onExit(answer);
            }
        }

        public override void _main(IResInput input)
        {
            m_caution.main(input);
        }

        public override void _draw()
        {
            m_caution.draw();
        }

        public override bool isEnd()
        {
            return m_caution.isEnd();
        }

        public override bool _isGMenuUpperPriority()
        {
            return true;
        }

        public void onGUI()
        {
        }
    }

    /// <summary>
    /// 利用規約の表示: the terms panel slides in; the back key or a tap beside the panel closes it.
    /// </summary>
    public class ALVEDEXConditionAgeDraw
    {
        public bool end;
        private AgeSystem1 m_age;

        public static ALVEDEXConditionAgeDraw createObject()
        {
            ALVEDEXConditionAgeDraw obj = new ALVEDEXConditionAgeDraw();
            obj.m_age = AgeSystem1.createObject();
            return obj;
        }

        public void main(IResInput input)
        {
            // A flick of the corner menu (G_Menu) closes the panel as the back key does.
            if (input.isBackKey() || MenuScene.m_instance.isFlickMenu() || (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && input.getTouchPos().x < 180f))
            {
                end = true;
                return;
            }
            m_age.update(input);
        }

        public void draw()
        {
            m_age.draw();
        }
    }
}
