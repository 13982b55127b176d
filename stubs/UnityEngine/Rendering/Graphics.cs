// Stand-in for the Unity engine (Material, GL, Camera, GUI, GUILayout, GUILayoutOption): nothing
// is drawn. These keep what they are given so that the code runs.
namespace UnityEngine
{
    public class Material : Object
    {
        Texture m_mainTexture;

        /// <summary>A copy of source (a blank material when source is null: there are no assets).</summary>
        public Material(Material source)
        {
            if ((object)source != null)
            {
                m_mainTexture = source.m_mainTexture;
                name = source.name;
            }
        }

        public Texture mainTexture { get { return m_mainTexture; } set { m_mainTexture = value; } }

        public bool SetPass(int pass) { return true; }
    }

    /// <summary>Immediate-mode drawing: every call is taken and nothing is drawn.</summary>
    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadProjectionMatrix(Matrix4x4 mat) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void Color(Color c) { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex(Vector3 v) { }
    }

    /// <summary>A camera renders nothing; the loop calls OnPreRender/OnPostRender of the scripts
    /// on its object each frame, as Unity does while rendering.</summary>
    public sealed class Camera : Behaviour
    {
        Matrix4x4 m_projectionMatrix = Matrix4x4.identity;

        public Matrix4x4 projectionMatrix { get { return m_projectionMatrix; } set { m_projectionMatrix = value; } }

        /// <summary>(0,0) bottom left to (1,1) top right, through the projection matrix.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 view = transform.InverseTransformPoint(position);
            view.z = -view.z;
            Vector3 clip = m_projectionMatrix.MultiplyPoint(view);
            return new Vector3(clip.x * 0.5f + 0.5f, clip.y * 0.5f + 0.5f, -view.z);
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn.</summary>
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    /// <summary>Immediate-mode GUI layout: nothing is laid out or hit, so no button is ever pressed
    /// and a text field gives back its text.</summary>
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }
}
