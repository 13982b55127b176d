/*
 * Maps each TextureKind of the random-event info screen to a texture path and applies those
 * textures to images. Setup fills the base class's m_fileNamesDictionary with one path builder per
 * kind, and Create gives a sprite to every configured image. The typed wrappers convert the enum
 * to the base class's integer key, so the enum order must match the dictionary keys.
 */
using UnityEngine;

public class RandomEventInfoTextureManager : TextureManager
{
  /// <summary>
  /// The kind for each entry of m_images, matched by index; it needs at least as many entries as
  /// m_images.
  /// </summary>
  [SerializeField]
  private RandomEventInfoTextureManager.TextureKind[] m_kinds;

  public RandomEventInfoTextureManager()
  {
  }

  protected override void Setup()
  {
    // All paths share the Resource/ root. Per-event files come from a folder named after the
    // current random event id, and shared files come from dig_base.
    this.m_directoryPath = string.Format("{0}v2/dig_event/{1}/", (object) "Resource/", (object) GMenu_MainMenu.eventInfo.randomEventId);
    string directoryPath1 = string.Format("{0}v2/dig_event/{1}/", (object) "Resource/", (object) GMenu_MainMenu.eventInfo.randomEventId);
    string directoryPath2 = string.Format("{0}v2/dig_base/", (object) "Resource/");
    // Keys equal the TextureKind values. Bg (0) and BgImage (1) come from the event folder, and
    // keys 2 to 13 come from dig_base. For example, EventInfo (3) resolves to header_info and
    // EnergyFrame (13) to header_en. Each lambda ignores its argument.
    this.m_fileNamesDictionary[0] = (TextureManager.GetFileName) (_dummy => directoryPath1 + "bg");
    this.m_fileNamesDictionary[1] = (TextureManager.GetFileName) (_dummy => directoryPath1 + "bg_character_01");
    this.m_fileNamesDictionary[2] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "header");
    this.m_fileNamesDictionary[3] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "header_info");
    this.m_fileNamesDictionary[4] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "button_03");
    this.m_fileNamesDictionary[5] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "button_04");
    this.m_fileNamesDictionary[6] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "button_05");
    this.m_fileNamesDictionary[7] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "button_01");
    this.m_fileNamesDictionary[8] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "count");
    this.m_fileNamesDictionary[9] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "clear_count_window");
    this.m_fileNamesDictionary[10] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "window_03");
    this.m_fileNamesDictionary[11] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "clear_count");
    this.m_fileNamesDictionary[12] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "en_count");
    this.m_fileNamesDictionary[13] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "header_en");
  }

  protected override void Create()
  {
    // Image i receives the sprite for m_kinds[i].
    for (int index = 0; index < this.m_images.Length; ++index)
      this.SetSprite(this.m_kinds[index], this.m_images[index]);
  }

  public Texture GetTexture(RandomEventInfoTextureManager.TextureKind kind, int num = 0)
  {
    return base.GetTexture((int) kind, num);
  }

  public Texture2D GetTexture2D(RandomEventInfoTextureManager.TextureKind kind, int num = 0)
  {
    return base.GetTexture2D((int) kind, num);
  }

  public void SetSprite(RandomEventInfoTextureManager.TextureKind kind, UnityEngine.UI.Image image)
  {
    this.SetSprite((int) kind, image);
  }

  public override Texture2D GetFontTexture(int num = 0)
  {
    // Font index 1 gives EnergyCount and 2 gives SearchCount; 0 and every other value give
    // ClearCount.
    switch (num)
    {
      case 0:
        return this.GetTexture2D(RandomEventInfoTextureManager.TextureKind.ClearCount, 0);
      case 1:
        return this.GetTexture2D(RandomEventInfoTextureManager.TextureKind.EnergyCount, 0);
      case 2:
        return this.GetTexture2D(RandomEventInfoTextureManager.TextureKind.SearchCount, 0);
      default:
        return this.GetTexture2D(RandomEventInfoTextureManager.TextureKind.ClearCount, 0);
    }
  }

  public enum TextureKind
  {
    Bg,
    BgImage,
    HeaderBase,
    EventInfo,
    SearchButton,
    DetailInfo,
    FriendInfo,
    StartQuest,
    SearchCount,
    SearchFrame,
    Dummy,
    ClearCount,
    EnergyCount,
    EnergyFrame,
    /// <summary>
    /// Max equals the number of kinds, 14, and has no file entry.
    /// </summary>
    Max,
  }
}
