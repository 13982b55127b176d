/*
 * Shows a New or Clear badge on a stage entry from the stage's data. SetData stores the data and
 * UpdateTexture applies it. Only open normal quests can show a badge: New when no points are
 * accumulated yet, Clear once the accumulated points reach the next open border. Every other case,
 * including missing data, hides the badge parent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALVEDEX.Scene.Building
{
    public class BuildingStageIcon : MonoBehaviour
    {
        private enum IconType
        {
            New,
            Clear,
        }

        [SerializeField] private BuildingTextureManager m_textureManager;
        [SerializeField] private GameObject             m_iconParent;
        /// <summary>
        /// Indexed by IconType, so element 0 must be the New image and element 1 the Clear image.
        /// </summary>
        [SerializeField] private Image[]                m_icons;

        private BuildingStageListData m_stageListData;

        public void SetData(BuildingStageListData stageListData)
        {
            m_stageListData = stageListData;
        }

        public void UpdateTexture()
        {
            // Missing data hides the badge instead of failing.
            if (null == m_stageListData)
            {
                m_iconParent.SetActive(false);
                return;
            }

            if (m_stageListData.IsNormalQuest() && m_stageListData.isOpen)
            {
                // Zero points is checked first, so New wins even when the border is also 0. For
                // example, accumulated 0 with border 0 shows New, while accumulated 500 with
                // border 500 shows Clear.
                if( m_stageListData.accumPoint == 0)
                {
                    m_icons[(int)IconType.New].gameObject.SetActive(true);
                    m_textureManager.SetSprite(BuildingTextureManager.TextureKind.New,
                                               m_icons[(int)IconType.New]);
                    m_iconParent.SetActive(true);
                }
                else if(m_stageListData.accumPoint >= m_stageListData.nextOpenBorderPoint)
                {
                    m_icons[(int)IconType.Clear].gameObject.SetActive(true);
                    m_textureManager.SetSprite(BuildingTextureManager.TextureKind.Clear,
                                               m_icons[(int)IconType.Clear]);
                    m_iconParent.SetActive(true);
                }
                else
                {
                    m_iconParent.SetActive(false);
                }
            }
            else
            {
                m_iconParent.SetActive(false);
            }
        }
    }
}
