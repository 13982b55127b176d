/*
 * On Awake, stretches the mask's height to the window height while keeping its width.
 */
using UnityEngine;

namespace ALVEDEX.Scene.Building
{
	public class BuildingMask : MonoBehaviour
	{
		[SerializeField] private RectTransform m_myRectTransform;

		private void Awake()
		{
			m_myRectTransform.sizeDelta = new Vector2(m_myRectTransform.sizeDelta.x,
													  IResSceneManager.m_instance.getWindowSize().y);
		}
	}
}
