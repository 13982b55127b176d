/// <summary>
/// 開発メインウインドウ
/// </summary>
public class DevelopMainWindow : MenuScene.MenuSubScene
{
    // 作成済かどうか
    bool is_created;
    // チュートリアルかどうか
    bool is_tutorial;
    // 呼ばれたのが、1回目かどうか
    bool is_showanim = true;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DevelopMainWindow(bool tutorial = false, bool showanim = true)
    {
        is_tutorial = tutorial;
        // The showanim value reaches only the first DevelopTopWindow built by main, which clears
        // it afterwards, so windows rebuilt later by this instance skip the intro animation.
        is_showanim = showanim;
    }


    //--------------------------------
    // 初期化
    //--------------------------------
    public override void init()
    {
        // Initialisation reuses restart, so a fresh start and a resume follow the same path.
        restart();
    }

    //--------------------------------
    // リセット
    //--------------------------------
    public override void restart()
    {
        // 仮押さえ状態にする
        MenuScene.m_instance.on_menu = true;

        // Only the non-tutorial path can clear is_created, so a tutorial instance adds its window
        // at most once, while a normal instance rebuilds its top window whenever the manager holds
        // no object tied to this window's hash code.
        if (!is_tutorial)
        {
            // 開発メインはもうなくなってます
            if (MenuScene.m_instance.m_ggeneObjManager.isCodeObject(GetHashCode()))
            {
                // 処理中なので何もしない
            }
            else
            {
                // 作成していないときはフラグをオフに
                is_created = false;
            }
        }

    }

    //--------------------------------
    // 実行
    //--------------------------------
	public override void main(IResInput input)
    {
        //-------------------
        // 初めて呼ばれたら作成
        //-------------------
        if (!is_created)
        {
            // The flag is set before the add, so later frames keep to the end check and add
            // nothing more.
            is_created = true;

            //--------------
            // 開発メインウインドウ作成
            //--------------
            if (is_tutorial) {
            	MenuScene.m_instance.addGGeneObject(new TutorialNewKyoukaMainmenu());
			} else {
            	// チュート以外はT.O.P表示
            	MenuScene.m_instance.addGGeneObject(new DevelopTopWindow(is_showanim));
            	is_showanim = false;
			}
        }

        //-------------------
        // 終了判定
        //-------------------
        //--------------
        // ウィンドウがどれか一つでも戻っていたら継続する
        //--------------
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode())) {
            // Once the manager reports every object tied to this window's hash code as ended, one
            // scene is popped to leave the development menu.
            MenuScene.m_instance.popScene(1);
		}
	}
}
