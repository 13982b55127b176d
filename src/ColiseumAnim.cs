using System;
using UnityEngine;

public class ColiseumAnim : GGeneObjectInterface
{
    public IRes_AnimeObject Gcolo_mision_start_anim;
    public IRes_UnityTouchState Gcolo_mision_start_touch;

    public override void _init()
    {
        // Shown at 1.8x scale; _main steps it once per frame until isEnd is true.
        Gcolo_mision_start_anim = new IRes_AnimeObject(
            new IRes.Math.Vector3(0, 0, 0),
            new IRes.Math.Vector3(1.8f, 1.8f, 1),
            0,
            "menu/data/anim/missionstart.bytes",
            new Color(1, 1, 1, 1),
            0,
            1,
            true);

        // Touch area: four corners of a 720 by 480 rectangle.
        Gcolo_mision_start_touch = new IRes_UnityTouchState(
            new IRes.Math.Vector3(0, 0, 0),
            new IRes.Math.Vector3(1, 1, 1),
            0,
            new Vector2(360, 240),
            -1,
            new Vector2[] { new Vector2(0, 0), new Vector2(720, 0), new Vector2(720, 480), new Vector2(0, 480) });

        // Kept false while this runs; _main restores it when the sequence ends.
        MenuScene.m_instance.on_menu = false;

        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(51), 0);
    }

    public override void _main(IResInput input)
    {
        Gcolo_mision_start_anim.main(null);
        // A touch-up skips the rest of the animation; either exit stops all sound effects and sets
        // m_end.
        if (Gcolo_mision_start_anim.isEnd() || Gcolo_mision_start_touch.isTouchUp(input))
        {
            IResSceneManager.m_soundManager.stopSeAll();
            m_end = true;
            MenuScene.m_instance.on_menu = true;
        }
    }

    public override void _draw()
    {
        // Guards against draw running before _init has built the animation.
        if (Gcolo_mision_start_anim != null) Gcolo_mision_start_anim.draw();
    }
}
