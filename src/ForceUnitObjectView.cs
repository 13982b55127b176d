/*
 * Runs one frame of a unit entry's view by updating its child elements, skipping the optional ones
 * whose flag is false or whose reference is null. For a unit with at least one sub sheet or a sub
 * character, a flick on the sub-texture touch area toggles subTouch, swaps the two sub-texture
 * paths, switches the icon's mode and plays a sound effect. The icon is updated last, so it
 * already reflects a mode switch made in the same frame.
 */
using System.Runtime.CompilerServices;
using IRes;
using IRes.Math;
using UnityEngine;

public class ForceUnitObjectView : ForceUnitObject {
    public ForceUnitObjectView() {
    }

    public override void main(IResInput input, ForceUnitObject.SetupCallback call, ForceUnitObject.SetDetaile3 set3, ForceUnitObject.SetDetaile4 set4, ForceUnitObject.DetaileClear clear, ForceUnitObject.SetForceListObject listset) {
        this.UnitOp.main(null);
        this.UnitInfo.main(null);
        if (this.ng_loc) {
            this.down_mark.main(null);
        }
        if (this.leader) {
            this.UnitLeader.main(null);
        }
        if (this.ms_lv != null) {
            this.ms_lv.main(null);
        }
        if (this.cahra_lv != null) {
            this.cahra_lv.main(null);
        }
        if (this.sub_chara_lv != null) {
            this.sub_chara_lv.main(null);
        }
        if (this.machine.isUnit()) {
            // The flick check runs only when the machine is a unit that has a sub sheet or a sub
            // character, so other entries ignore flicks.
            if (this.machine.getSubSheetNum() > 0 || this.subCharaFlag) {
                if (SubTextureTouch.isFlick(input)) {
                    this.subTouch = !this.subTouch;
                    // Swapping the two paths means a second flick puts the original textures back,
                    // in step with subTouch flipping back.
                    string path = SubTexture.path;
                    SubTexture.path = SubTexture2.path;
                    SubTexture2.path = path;
                    // Op mode goes with subTouch true and sub mode with false.
                    if (this.subTouch) {
                        this.icon.setOpMode();
                    } else {
                        this.icon.setSubMode();
                    }
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
                }
            }
        }
        this.icon.main(null);
    }
}
