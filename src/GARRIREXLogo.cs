using IRes.Math;

/// <summary>
/// The maker's logo of the first screen. After the V3 home has been reached once (firstBoot
/// false), a return to the title does not show it again.
/// </summary>
class GARRIREXLogo : LogoScene.LogoObjectBase
{
    public static bool firstBoot = true;

    public GARRIREXLogo()
    {
        setingState("Image/garrirex_logo", 30, 90, 30, true, true, true);
    }

    public override void init()
    {
        base.init();
        if (!firstBoot)
        {
            m_mode = 3;
        }
    }

    public override void draw()
    {
        IRes2DManager.drawSprite(m_path, 0f, 0f, 720f, 480f, 0f, Matrix44.identity(), 1f, 1f, 1f, alpha, 0f, 0f, 1f, 1f);
    }
}
