/*
 * Runs the sell-confirmation screen for option parts ("OP") or for an item stack, for one entry or
 * a whole list, inside a menu scene. The constructors choose the mode through m_desposalIndex,
 * init builds the detail panel, and each frame main drives mainFunc, a state machine on dni. That
 * machine shows a yes/no prompt, then calls endSave. endSave either applies the sale locally in
 * dummy-connect mode or starts ticket and disposal network threads. The disposal threads'
 * callbacks move the machine to state 15 or 99. State 15 changes the shared GlobalDatas.m_userdata
 * (capital, parts, item counts) and writes logs. A slide animation on m_basePos follows, then a
 * result dialog, the registered callback and popping back out of the scene.
 */
using System.Collections.Generic;
using UnityEngine;

using IRes;

/// <summary>
/// 売却確認シーン
/// </summary>
class DisposalWindow : MenuScene.MenuSubScene
{
    /// <summary>
    /// Link target for the slide animation: the animation manager pushes the animated value here,
    /// and mainFunc reads m_pos every frame to offset the detail panel.
    /// </summary>
    public class TransObject : IResAnimetionObject.IResAnimObjLinkInterface
    {
        public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3();

        public TransObject()
        {
        }

        public void updateAnim(IResAnimetionObject obj)
        {
            // Copies the vector at index 0 of the linked animation object; mainFunc adds its x, y
            // and z to the panel's base position (90, 80, 0).
            m_pos = obj.getIResVector3(0);
        }
    }

    /// <summary>
    /// Owning menu scene, used to pop this scene, to build network success and error callbacks and
    /// to start network connections.
    /// </summary>
    MenuScene m_manager = null;

    TYPE m_type = TYPE.OP;

    // op
    List<OpObject> m_opobj_keep = new List<OpObject>();

    // item
    ItemData m_itemData = new ItemData();

    // 共通
    OpItemDetaileObject m_opItemDetaileObj = null;

    /// <summary>
    /// Holds the animation objects added by setAnimetionObject_pos; states 1, 20 and 21 advance it,
    /// and states 20 and 21 wait on isAllEnd.
    /// </summary>
    IResAnimObjManager m_animManager = new IResAnimObjManager();

    /// <summary>
    /// Receives the animated offset; it stays at the origin until a slide is started.
    /// </summary>
    TransObject m_basePos = new TransObject();

    /// <summary>
    /// Mode selector: -1 is a list sale, -2 is a list sale where the constructor dropped some
    /// parts, and 0 or more is the index of the single part in m_opobj_keep. In item mode, -1 is
    /// the whole stack and any other value is one unit.
    /// </summary>
    short m_desposalIndex = -1; // 0〜

    public enum TYPE
    {
        OP,
        ITEM,
    }

    /// <summary>
    /// Signature of the completion callback; Call passes it m_desposalIndex.
    /// </summary>
    public delegate void Callback(short index);

    delegate void CallMain();

    /// <summary>
    /// Current per-frame logic; init first sets a one-shot lambda here, which then hands over to
    /// mainFunc.
    /// </summary>
    CallMain m_main = null;

    CallMain m_draw = null;

    /// <summary>
    /// Active dialog. setCaution's yes and no handlers clear it, so state 1 stops forwarding input
    /// once the user answers.
    /// </summary>
    CautionObject m_caution = null;

    /// <summary>
    /// Input of the current frame, stored by main so that mainFunc, the dialog and the detail panel
    /// all read the same value.
    /// </summary>
    protected IResInput m_input = null;

    /// <summary>
    /// Completion callback set through setCallBack; it may be null, and Call then does nothing.
    /// </summary>
    public Callback m_callId = null;

