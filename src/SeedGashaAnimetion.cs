using UnityEngine;

public class SeedGashaAnimetion : GashaAnimetion
{

	private bool one_shot;

    public SeedGashaAnimetion(int id1, int id2) : base(-1, false)
    {
        // An id1 of -1 leaves the animation unloaded and returns early.
        if (id1 == -1)
        {
            return;
        }
        this.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/seed.bytes");
        this.start_time = 95;
        // With a second card, sequence 0 is played and slot 4 is filled; otherwise sequence 1
        // shows one card. Both use the same end_time.
        if (id2 > 0)
        {
            this.m_anim.ChangeSeq(0);
            this.end_time = 0x14f;
        }
        else
        {
            this.m_anim.ChangeSeq(1);
            this.end_time = 0x14f;
        }
        this.m_anim.m_speed = 0.8f;
        this.m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
        this.m_touchAnim.m_scale.Set(1.5f, 1.5f, 1f);
        this.m_touchAnim.m_pos.Set(200f, 300f, 0f);
        this.m_touchAnim.Update();
        IResTextureManager.load(this.getCordPath(id1));
        this.m_anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = this.getCordPath(id1);
        this.m_anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo(this.getCordPath(id1));
        if (id2 > 0)
        {
            this.m_anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = this.getCordPath(id2);
            this.m_anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo(this.getCordPath(id2));
        }
    }

    public override void main(IResInput input)
    {
        base.main(input);
        // The jingle plays on the first frame only, and it plays after the base update.
        if (!this.one_shot)
        {
            this.one_shot = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(0x37), 0);
        }
    }
}
