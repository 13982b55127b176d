/// <summary>
/// Drives the login bonus through a three-step state machine in _main. Step 0 sets
/// LoginBonusObject.m_connect and starts a ticket thread and a login bonus thread together. Step 1
/// waits for m_connect to turn false, then creates the bonus object. Step 2 passes input to that
/// object and sets m_end when it reports it has finished. Drawing and the return animation do
/// nothing until the object exists. A restore sends the machine back to step 0.
/// </summary>
public class LoginBonus_overlap : GGeneObjectInterface
{
    private LoginBonusObject m_obj;

    private MenuScene m_manager;

    private int m_mode;

    public LoginBonus_overlap(MenuScene manager)
    {
        this.m_manager = manager;
        // Cleared while the overlap is active; LoginBonusScene.restart sets it back to true.
        this.m_manager.on_menu = false;
        this.m_mode = 0;
        this.m_obj = null;
    }

    public override bool _isInOutAnimetionEnd()
    {
        return base._isInOutAnimetionEnd();
    }

    public override void _init()
    {
    }

    public override void _main(IResInput input)
    {
        switch (this.m_mode)
        {
            case 0:
                LoginBonusObject.m_connect = true;
                MenuScene.m_instance.connectStart(new NetworkThreadObject[] { LocalSaveData.createGetTicketThread(MenuScene.m_instance, false, null, false, string.Empty), LoginBonusObject.createLoginBounsThread2() });
                this.m_mode = 1;
                break;
            case 1:
                if (LoginBonusObject.m_connect)
                {
                    // Returns without advancing while m_connect is still true, so the object is
                    // never built before the network phase ends.
                    return;
                }
                this.m_obj = LoginBonusObject.createObject(true);
                this.m_mode = 2;
                break;
            case 2:
                this.m_obj.main(input);
                if (this.m_obj.isEnd())
                {
                    this.m_end = true;
                    return;
                }
                break;
        }
    }

    public override void _draw()
    {
        if (this.m_obj == null)
        {
            return;
        }
        this.m_obj.draw();
    }

    public override void _returnAnimeStartFunc()
    {
        if (this.m_obj == null)
        {
            return;
        }
        this.m_obj.endMode();
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return 16;
    }

    public override void _restoreAnimeStartFunc()
    {
        // Going back to step 0 means a restore starts both network threads again and builds a new
        // bonus object.
        this.m_mode = 0;
        base._restoreAnimeStartFunc();
    }

    public override void restoreFunc()
    {
        base.restoreFunc();
    }
}