    // constructor ---
    public DisposalWindow(MenuScene scene, TYPE type, List<OpObject> opobj, short index = -1)
    {
        // OP constructor. m_itemData is cleared, so only the OP branches may run for this
        // instance.
        m_manager = scene;

        m_type = type;

        m_itemData = null;

        m_desposalIndex = index;
        // List mode: each part for which forceCheck(serverId, -1) returns false is kept for sale,
        // and the rest are skipped. For example, with 5 parts of which 2 return true, 3 are kept
        // and the index becomes -2.
        if (index == -1)
        {
            int count_for_disposal = 0;
            for (int i = 0; i < opobj.Count; ++i)
            {
                if (GlobalDatas.m_userdata.forceCheck(opobj[i].getSeverItemID(), -1) == false)
                {
                    m_opobj_keep.Add(opobj[i]);
                }
                else
                {
                    ++count_for_disposal;
                }
            }

            if (count_for_disposal > 0)
            {
                m_desposalIndex = -2;
            }
        }
        else
        {
            // Single mode keeps the caller's list object itself, because m_desposalIndex indexes
            // into it.
            m_opobj_keep = opobj;
        }
    }

    /// <summary>
    /// Item constructor. m_opobj_keep is null, so every OP-only path must stay unreachable for this
    /// instance.
    /// </summary>
    public DisposalWindow(MenuScene scene, TYPE type, ItemData itemdata, short index = -1)
    {
        m_manager = scene;

        m_type = type;

        m_opobj_keep = null;

        m_itemData = itemdata;

        m_desposalIndex = index;
    }

    public override void init()
    {
        initFunc();
    }

    void initFunc()
    {
        // Starting at state 0 makes the first mainFunc run build the confirmation prompt.
        dni = 0;

        m_opItemDetaileObj = new OpItemDetaileObject();

        // Values other than -1 and -2 select the single-entry panel. The OP single panel gets the
        // chosen part's server item id; the item panel gets 1 for a single unit and -1 for the
        // list.
        if (m_desposalIndex != -1 &&
            m_desposalIndex != -2) // 単体
        {
            if (m_type == TYPE.OP)
            {
                m_opItemDetaileObj = OpItemDetaileObject.createObject(
                    OpItemDetaileObject.DetaileType.OP_DETAILE,
                    m_opobj_keep[m_desposalIndex].getSeverItemID(), m_opobj_keep, 0);
            }
            else
            {
                m_opItemDetaileObj = OpItemDetaileObject.createObject(
                    OpItemDetaileObject.DetaileType.ITEM_DETAILE,
                    1, m_itemData, 0);
            }
        }
        else // リスト
        {
            if (m_type == TYPE.OP)
            {
                m_opItemDetaileObj = OpItemDetaileObject.createObject(
                    OpItemDetaileObject.DetaileType.OP_LIST,
                    "-1", m_opobj_keep, 0);
            }
            else
            {
                m_opItemDetaileObj = OpItemDetaileObject.createObject(
                    OpItemDetaileObject.DetaileType.ITEM_LIST,
                    -1, m_itemData, 0);
            }
        }

        // Base panel position; mainFunc recomputes it each frame as this base plus the animated
        // offset.
        m_opItemDetaileObj.m_pos = new Vector3(90f, 80f, 0f);

        // main delegate 設定
        m_main = () =>
{
    // The first main call only installs mainFunc, so state 0 runs one frame after init.
    m_main = mainFunc;
};

        // Drawing is bound at once, so draw works before the first mainFunc frame.
        m_draw = drawFunc;
    }

    public override void main(IResInput input)
    {
        // Stored before dispatching because mainFunc, the dialog and the panel read m_input rather
        // than a parameter.
        m_input = input;

        if (m_main != null)
        {
            m_main();
        }
    }

    void mainFunc()
    {
        // Flow: 0 builds the prompt and goes to 1; 1 waits for yes (10) or no (11). 10 calls
        // endSave. 15 applies the sale and goes to 20. 20 waits for the slide, shows the result
        // and goes to 1. The result's check sets 21, which waits, calls back and goes to 99, where
        // the scene pops. Other values, such as 100, only keep the panel running.
        switch (dni)
        {
            case 0:
                {
                    // The prompt shows the panel's sale price, the current capital and the capital
                    // after the sale, kept between 0 and 999999999 by CLAMP. For example,
                    // 999999000 + 5000 displays 999999999.
                    IResFontSystem.IResStringData[] contents = new IResFontSystem.IResStringData[]
                    {
                        GameParameter.T(m_opItemDetaileObj.m_capital +"CAPITALで、売却しますか？\n", 1f, Color.black),
                        GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.blue),
                        GameParameter.T("CAPITAL → ", 1f, Color.black),
                        GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, (GlobalDatas.m_userdata.m_capital+m_opItemDetaileObj.m_capital)).ToString(), 1f, Color.red),
                        GameParameter.T("CAPITAL", 1f, Color.black)
                    };

