/*
 * Captures the screen into a texture on request and draws it as a sprite. Setting create removes
 * the previous texture and asks IResSceneManager for a capture. Its callback stores the texture,
 * registers it as "cap_tex" and clears wait. From then on, each update draws it at the transform
 * position plus the offsets.
 */
using UnityEngine;

internal class screenShotObjct : IResObjectBase
{
    private GameObject m_object;

    public Texture2D texture;
    public float offset_x;
    public float offset_y;
    public float U;
    public float V;
    public Color color = Color.white;
    public float Width = 100;
    public float Height = 100;
    public float U2 = 1;
    public float V2 = 1;
    public bool create = false;
    private string path = string.Empty;
    public bool wait = true;

    override public void update()
    {
        if (create == true)
        {
            if (texture != null)
            {
                // The previously registered capture texture is removed before a new capture is
                // requested.
                IResTextureManager.deleteTexture(path);
            }
            {
                IResSceneManager.getInstance().screenCapture((Texture2D tex)=> { 
                     texture = tex;
                     wait = false; 

                     IResTextureManager.addTextureMap("cap_tex", tex);
                     path = "cap_tex";
                 });
            }
            wait = true;
            create = false;
        }
        // Draws only once a texture exists and the capture callback has cleared wait.
        if (texture != null && wait == false)
        {
            // Draws a Width by Height quad with UVs from (U, V) to (U2, V2), tinted by color.
            IRes2DManager.drawSprite(path, 0, 0, Width, Height, 0, IRes.Math.Matrix44.createTranslate(transform.position.x + offset_x, transform.position.y + offset_y, transform.position.z), color.r, color.g, color.b, color.a, U, V, U2, V2, false, false);
        }
    }
}
