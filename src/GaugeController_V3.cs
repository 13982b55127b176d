/*
 * Shows a material gauge. The first needMaterial child images are shown and the rest hidden, and
 * every shown image uses one sprite that says whether the owned material covers the need.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaugeController_V3 : MonoBehaviour {

    /// <summary>
    /// 必要素材
    /// </summary>
    private int needMaterial;

    /// <summary>
    /// 所持素材
    /// </summary>
    private int possessionMaterial;

    /// <summary>
    /// 素材が足りている時のテクスチャ
    /// </summary>
    [SerializeField]
    private Sprite m_PossessionMaterialTexture;

    /// <summary>
    /// 素材が足りない時のテクスチャ
    /// </summary>
    [SerializeField]
    private Sprite m_ShortageMaterialTexture;

    /// <summary>
    /// 外部からゲージの見た目を初期化させるAPI
    /// </summary>
    /// <param name="_needMaterial">Need material.</param>
    /// <param name="_possessionMaterial">Possession material.</param>
    public void InitGauge(int _needMaterial, int _possessionMaterial)
    {
        needMaterial = _needMaterial;
        possessionMaterial = _possessionMaterial;

        int count = 0;

        // Children are visited in hierarchy order. Example: need 3, owned 2, five children:
        // children 0–2 are shown with the shortage sprite and 3–4 are hidden; a need of 0 or less
        // hides them all.
        foreach(Transform child in transform)
        {
            if (count < needMaterial)
            {
                child.gameObject.SetActive(true);

                // Equal counts count as enough.
                child
                    .GetComponent<Image>()
                    .sprite
                    = 
                    
                    (needMaterial <= possessionMaterial) ? 
                        
                        //素材が足りているなら
                        m_PossessionMaterialTexture 
                    : 
                        //素材が足りないなら
                        m_ShortageMaterialTexture;
            }
            else
            {
                child.gameObject.SetActive(false);
            }

            count++;
        }
    }
}
