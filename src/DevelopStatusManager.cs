/*
 * Fills a unit's development status panel. Each status image gets the status background sprite,
 * the texts show the unit's stats read through MSObject, either the develop label or the clear
 * label is shown, and the unit thumbnail is loaded by id.
 */
using PrilaLio;
using UnityEngine;
using UnityEngine.UI;

public class DevelopStatusManager : MonoBehaviour
{
    /// <summary>
    /// Values index into m_statusText, so that array needs at least seven entries in this order.
    /// </summary>
    enum STATUS_LABEL
    {
        POINT = 0,
        HP = 1,
        HIT = 2,
        ATTACK = 3,
        DEFENCE = 4,
        RESPONSE = 5,
        WAKE = 6
    }

    [SerializeField]
    private DevelopTextureManager m_textureManager;
    [SerializeField]
    private RawImage m_unitThumbnail;
    [SerializeField]
    private Image[] m_statusImage;
    [SerializeField]
    private Text[] m_statusText;
    [SerializeField]
    private GameObject m_developText;
    [SerializeField]
    private GameObject m_clearText;
    [SerializeField]
    private CountNumbers m_developPoint;
    private Texture m_unitTexture;
    private MSObject m_unitStatus;

    /// <summary>
    /// 育成ステータスを生成
    /// </summary>
    /// <param name="unit">ユニット</param>
    /// <param name="point">育成ポイント</param>
    /// <param name="developPoint">育成可能ポイント</param>
    /// <param name="clear">育成クリアフラグ</param>
    public void CreateStatus(DataBaseUnit.UnitInfo unit, long point, long developPoint, bool clear)
    {
        foreach (Image image in m_statusImage)
        {
            m_textureManager.SetSprite(DevelopTextureManager.TextureKind.StatusBg, image);
        }

        // Stats are read from an MSObject built from the unit rather than from the unit info
        // directly.
        m_unitStatus = MSObject.createObject(unit);
        m_statusText[(int)STATUS_LABEL.POINT].text = developPoint.ToString();
        m_statusText[(int)STATUS_LABEL.HP].text = m_unitStatus.getHp().ToString();
        m_statusText[(int)STATUS_LABEL.HIT].text = m_unitStatus.getWeaponHit().ToString();
        m_statusText[(int)STATUS_LABEL.ATTACK].text = m_unitStatus.getWeaponPower().ToString();
        m_statusText[(int)STATUS_LABEL.DEFENCE].text = m_unitStatus.getDefence().ToString();
        m_statusText[(int)STATUS_LABEL.RESPONSE].text = m_unitStatus.getAbs().ToString();
        m_statusText[(int)STATUS_LABEL.WAKE].text = m_unitStatus.getNeedWake().ToString();

        // Only one of the two labels is active, and the point counter is only updated when the
        // unit is not cleared.
        if (clear)
        {
            m_developText.SetActive(false);
            m_clearText.SetActive(true);
        }
        else
        {
            m_developText.SetActive(true);
            m_clearText.SetActive(false);
            // The counter shows the points still needed, e.g. developPoint 500 with point 120
            // shows 380.
            m_developPoint.Make(developPoint - point, false);
        }

        // The thumbnail path is built from the MSObject id with a "msl_" prefix and a ".png"
        // suffix under card/unit.
        string path = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + m_unitStatus.getID() + ".png";
        m_unitThumbnail.texture = IResTextureManager.getTexture(path);
    }
}
