/// <summary>
/// Shares two static ints through FORCEINDEX and FORCEOFFSET; instances carry no state, and
/// m_forceIndex starts at zero.
/// </summary>
public class OPDeclaration{
    public OPDeclaration() {

    }

    private static int m_forceIndex = 0;
    public static int FORCEINDEX
    {
        get { return OPDeclaration.m_forceIndex; }
        set { OPDeclaration.m_forceIndex = value; }
    }

    private static int m_forceOffset;
    public static int FORCEOFFSET
    {
        get { return OPDeclaration.m_forceOffset; }
        set { OPDeclaration.m_forceOffset = value; }
    }
    
}
