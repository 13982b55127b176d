/*
 * Captures the fonts of two GUIText components at startup and hands them to
 * IResUnityFontObject.createInstance together with the first font's size and a callback. The
 * callback compares the texture cached in Awake against the first font's current material texture.
 */
using System;
using UnityEngine;
public class IResUnityFontManager : MonoBehaviour
{
    public GUIText guitext;
	public Texture m_texture;
    public Material m_material;

    public GUIText guitext2;
    public Texture m_texture2;
    public Material m_material2;
		void Awake ()
		{
				// 通常テクスチャを管理
            m_texture = guitext.font.material.mainTexture;
            m_material = guitext.font.material;

        // ビットテクスチャを管理
            m_texture2 = guitext2.font.material.mainTexture;
            m_material2 = guitext2.font.material;
            IResUnityFontObject.createInstance(
                guitext.font, guitext.font.material.mainTexture,
                guitext.fontSize, textureCheckCallBack,
                guitext2.font, m_texture2);
		}
    public void textureCheckCallBack ()
    {
        if( !m_texture.Equals(guitext.font.material.mainTexture))
        {
        }
		}
}
