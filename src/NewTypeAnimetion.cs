/// <summary>
/// 新タイプカードガシャ: the effect shown after a gasha that gave a new-type card, with the card
/// in slot 3 of the animation.
/// </summary>
public class NewTypeAnimetion : GashaAnimetion
{
    /// <summary>
    /// Set on the first main call so the sound effect plays only once per instance.
    /// </summary>
    private bool one_shot;

    public NewTypeAnimetion(int id) : base(-1, false)
    {
        this.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/newtype.bytes");
        this.start_time = 95;
        this.m_anim.ChangeSeq(0);
        this.end_time = 0x14f;
        this.m_anim.m_speed = 0.8f;
        this.m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
        this.m_touchAnim.m_scale.Set(1.5f, 1.5f, 1f);
        this.m_touchAnim.m_pos.Set(200f, 300f, 0f);
        this.m_touchAnim.Update();
        // The card texture must be loaded before getTextureInfo below can return it.
        IResTextureManager.load(this.getCordPath(id));
        // Slot 3's file-table name and texture are both replaced so the player draws the card in
        // that slot.
        this.m_anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = this.getCordPath(id);
        this.m_anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo(this.getCordPath(id));
    }

    public override void main(IResInput input)
    {
        base.main(input);
        // Runs after base.main, so the sound starts on the first frame the animation is processed.
        if (!this.one_shot)
        {
            this.one_shot = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(0x37), 0);
        }
    }
}