                    setCaution(contents);

                    dni = 1;
                }
                break;

            case 1:
                // Keeps the animation advancing while the dialog is open, so the slide has
                // finished by the time state 20's result dialog hands back control here.
                m_animManager.update();

                // m_caution becomes null once yes or no is chosen, and dni has already been
                // changed by then.
                if (m_caution != null)
                {
                    m_caution.main(m_input);
                }
                break;

            case 10: // 演出
                // 100 has no case, so mainFunc idles while the network runs. It is set before
                // endSave so that the dummy path's assignment of 20 inside endSave takes effect.
                dni = 100;

                endSave();
                break;

            case 11: // やめる
                // Declining skips the sale and goes straight to the pop logic in 99.
                dni = 99;
                break;

            // 単体
            case 15:
                // Reached from the disposal threads' success callbacks, after the server has
                // answered with success == 1.
                if (m_desposalIndex != -1 &&
                    m_desposalIndex != -2) // 単体
                {
                    if (m_type == TYPE.OP)
                    {
                        // disposal ---
                        // log
                        LogManager.setLog(LogManager.TYPE.OP,
                            m_opItemDetaileObj.m_opobj.getID(),
                            0, 0,
                            GameParameter.getTimeNow_string());
                        // The log is saved right after each entry is set.
                        LogManager.save_file(LogManager.TYPE.OP);

                        // user
                        GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_opobj.getDisposal();
                        // Capital is held between 0 and 999999999 after every addition.
                        GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
                        // Removes the part's save data, found by its server item id, from the
                        // user's part list.
                        GlobalDatas.m_userdata.m_ops.Remove(
                            GlobalDatas.m_userdata.searchItemIDOpSaveData(m_opItemDetaileObj.m_opobj.getSeverItemID()));

                        // Slides m_basePos from the origin to x = -900 over 10 frames; state 20
                        // waits for the slide to finish.
                        setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0); // end_flame横で止まるように
                        dni = 20;
                    }
                    else
                    {
                        LogManager.setLog(LogManager.TYPE.ITEM,
                            m_opItemDetaileObj.m_itemData.id,
                            0, 0,
                            GameParameter.getTimeNow_string());
                        LogManager.save_file(LogManager.TYPE.ITEM);

                        GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_capital;
                        GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);

                        // Finds the panel's item in the user's item list; the result is -1 when it
                        // is missing, and then no count changes.
                        int index = System.Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray(), m_opItemDetaileObj.m_itemData);

                        if (index != -1)
                        {
                            // A single sale removes exactly one unit from the stack.
                            --(GlobalDatas.m_userdata.m_items[index].m_num);
                        }

                        setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0); // end_flame横で止まるように
                        dni = 20;
                    }
                }
                else
                {
                    if (m_type == TYPE.OP) // リスト
                    {
                        // Each kept part gets its own log entry, adds its own sale value to
                        // capital (clamped each time) and has its save data removed.
                        for (int i = 0; i < m_opobj_keep.Count; ++i)
                        {
                            // disposal ---
                            // log
                            LogManager.setLog(LogManager.TYPE.OP,
                                m_opobj_keep[i].getID(),
                                0, 0,
                                GameParameter.getTimeNow_string());
                            LogManager.save_file(LogManager.TYPE.OP);

                            // user
                            GlobalDatas.m_userdata.m_capital += m_opobj_keep[i].getDisposal();
                            GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
                            GlobalDatas.m_userdata.m_ops.Remove(m_opobj_keep[i].getSaveData());
                        }

                        LogManager.save_file(LogManager.TYPE.OP);

                        setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0); // end_flame横で止まるように
                        dni = 20;
                    }
                    else
                    {
                        // One log line is written per unit in the stack, but capital rises once by
                        // the panel's total m_capital.
                        for (int i = 0; i < m_opItemDetaileObj.m_itemData.m_num; ++i)
                        {
                            // log
                            LogManager.setLog(LogManager.TYPE.ITEM,
                                m_opItemDetaileObj.m_itemData.id,
                                0, 0,
                                GameParameter.getTimeNow_string());
                        }

                        LogManager.save_file(LogManager.TYPE.ITEM);

                        GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_capital;
                        GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);

                        int index = System.Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray(), m_opItemDetaileObj.m_itemData);

                        if (index != -1)
                        {
                            // A list sale empties the stack by setting its count to 0; the entry
                            // itself stays in the list.
                            GlobalDatas.m_userdata.m_items[index].m_num = 0;
                        }

                        setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0); // end_flame横で止まるように
                        dni = 20;
                    }
                }

                // Every branch ends in state 20, so the slide wait follows any sale.
                dni = 20;
                break;

            case 20:
                // Waits each frame until every animation object in the manager has finished.
                m_animManager.update();

                if (m_animManager.isAllEnd() == false)
                {
                    break;
                }

                // The result dialog shows the updated capital; its check handler moves to 21.
                setCautionSingleCapital();

                dni = 1;
                break;

            case 21:
                m_animManager.update();

                if (m_animManager.isAllEnd() == false)
                {
                    break;
                }

                // Hands m_desposalIndex to the registered callback once the result has been
                // acknowledged.
                Call(); // 再読込

                dni = 99;
                break;

            case 99:
                // For OP, list mode (-1) or an empty kept list pops two scenes, and other cases
                // pop one. A -2 list with parts left pops one. Item mode always pops one.
                if (m_type == TYPE.OP)
                {
                    if (m_desposalIndex == -1 || // リスト
                        m_opobj_keep.Count == 0) // 全て消去
                    {
                        m_manager.popScene(2);
                    }
                    else // 単体
                    {
                        m_manager.popScene();
                    }
                }
                else
                {
                    m_manager.popScene();
                }
                break;

            default:
                break;
        }

        // Panel x = 90 + offset.x and y = 80 + offset.y; when the slide ends at -900, x is -810.
        // The panel is also run with this frame's input.
        if (m_opItemDetaileObj != null)
        {
            m_opItemDetaileObj.m_pos = new Vector3(90f + m_basePos.m_pos.x, 80f+ m_basePos.m_pos.y, m_basePos.m_pos.z);
            m_opItemDetaileObj.exec(m_input);
        }
    }

    /// <summary>
    /// No fixed-step work is needed; all logic runs in main.
    /// </summary>
    public override void fiexdMain()
    {
    }

    public override void draw()
    {
        if (m_draw != null)
        {
            m_draw();
        }
    }

    /// <summary>
    /// Draws the background first, then the dialog, then the detail panel, each only when present.
    /// </summary>
    void drawFunc()
    {
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_list.png", 0, 0, 720, 480, 10, IRes.Math.Matrix44.createTranslate(0, 0, 0),
            0.5f, 0.5f, 0.5f, 1, 0f, 0f, 1, 1);

        if (m_caution != null)
        {
            m_caution.draw();
        }

        if (m_opItemDetaileObj != null)
        {
            m_opItemDetaileObj.draw(true);
        }
    }

    public override void restart()
    {

    }

    public override void exit()
    {
    }

    /// <summary>
    /// Returns false for this scene.
    /// </summary>
    public override bool isDrawEN()
    {
        return false;
    }

    /// <summary>
    /// Returns false for this scene.
    /// </summary>
    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// Replaces any earlier callback; only one callback is kept.
    /// </summary>
    public void setCallBack(Callback call)
    {
        m_callId = call;
    }

    /// <summary>
    /// Does nothing if no callback was registered.
    /// </summary>
    public void Call()
    {
        if (m_callId != null)
        {
            m_callId(m_desposalIndex);
        }
    }

    /// <summary>
    /// Yes sets state 10 and no sets state 11. Both handlers clear m_caution so the dialog stops
    /// receiving input.
    /// </summary>
    public void setCaution(IResFontSystem.IResStringData[] message, string capital = "")
    {
        m_caution = CautionObject.createYesNoObject(
            () =>
            {
                dni = 10;
                m_caution = null;
            },
            () =>
            {
                dni = 11;
                m_caution = null;
            },
        message);
    }

    /// <summary>
    /// Result dialog with a single check. Its handler only sets 21, so the dialog stays assigned
    /// and is still drawn while state 21 waits.
    /// </summary>
    public void setCautionSingleCapital()
    {
        IResFontSystem.IResStringData[] message = new IResFontSystem.IResStringData[] 
        {
            GameParameter.T("売却しました。\n",1f,Color.black),
            GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f,Color.red),
            GameParameter.T("CAPITAL",1f,Color.black),
        };

        m_caution = CautionObject.createCheckBoxObject(
            () =>
            {
                dni = 21;
            },
            message);
    }

    /// <summary>
    /// Builds a non-looping animation that starts at (px, py, pz) and has one translation key
    /// reaching (ex, ey, ez) at the given frame. It is linked to m_basePos and then added to the
    /// manager. Each call adds another object, and isAllEnd waits for all of them.
    /// </summary>
    void setAnimetionObject_pos(float px, float py, float pz,
        int frame, float ex, float ey, float ez)
    {
        IResAnimetionObject dobj = new IResAnimetionObject(
            new IRes.Math.Vector4(px, py, pz, 1f),
            new IRes.Math.Vector4(0f, 0f, 0f, 0f),
            new IRes.Math.Vector4(1f, 1f, 1f, 1f),
            new IRes.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));

        dobj.addTransAnim(new IResAnimetionObject.KeyState(
            frame, new IRes.Math.Vector4(ex, ey, ez, 0f)));

        // Linking makes the manager push the animated vector into m_basePos through updateAnim.
        dobj.m_linkObject = m_basePos;
        dobj.isLoop = false;

        m_animManager.addObject(new IResAnimObjManager.ListObject(dobj, true));
        // linkUpdate is called after adding so the new object is linked in the manager.
        m_animManager.linkUpdate();
    }

    void endSave()
    {
        // Dummy-connect mode applies the sale locally and skips state 15, so it writes no logs. It
        // calls the callback before the slide rather than in state 21.
        if (NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST)
        {
            if (m_desposalIndex != -1 &&
                    m_desposalIndex != -2) // 単体
            {
                if (m_type == TYPE.OP)
                {
                    // disposal ---
                    // user
                    GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_opobj.getDisposal();
                    GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
                    GlobalDatas.m_userdata.m_ops.Remove(
                        GlobalDatas.m_userdata.searchItemIDOpSaveData(m_opItemDetaileObj.m_opobj.getSeverItemID()));

                    // In this path the callback runs as soon as the data changes, before the slide
                    // and the result dialog.
                    Call();
                    setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0); // end_flame横で止まるように
                    dni = 20;
                }
                else
                {
                    GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_capital;
                    GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);

                    int index = System.Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray(), m_opItemDetaileObj.m_itemData);

                    if (index != -1)
                    {
                        --(GlobalDatas.m_userdata.m_items[index].m_num);
                    }

                    Call();
                    setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0); // end_flame横で止まるように
                    dni = 20;
                }
            }
            else
            {
                // List OP sale: it sums each kept part's value, clamping after each addition, and
                // removes each part's save data.
                if (m_type == TYPE.OP) // リスト
                {
                    for (int i = 0; i < m_opobj_keep.Count; ++i)
                    {
                        GlobalDatas.m_userdata.m_capital += m_opobj_keep[i].getDisposal();
                        GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
                        GlobalDatas.m_userdata.m_ops.Remove(m_opobj_keep[i].getSaveData());
                    }

                    Call();
                    setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0); // end_flame横で止まるように
                    dni = 20;
                }
                else // item リスト
                {
                    // Item list sale: it adds the panel's total price once and zeroes the stack
                    // count when the item is found.
                    GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_capital;
                    GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);

                    int index = System.Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray(), m_opItemDetaileObj.m_itemData);

                    if (index != -1)
                    {
                        GlobalDatas.m_userdata.m_items[index].m_num = 0;
                    }

                    Call();
                    setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0); // end_flame横で止まるように
                    dni = 20;
                }
            }

            // The network request below is skipped entirely in dummy mode.
            return;
        }

        if (m_type == TYPE.OP)
        {
            // Starts the ticket thread and then the part disposal thread, in that array order. The
            // ticket thread's callback sets state 99.
            m_manager.connectStart(
                new NetworkThreadObject[]
            {
            LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
                new LocalSaveData.Callback(
                () =>
                {
                    dni = 99;
                }
                ),
                false, string.Empty),

            createDisposelOpThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST)
            }
                );
        }
        else
        {
            // The same sequence for items, with the item disposal thread second.
            m_manager.connectStart(
                new NetworkThreadObject[]
            {
                    LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
                new LocalSaveData.Callback(
                () =>
                {
                    dni = 99;
                }
                ),
                false, string.Empty),

            createDisposelItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST)
            }
                );
        }
    }
    /// <summary>
    /// Builds a request for the user's data on the chosen parts (one server id, or every kept
    /// part). On success it merges each returned part into the matching local save data through
    /// OpData.comparing. Errors are ignored.
    /// </summary>
    NetworkThreadObject createLoadOpThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        if (m_desposalIndex != -1 &&
            m_desposalIndex != -2) // 単体
        {
            ids.Add(m_opobj_keep[m_desposalIndex].getSeverItemID());
        }
        else
        {
            for (int i = 0; i < m_opobj_keep.Count; ++i)
            {
                ids.Add(m_opobj_keep[i].getSeverItemID());
            }
        }

        return new NetworkThreadObject(
        new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.load_option_part_list_Q child = new PrilaLio.GameConnectProt.load_option_part_list_Q(); // create packet data.

            // entry
            child.user_id = (int)GlobalDatas.m_userdata.m_userID;
            // The id count is sent as a short.
            child.num = (short)ids.Count;
            child.user_item_ids = ids.ToArray();

            return child;
        }
            ),
            m_manager.createSuccessCall(
            new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                // A null response leaves local data unchanged.
                if (r == null)
                {
                    return;
                }

                PrilaLio.GameConnectProt.load_option_part_list_R ret = (PrilaLio.GameConnectProt.load_option_part_list_R)r;

                for (int i = 0; i < ret.num; ++i)
                {
                    OpData opdataNetwork = OpData.createObject(ret.option_part_array[i]);

                    OpData opdataLocal = GlobalDatas.m_userdata.searchItemIDOpSaveData(opdataNetwork.item_id);

                    OpData.comparing(ref opdataLocal, ref opdataNetwork);
                }
            })
            ),
            m_manager.createErrorCall(
            new MenuScene.addCallback(
            () =>
            {
            }
                )
                ),
                dummy,200
            );
    }

    /// <summary>
    /// Same selection as createLoadOpThread but by master ID. Each returned master record is merged
    /// into the matching DataBaseOptionParts entry through comp.
    /// </summary>
    NetworkThreadObject createLoadMasterOpThread(bool dummy = true)
    {
        List<int> ids = new List<int>();
        if (m_desposalIndex != -1 &&
            m_desposalIndex != -2) // 単体
        {
            ids.Add(m_opobj_keep[m_desposalIndex].getID());
        }
        else
        {
            for (int i = 0; i < m_opobj_keep.Count; ++i)
            {
                ids.Add(m_opobj_keep[i].getID());
            }
        }

        return new NetworkThreadObject(
        new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.get_master_option_part_Q child = new PrilaLio.GameConnectProt.get_master_option_part_Q(); // create packet data.

            // entry
            child.num = (short)ids.Count;
            child.id_array = ids.ToArray();

            return child;
        }
            ),
            m_manager.createSuccessCall(
            new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }

                PrilaLio.GameConnectProt.get_master_option_part_R ret = (PrilaLio.GameConnectProt.get_master_option_part_R)r;

                for (int i = 0; i < ret.num; ++i)
                {
                    DataBaseOptionParts.OptionPartsInfo info =
                        DataBaseOptionParts.OptionPartsInfo.createObject(ret.option_part_master[i]);

                    DataBaseOptionParts.OptionPartsInfo.comp(
                        DataBaseOptionParts.searchIDInfo(info.ID), info
                        );
                }
            })
            ),
            m_manager.createErrorCall(
            new MenuScene.addCallback(
            () =>
            {
            }
                )
                ),
                dummy, 200
            );
    }


    /// <summary>
    /// Collects the server ids and the total sale value when the thread is created. For example,
    /// parts worth 100, 200 and 300 give num 3 and capital 600. On success with success == 1, it
    /// deletes the ticket and moves to state 15. A null response or another value goes to 99 and
    /// keeps the ticket. A network error deletes the ticket and goes to 99.
    /// </summary>
    NetworkThreadObject createDisposelOpThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        int capital = 0;
        if (m_desposalIndex != -1 &&
            m_desposalIndex != -2) // 単体
        {
            ids.Add(m_opobj_keep[m_desposalIndex].getSeverItemID());
            capital = m_opobj_keep[m_desposalIndex].getDisposal();
        }
        else
        {
            for (int i = 0; i < m_opobj_keep.Count; ++i)
            {
                ids.Add(m_opobj_keep[i].getSeverItemID());
                capital += m_opobj_keep[i].getDisposal();
            }
        }

        return new NetworkThreadObject(
        new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.disposal_option_part_Q child = new PrilaLio.GameConnectProt.disposal_option_part_Q(); // create packet data.

            // entry
            child.user_id = (int)GlobalDatas.m_userdata.m_userID;
            // The ticket id is read when the setup lambda runs, not when this thread object is
            // created.
            child.ticket_id = LocalSaveData.getTicketID();
            child.num = (short)ids.Count;
            child.disposal_list = ids.ToArray();

            child.capital = capital;

            return child;
        }
            ),
            m_manager.createSuccessCall(
            new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                if (r == null)
                {
                    dni = 99; // 戻る
                    return;
                }

                PrilaLio.GameConnectProt.disposal_option_part_R ret = (PrilaLio.GameConnectProt.disposal_option_part_R)r;

                if (ret.success != 1)
                {
                    // 処理失敗
                    dni = 99; // 戻る
                    return ;
                }
                // The ticket is deleted only after the server has accepted the sale.
                LocalSaveData.deleteTicketID();

                dni = 15;
            })
            ),
            m_manager.createErrorCall(
            new MenuScene.addCallback(
            () =>
            {
                LocalSaveData.deleteTicketID();
                dni = 99; // 戻る
            }
                )
                ),
                dummy, 200
            );
    }
    
    /// <summary>
    /// Item mode tells only -1 apart from other values. A single sale sends the item id once; a
    /// list sends it m_num times, so a stack of 3 sends ["id", "id", "id"]. Returned items are
    /// merged into local save data.
    /// </summary>
    NetworkThreadObject createLoadItemThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        if (m_desposalIndex != -1) // 単体
        {
            ids.Add(m_itemData.id.ToString());
        }
        else
        {
            for (int i = 0; i < m_itemData.m_num; ++i)
            {
                ids.Add(m_itemData.id.ToString());
            }
        }

        return new NetworkThreadObject(
        new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.load_item_list_Q child = new PrilaLio.GameConnectProt.load_item_list_Q(); // create packet data.

            // entry
            child.user_id = (int)GlobalDatas.m_userdata.m_userID;
            child.num = (short)ids.Count;
            child.user_item_ids = ids.ToArray();

            return child;
        }
            ),
            m_manager.createSuccessCall(
            new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }

                PrilaLio.GameConnectProt.load_item_list_R ret = (PrilaLio.GameConnectProt.load_item_list_R)r;

                for (int i = 0; i < ret.num; ++i)
                {
                    ItemData itemdataNetwork = ItemData.createObject(ret.item_array[i]);

                    ItemData itemdataLocal = GlobalDatas.m_userdata.searchItemIDItemSaveData(itemdataNetwork.id);

                    ItemData.comparing(ref itemdataLocal, ref itemdataNetwork);
                }
            })
            ),
            m_manager.createErrorCall(
            new MenuScene.addCallback(
            () =>
            {
            }
                )
                ),
                dummy, 200
            );
    }

    /// <summary>
    /// Same id selection as createLoadItemThread, sent as integers. Returned master records are
    /// merged into DataBaseItem entries through comp.
    /// </summary>
    NetworkThreadObject createLoadMasterItemThread(bool dummy = true)
    {
        List<int> ids = new List<int>();
        if (m_desposalIndex != -1) // 単体
        {
            ids.Add(m_itemData.id);
        }
        else
        {
            for (int i = 0; i < m_itemData.m_num; ++i)
            {
                ids.Add(m_itemData.id);
            }
        }

        return new NetworkThreadObject(
        new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.get_master_item_Q child = new PrilaLio.GameConnectProt.get_master_item_Q(); // create packet data.

            // entry
            child.num = (short)ids.Count;
            child.id_array = ids.ToArray();

            return child;
        }
            ),
            m_manager.createSuccessCall(
            new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }

                PrilaLio.GameConnectProt.get_master_item_R ret = (PrilaLio.GameConnectProt.get_master_item_R)r;

                for (int i = 0; i < ret.num; ++i)
                {
                    DataBaseItem.ItemInfo info =
                        DataBaseItem.ItemInfo.createObject(ret.item_master[i]);

                    DataBaseItem.ItemInfo.comp(
                        DataBaseItem.searchIDInfo(info.ID), info
                        );
                }
            })
            ),
            m_manager.createErrorCall(
            new MenuScene.addCallback(
            () =>
            {
            }
                )
                ),
                dummy, 200
            );
    }

    /// <summary>
    /// Sends one disposal entry: count 1 for a single sale, or the whole m_num for a list. Capital
    /// is DisaposalPrice times that count, so a price of 50 with 4 units gives 200. Success, null
    /// response and error are handled as in createDisposelOpThread.
    /// </summary>
    NetworkThreadObject createDisposelItemThread(bool dummy = true)
    {
        List<PrilaLio.GameConnectProt.disposal_item_data> itemDatas = new List<PrilaLio.GameConnectProt.disposal_item_data>();
        PrilaLio.GameConnectProt.disposal_item_data itemData = new PrilaLio.GameConnectProt.disposal_item_data();

        int capital = 0;

        if (m_desposalIndex != -1) // 単体
        {
            itemData.appli_item_id = m_itemData.id.ToString();
            itemData.num = 1;

            itemDatas.Add(itemData);

            capital = DataBaseItem.searchIDInfo(m_itemData.id).DisaposalPrice;
        }
        else
        {
            itemData.appli_item_id = m_itemData.id.ToString();

            itemData.num = m_itemData.m_num;

            itemDatas.Add(itemData);

            capital = DataBaseItem.searchIDInfo(m_itemData.id).DisaposalPrice * m_itemData.m_num;
        }

        return new NetworkThreadObject(
        new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.disposal_item_Q child = new PrilaLio.GameConnectProt.disposal_item_Q(); // create packet data.

            // entry
            child.user_id = (int)GlobalDatas.m_userdata.m_userID;
            child.ticket_id = LocalSaveData.getTicketID();
            // Each branch adds exactly one entry, so num is 1 and the unit count travels inside
            // the entry.
            child.num = itemDatas.Count;
            child.disposal_list = itemDatas.ToArray();

            child.capital = capital;

            return child;
        }
            ),
            m_manager.createSuccessCall(
            new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                if (r == null)
                {
                    dni = 99; // 戻る
                    return;
                }

                PrilaLio.GameConnectProt.disposal_item_R ret = (PrilaLio.GameConnectProt.disposal_item_R)r;

                if (ret.success != 1)
                {
                    // 処理不能
                    dni = 99; // 戻る
                    return;
                }

                LocalSaveData.deleteTicketID();

                dni = 15;
            })
            ),
            m_manager.createErrorCall(
            new MenuScene.addCallback(
            () =>
            {
                LocalSaveData.deleteTicketID();
                dni = 99; // 戻る
            }
                )
                ),
                dummy, 200
            );
    }
}
