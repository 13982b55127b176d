/*
 * Maps each TextureKind of the random-event top screen to a texture path and applies those
 * textures to images. Setup fills the base class's m_fileNamesDictionary with one path builder per
 * kind, and Create gives a sprite to every configured image. The typed wrappers convert the enum
 * to the base class's integer key, so the enum order must match the dictionary keys.
 */
using UnityEngine;

public class RandomEventTextureManager : TextureManager
{
  /// <summary>
  /// The kind for each entry of m_images, matched by index; it needs at least as many entries as
  /// m_images.
  /// </summary>
  [SerializeField]
  private RandomEventTextureManager.TextureKind[] m_kinds;

  public RandomEventTextureManager()
  {
  }

  protected override void Setup()
  {
    // All paths share the Resource/ root. Per-event files come from a folder named after the
    // current random event id, and shared files come from dig_base.
    this.m_directoryPath = string.Format("{0}v2/dig_event/{1}/", (object) "Resource/", (object) GMenu_MainMenu.eventInfo.randomEventId);
    string directoryPath1 = string.Format("{0}v2/dig_event/{1}/", (object) "Resource/", (object) GMenu_MainMenu.eventInfo.randomEventId);
    string directoryPath2 = string.Format("{0}v2/dig_base/", (object) "Resource/");
    // Keys are set out of order, but each one equals its TextureKind value. Bg, BgImage and Hint
    // (2, event_character) come from the event folder, and the rest come from dig_base. For
    // example, ENFrame (4) resolves to en30 and EventInfo (7) to header_info.
    this.m_fileNamesDictionary[0] = (TextureManager.GetFileName) (_dummy => directoryPath1 + "bg");
    this.m_fileNamesDictionary[1] = (TextureManager.GetFileName) (_dummy => directoryPath1 + "bg_character_00");
    this.m_fileNamesDictionary[5] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "header");
    this.m_fileNamesDictionary[7] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "header_info");
    this.m_fileNamesDictionary[4] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "en30");
    this.m_fileNamesDictionary[3] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "window_01");
    this.m_fileNamesDictionary[2] = (TextureManager.GetFileName) (_dummy => directoryPath1 + "event_character");
    this.m_fileNamesDictionary[6] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "button_00");
    this.m_fileNamesDictionary[8] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "button_02");
    this.m_fileNamesDictionary[9] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "count");
    this.m_fileNamesDictionary[10] = (TextureManager.GetFileName) (_dummy => directoryPath2 + "clear_count_window");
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

  public Texture GetTexture(RandomEventTextureManager.TextureKind kind, int num = 0)
  {
    return base.GetTexture((int) kind, num);
  }

  public Texture2D GetTexture2D(RandomEventTextureManager.TextureKind kind, int num = 0)
  {
    return base.GetTexture2D((int) kind, num);
  }

  public void SetSprite(RandomEventTextureManager.TextureKind kind, UnityEngine.UI.Image image)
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
        return this.GetTexture2D(RandomEventTextureManager.TextureKind.ClearCount, 0);
      case 1:
        return this.GetTexture2D(RandomEventTextureManager.TextureKind.EnergyCount, 0);
      case 2:
        return this.GetTexture2D(RandomEventTextureManager.TextureKind.SearchCount, 0);
      default:
        return this.GetTexture2D(RandomEventTextureManager.TextureKind.ClearCount, 0);
    }
  }

  public enum TextureKind
  {
    Bg,
    BgImage,
    Hint,
    HintFrame,
    ENFrame,
    HeaderBase,
    SearchButton,
    EventInfo,
    FriendInfo,
    SearchCount,
    SearchFrame,
    ClearCount,
    EnergyCount,
    EnergyFrame,
    /// <summary>
    /// Max equals the number of kinds, 14, and has no file entry.
    /// </summary>
    Max,
  }
}
