/*
 * Decides from a set of stages which release popup is due, then shows it at most once.
 * CheckPointReached must run before Show, because Show does nothing while the stored type is Non.
 * After showing, Show clears the building event info in local save data and resets the type to
 * Non, so later calls stay silent until CheckPointReached finds a reached point again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace ALVEDEX.Scene.Building
{
    public class BuildingReleasePopup : MonoBehaviour
    {
        enum ReleasePopupType
        {
            Non,
            Border,
            Max,
        }

        [SerializeField] private BuildingTextureManager m_textureManager;
        [SerializeField] private PopupCanvas            m_popupCanvas;
        [SerializeField] private Image                  m_button;

        private ReleasePopupType m_popupType;

        public bool IsShow()
        {
            return ReleasePopupType.Non != m_popupType;
        }

        public void CheckPointReached(IEnumerable<BuildingStageListObject> stages)
        {
            // Max outranks Border: if one stage hit its maximum and another only its border, the
            // Max popup is chosen.
            if (stages.Any(_stage => _stage.IsMaxPointReached()))
            {
                m_popupType = ReleasePopupType.Max;
            }
            else if(stages.Any(_stage=> _stage.IsBorderPointReached()))
            {
                m_popupType = ReleasePopupType.Border;
            }
            else
            {
                m_popupType = ReleasePopupType.Non;
            }
        }

        public void Show(PopupCanvas.Callback eventCallback, PopupCanvas.Callback closeCallback)
        {
            if (ReleasePopupType.Non == m_popupType)
            {
                return;
            }

            //ポップアップを出す
            m_textureManager.SetSprite(BuildingTextureManager.TextureKind.EventInfo, m_button);

            string text = "<color=yellow>";

            // Border gets the next-stage message and Max gets the points message. Both share the
            // closing text about collecting rewards from the event info page.
            if (ReleasePopupType.Border == m_popupType)
            {
                text += "次ステージ挑戦可能！\n戦艦 開発・設計ルート公開！";
            }
            else
            {
                text += "<size=26>ポイント達成！</size>";
            }

            text += "</color>\n\nイベントINFO内の報酬受取ページから\n報酬を受け取れます。\n\n";

            // Adding Disappear after the caller's handler makes either button close the popup once
            // that handler has run. A null handler from the caller just becomes Disappear alone.
            eventCallback += () => { m_popupCanvas.Disappear(); };
            closeCallback += () => { m_popupCanvas.Disappear(); };

            m_popupCanvas.Init(text.ToString(),
                               eventCallback,
                               closeCallback);
            LocalSaveData.ClearBuildingEventInfo();

            m_popupType = ReleasePopupType.Non;
        }
    }
}
