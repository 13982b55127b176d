/*
 * Drives a tapped container's animation in stages: a short vertical hop, an 18-update pause that
 * swaps the sprite, an accelerating curved flight toward the public setpos/setposy target with a
 * particle trail, and then a flash sequence that finishes the object. createObject loads the
 * sprites for the container type and sets up the particle emitter. main advances one step per
 * call, draw renders the sprite, particles and flash, and isEnd reports completion once the final
 * sprite animation has ended.
 */
using UnityEngine;

/**
 * コンテナタップ時のアニメーションオブジェクト.
 */
public class ContainerAnimeObject {
  public delegate void callback();

  private SpriteAnimeParticle m_particle;
  private SpriteAnimeObject m_anim;
  private SpriteAnimeObject m_flash;
  /// <summary>
  /// Control points for the flight curve. They are seeded here and finalised when the hop ends.
  /// </summary>
  private Vector2 p1;
  private Vector2 p2;
  private Vector2 p3;
  private float p;
  private int wait;
  private bool mode;
  private bool end;
  public float setpos;
  public float setposy;
  private float time = 40;
  /// <summary>
  /// Hop parameter, which rises from -8 to 8.
  /// </summary>
  private float add = -8;
  private float addSpeed = 0.008f;
  private float scale = 1.0f;
  private float alpha = 0.8f;
  private bool endAnim;
  private bool anime_mode;
  public callback m_callback;
  /// <summary>
  /// Runs once, when the wait countdown reaches zero, and is then cleared.
  /// </summary>
  private callback waitCall;

  /**
   * オブジェクトを生成します.
   * @param anim コンテナのアニメ.
   * @param pos  位置.
   * @param type コンテナの種類.
   */
  public static ContainerAnimeObject createObject(
    SpriteAnimeObject anim, Vector2 pos, ContainerObject.TYPE type) {
    ContainerAnimeObject ret = new ContainerAnimeObject();
    ret.m_anim = anim;
    // The particle emitter below reads this position, so it must be set before the emitter is
    // created.
    ret.m_anim.m_pos.Set(pos.x, pos.y , 0);
    ret.p1.Set(pos.x, pos.y);
    ret.p2.Set(360, pos.y);
    ret.p3.Set(360, 450);
    ret.m_anim.Update();

    ret.m_flash = new SpriteAnimeObject();
    ret.m_flash.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/res_fl.bytes");
    ret.m_flash.ChangeSeq(0);
    ret.m_flash.m_pos.Set(pos.x, pos.y, 0.0f);
    ret.m_flash.m_scale.Set(0.500f, 0.500f, 1.0f);

    switch (type) {
    case ContainerObject.TYPE.SILVER:
      ret.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container01_a.bytes");
      break;
    case ContainerObject.TYPE.GOLD:
      ret.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container02_a.bytes");
      break;
    case ContainerObject.TYPE.HARO:
      ret.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container03_a.bytes");
      break;
    case ContainerObject.TYPE.HARORAINBOW:
      ret.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container04_a.bytes");
      break;
    }
    SpriteAnimeObject anime = new SpriteAnimeObject();
    anime.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container05_a.bytes");
    ret.m_particle = SpriteAnimeParticle.createObject(anime, 0, 100, 0.59999996f, 60, new Vector2(1, 0),
        new Vector2(ret.m_anim.m_pos.x, ret.m_anim.m_pos.y), 60);
    ret.m_particle.setSpeedState(5.0f, -0.010f, 0.0f);
    ret.m_particle.setScaleState(0.5f, -0.010f, 0);
    ret.m_particle.setColorAState(1.0f, 0.000f, -0.010f);
    return ret;
  }



  /**
   * 更新処理をします.
   */
  public void main() {
    if (end) {
      return;
    }
    if (wait > 0) {
      wait--;
      if (wait <= 0) {
        // After the 18-update pause, the sprite is replaced by the container05 animation before
        // the flight begins.
        waitCall();
        waitCall = null;
      }
      return;
    }
    if (endAnim) {
      m_particle.main();
      if (m_anim.isEnd()) {
        end = true;
      }
      m_anim.m_scale.Set(0.3f, 0.3f, 1.0f);
      m_anim.Update();

      // The callback fires on the first end-stage update only and is then cleared.
      if (m_callback != null) {
        m_callback();
        m_callback = null;
      }
      return;
    }
    if (mode) {
      if (p >= 1) {
        m_anim.color.R = 0.5f;
        m_anim.color.G = 0.5f;
        m_anim.color.B = 0.5f;
        alpha = m_anim.color.A;
        endAnim = true;
        m_particle.stop = true;
        m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/res_fl.bytes");
        m_anim.ChangeSeq(0);
        return;
      }
      // p grows by addSpeed, which then grows 5% per update, so the flight speeds up toward the
      // target.
      p = IRes.Math.Common.CLAMP(1.0f, 0.0f, p + addSpeed);
      addSpeed *= 1.05f;
      Vector2 p4 = IRes.Math.Geometry2D.bezierCurve(p, p1, p2, p3);
      // This vector points from the new position back to the old one, so the particles trail
      // behind the motion.
      Vector2 dir = new Vector2(m_anim.m_pos.x - p4.x, m_anim.m_pos.y - p4.y);
      m_anim.m_pos.Set(p4.x, p4.y, 0.0f);
      m_particle.base_angle = dir.normalized;
      m_particle.main();
      // One full spin over the flight, at p * 360 degrees.
      m_anim.m_dir.Set(0, 0, IRes.Math.Common.GET_RADIAN(p * 360));
    } else {
      if (add >= 8) {
        p1.y = m_anim.m_pos.y;
        p2.y = m_anim.m_pos.y;
        // setpos and setposy must be assigned before the hop finishes, because they are read only
        // here.
        p3.x = setpos;
        p3.y = setposy;
        if (m_anim.m_pos.x > 360) {
          p2.x = 720;
        } else {
          p2.x = 0;
        }
        wait = 18;
        waitCall = delegate() {
          m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container05_a.bytes");
          m_anim.ChangeSeq(0);
        };
        mode = true;
        return;
      } else {
        // Both branches add 0.4, so the hop lasts about 40 updates.
        add += (add > 0) ? 0.4f : 0.4f;
      }
      // Gives a parabolic hop: at add -8 the offset is 0, at 0 it is -64, and at 8 it is back to
      // 0.
      m_anim.m_pos.y = p1.y + (add * add) - 64.0f;
    }
    m_flash.Update();
    // Fades from alpha 1 toward 0.5 as p reaches 1.
    m_anim.color.A = 1.0f - p*0.5f;
    m_anim.Update();
    m_particle.p.x = m_anim.m_pos.x;
    m_particle.p.y = m_anim.m_pos.y;


  }

  /**
   * 描画処理をします.
   */
  public void draw() {
    // Additive blending is switched on only for the end stage and restored afterward, so other
    // draws are not affected.
    if (endAnim) {
      IRes2DManager.setAddEnable(true);
    }
    m_anim.Draw();
    m_particle.draw();
    m_flash.Draw();
    if (endAnim) {
      IRes2DManager.setAddEnable(false);
    }
  }

  /**
   * アニメが終了したら,trueを返します.
   */
  public bool isEnd() {
    return end;
  }
}
