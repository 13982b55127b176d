/// <summary>
/// Contract for types that draw a fire line through fireLineDraw.
/// </summary>
public interface IFireLineBeam
{
    void fireLineDraw();
}
