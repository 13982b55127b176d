/*
 * Holds one friend or guest helper entry and draws it as a 300×170 touch card in the quest helper
 * list. The caller fills the data fields first. update then builds the button, thumbnails and
 * option name once, while m_button is still null, and sets m_setting_flag. draw does nothing until
 * that flag is set. Each draw moves the button to m_pos, so isTouchUp tests the position used by
 * the last draw.
 */
using UnityEngine;
using System;


public class FriendData_Quest
{
  public string m_friend_name;
  public int m_friend_id;
  public int m_leader_id;
  public short m_leader_level;
  public int m_chara_id;
  public short m_chara_level;
  public int m_op_id;
  public int m_subseat_chara_id;
  public Byte m_gj_flag;
  public Byte m_wakaba_flag;
  public string m_login_time;
  public Byte m_guest;
  public DateTime m_time_extra;

  public ThumbnailObject[] m_obj;
  public IResTouchButton m_button;
  public SpriteAnimeObject m_sun_icon;
  public Vector2 m_pos;
  public bool m_setting_flag;

  public string m_op_name = string.Empty;
  public FriendData_Quest()
  {
    m_friend_name = string.Empty;
    m_friend_id = 0;
    m_leader_id = 0;
    m_leader_level = 0;
    m_chara_id = 0;
    m_chara_level = 0;
    m_op_id = 0;
    m_setting_flag = false;
    m_op_name = string.Empty;
    m_subseat_chara_id = 0;
    m_gj_flag = 0;
    m_wakaba_flag = 0;
    m_guest = 0;
    // Slots 0 and 1 hold placeholders that update replaces; slot 2 stays null unless a sub-seat
    // character id is set.
    m_obj = new ThumbnailObject[3] { new ThumbnailObject(), new ThumbnailObject(), null };
    m_pos = new Vector2(0, 0);
  }

  /// <summary>
  /// The setup runs only while m_button is null, so calling this every frame costs nothing after
  /// the first call, and data fields changed afterwards are not reflected in the built thumbnails.
  /// </summary>
  public void update()
  {
    if (m_button == null)
    {

      SpriteAnimeObject spr_anime;
      spr_anime = new SpriteAnimeObject();
      spr_anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
      spr_anime.ChangeSeq(33);

      m_button = new IResTouchButton();
      m_button.setSpriteAnime(spr_anime, 0f, 0f, false, false);
      m_button.Text = string.Empty;
      m_button.Width = 300;
      m_button.Height = 170;
      m_button.m_type = IResTouchButton.Type.Solid;
      m_button.Pos.Set(0, 0, 0);
      m_button.m_touchSe = 1;
      m_button.noTouchIndex = m_button.onTouchIndex = 33;

      m_obj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_leader_id));
      m_obj[0].addLvIcon(m_leader_level);
      // m_op_name stays empty when m_op_id is 0 or when the option lookup finds no entry.
      if (m_op_id != 0)
      {
        m_obj[0].addOpIcon();
        DataBaseOptionParts.OptionPartsInfo kaigo_data = null;
        kaigo_data = DataBaseOptionParts.searchIDInfo(m_op_id);

        if (kaigo_data != null)
        {
          m_op_name = DataBaseOptionParts.searchIDInfo(m_op_id).Name;
        }
      }
      m_obj[0].setImageSize(100, 100);

      if (m_chara_id != 0)
      {
        m_obj[1] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_chara_id));
        m_obj[1].addLvIcon(m_chara_level);
      }
      else
      {
        // With no character id, a fixed default thumbnail is shown, without a level icon.
        m_obj[1] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(40000001));
      }
      m_obj[1].setImageSize(100, 100);


      // The sub-seat thumbnail is 64×64, smaller than the other two, and comes with an extra
      // animation loaded only in this case.
      if (m_subseat_chara_id != 0)
      {

        m_sun_icon = new SpriteAnimeObject();
        m_sun_icon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest2.bytes");
        m_sun_icon.ChangeSeq(38);
        m_sun_icon.m_scale = new Vector3(1.0f, 1.0f, 1.0f);

        m_obj[2] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_subseat_chara_id));
        m_obj[2].setImageSize(64, 64);
      }

      m_setting_flag = true;
    }
  }

  public bool isTouchUp(IResInput input)
  {
    if (m_button != null && m_button.isTouchUp(input))
      return true;

    return false;
  }

  public void draw()
  {
    if (!m_setting_flag) return;

    if (m_button == null) return;

    // The button position is reset every frame from m_pos, which the owning list assigns per
    // index.
    m_button.Pos.Set(m_pos.x, m_pos.y, 0);
    m_button.draw();

    if (m_friend_name == null) m_friend_name = string.Empty;
    else if (m_friend_name.Length == 0) m_friend_name = string.Empty;

    // The name is measured with 290 as the limit, which fits inside the 300-wide card after the
    // 5-pixel inset.
    float name_size = IRes2DManager.getStringSafeSize_Width(m_friend_name, 12, 290);
    IRes2DManager.drawText(m_friend_name, m_pos.x + 5, m_pos.y + 5, 0, new Color(1, 1, 1), name_size, 12);

    if (m_obj[0] != null)
    {
      m_obj[0].m_pos = new Vector2(m_pos.x + 10, m_pos.y + 30);
      m_obj[0].draw();
      m_obj[0].drawIcon();
    }
    if (m_obj[1] != null)
    {
      // Layout relative to m_pos: leader at (10,30), character 110 pixels to its right at
      // (120,30), and sub-seat at (230,66) beneath the icon at (230,46).
      m_obj[1].m_pos = new Vector2(m_pos.x + 10 + 110, m_pos.y + 30);
      m_obj[1].draw();
      m_obj[1].drawIcon();
    }

    if (m_obj[2] != null && m_subseat_chara_id != 0)
    {
      m_obj[2].m_pos = new Vector2(m_pos.x + 230, m_pos.y + 66);
      m_obj[2].draw();
      m_obj[2].drawIcon();
    }

    if (m_sun_icon != null)
    {
      m_sun_icon.m_pos = new Vector2(m_pos.x + 230, m_pos.y + 46);
      m_sun_icon.Update();
      m_sun_icon.Draw();
    }

    // The option name row sits at (52,142), below the 100-pixel thumbnails, and is measured with a
    // limit of 245.
    name_size = IRes2DManager.getStringSafeSize_Width(m_op_name, 12, 245);
    IRes2DManager.drawText(m_op_name, m_pos.x + 42 + 10, m_pos.y + 110 + 32, 0, new Color(1, 1, 1), name_size, 12);
  }

}
