/*
 * Draws a now/border number pair from a font texture, with a slash sprite between them. The base
 * class lays out the digits using the position and width tables this class returns through its
 * overrides. MakeNumber clamps both values to the bound that GetMaxValue gives for the border
 * digits, sets the glyph size, and fills the border digits and then the now digits. Last, it
 * rebuilds the slash sprite from that same size.
 */
using UnityEngine;

namespace ALVEDEX.Scene.Building
{
  public class BuildingEventPoint : BaseNumber
  {
    /// <summary>
    /// Ten rows of two floats returned by GetPositions. The second column is zero in every row.
    /// </summary>
    private static readonly float[,] m_positions = new float[10, 2]
    {
      {
        135f,
        0.0f
      },
      {
        2f,
        0.0f
      },
      {
        14f,
        0.0f
      },
      {
        30f,
        0.0f
      },
      {
        45f,
        0.0f
      },
      {
        59f,
        0.0f
      },
      {
        75f,
        0.0f
      },
      {
        90f,
        0.0f
      },
      {
        105f,
        0.0f
      },
      {
        120f,
        0.0f
      }
    };
    /// <summary>
    /// GetWidth indexes this table directly by its number argument, so that argument must be 0–9.
    /// </summary>
    private static readonly float[] m_widths = new float[10]
    {
      14f,
      12f,
      16f,
      15f,
      14f,
      16f,
      15f,
      15f,
      15f,
      15f
    };

    public void MakeNumber(long nowNumber, long borderNumber)
    {
      // Both values share one upper bound, so a now value larger than the border digits can show
      // is drawn as that bound, and a negative value is drawn as 0.
      long number1 = this.GetMaxValue(this.m_borderNumbers);
      long number2 = this.Clamp(nowNumber, 0L, number1);
      long number3 = this.Clamp(borderNumber, 0L, number1);
      // SetSize must run before the slash is built, because the slash rect reads m_width and
      // m_height (12×23).
      this.SetSize();
      this.SetNumbers(this.m_borderNumbers, number3);
      this.SetNumbers(this.m_nowNumbers, number2);
      // Without a slash image, only the digits are updated.
      if ((Object) this.m_slash == (Object) null)
        return;
      // Each call creates a new Sprite, cut at m_borderX/m_borderY with the size set above and a
      // centered pivot.
      this.m_slash.sprite = Sprite.Create(this.m_textureManager.GetFontTexture(this.m_textureId), new Rect(this.m_borderX, this.m_borderY, this.m_width, this.m_height), new Vector2(0.5f, 0.5f));
    }

    protected override float[,] GetPositions() => BuildingEventPoint.m_positions;

    protected override void SetSize()
    {
      this.m_width = 12f;
      this.m_height = 23f;
    }

    protected override Texture2D GetTexture() => this.m_textureManager.GetFontTexture(2);

    protected override float GetWidth(int number) => BuildingEventPoint.m_widths[number];
  }
}
