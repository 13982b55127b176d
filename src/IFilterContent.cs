/// <summary>
/// Stores integer filter parameters, each usable as a bit field, behind accessors that ignore a
/// missing array or an index at or past its end: reads then return 0 and writes do nothing.
/// </summary>
public abstract class IFilterContent
{
  protected int[] m_filter_params;

  protected IFilterContent()
  {
  }

  public virtual int GetParam(int index)
  {
    // Only the upper bound is checked, so a negative index still throws.
    if (this.m_filter_params == null || this.m_filter_params.Length <= index)
      return 0;
    return this.m_filter_params[index];
  }

  public virtual void SetParam(int index, int param)
  {
    if (this.m_filter_params == null || this.m_filter_params.Length <= index)
      return;
    this.m_filter_params[index] = param;
  }

  public virtual void ReverseBit(int index, int bit)
  {
    if (this.m_filter_params == null || this.m_filter_params.Length <= index)
      return;
    // Toggles one bit: with a value of 5 and bit 1, 5 ^ 2 gives 7, and a second call restores 5.
    this.m_filter_params[index] = this.m_filter_params[index] ^ 1 << bit;
  }

  public virtual void SetBit(int index, int bit, bool value)
  {
    if (this.m_filter_params == null || this.m_filter_params.Length <= index)
      return;
    // For bit 3 the mask is 8: setting it turns 5 into 13, and clearing it turns 13 back into 5.
    int num = 1 << bit;
    if (value)
      this.m_filter_params[index] = this.m_filter_params[index] | num;
    else
      this.m_filter_params[index] = this.m_filter_params[index] & ~num;
  }

  public virtual void Reset()
  {
    if (this.m_filter_params == null)
      return;
    // Clears every slot to 0 and keeps the array, so later gets and sets still work.
    System.Array.Clear(this.m_filter_params, 0, this.m_filter_params.Length);
  }
}
