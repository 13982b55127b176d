/*
 * Cycles a set of group panels on a timer. The shown panel slides out to x = posX with iTween;
 * when that tween ends, the next active panel is reset to (posX, posY), slid in to x = 0, and
 * groupImage takes its sprite. RotationPanel picks the next panel into appearIndex and re-arms an
 * Invoke of RotationPanelLocalIndex. That method feeds appearIndex back to RotationPanel every
 * changeSpeed seconds while forcedIndex is above 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeLeaderPanelController_V3 : MonoBehaviour
{
	[SerializeField]
	private Image groupImage;

	[SerializeField]
	private List<Sprite> groupImageSprite;

	[SerializeField]
	private List<GameObject> aceGroupPanel;

	[SerializeField]
	private float posY;

	[SerializeField]
	private float posX = -500f;

	[SerializeField]
	private float moveSpeed = 0.5f;

	[SerializeField]
	private float changeSpeed = 10f;

	private int appearIndex;

	private int forcedIndex;

	private void Start()
	{
		foreach (GameObject item in aceGroupPanel)
		{
			item.transform.localPosition = new Vector2(posX, posY);
		}
	}

	public void SetForcedIndex(int in_int)
	{
		forcedIndex = in_int;
	}

	public void RotationPanel(int index)
	{
		// Rotation runs only while forcedIndex is above 1; at 0 or 1, neither this method nor the
		// timed callback does anything.
		if (forcedIndex > 1)
		{
			// Cancelling first leaves a single pending timer, so a direct call does not leave an
			// older timer to fire a second rotation.
			if (IsInvoking("RotationPanelLocalIndex"))
			{
				CancelInvoke("RotationPanelLocalIndex");
			}
			// Only indices 0 to 2 are handled, so at least three panels are needed. The next panel
			// is the first active one after index in cyclic order. Example: index 1, with only
			// panels 0 and 1 active, checks 2, then 0, and picks 0.
			switch (index)
			{
			case 0:
				DisappearPanel(0);
				if (aceGroupPanel[1].activeSelf)
				{
					appearIndex = 1;
				}
				else if (aceGroupPanel[2].activeSelf)
				{
					appearIndex = 2;
				}
				else if (aceGroupPanel[0].activeSelf)
				{
					appearIndex = 0;
				}
				break;
			case 1:
				DisappearPanel(1);
				if (aceGroupPanel[2].activeSelf)
				{
					appearIndex = 2;
				}
				else if (aceGroupPanel[0].activeSelf)
				{
					appearIndex = 0;
				}
				else if (aceGroupPanel[1].activeSelf)
				{
					appearIndex = 1;
				}
				break;
			case 2:
				DisappearPanel(2);
				if (aceGroupPanel[0].activeSelf)
				{
					appearIndex = 0;
				}
				else if (aceGroupPanel[1].activeSelf)
				{
					appearIndex = 1;
				}
				else if (aceGroupPanel[2].activeSelf)
				{
					appearIndex = 2;
				}
				break;
			}
			Invoke("RotationPanelLocalIndex", changeSpeed);
		}
	}

	public void RotationPanelLocalIndex()
	{
		if (forcedIndex > 1)
		{
			int num = appearIndex;
			RotationPanel(num);
		}
	}

	public void AppearPanelIndex(byte index)
	{
		Invoke("RotationPanelLocalIndex", changeSpeed);
		// Checks index, then the next two positions modulo Count; with three panels and index 2,
		// the order is 2, 0, 1. If none is active, appearIndex keeps its old value.
		if (aceGroupPanel[index].activeSelf)
		{
			appearIndex = index;
		}
		else if (aceGroupPanel[(index + 1) % aceGroupPanel.Count].activeSelf)
		{
			appearIndex = (index + 1) % aceGroupPanel.Count;
		}
		else if (aceGroupPanel[(index + 2) % aceGroupPanel.Count].activeSelf)
		{
			appearIndex = (index + 2) % aceGroupPanel.Count;
		}
		aceGroupPanel[appearIndex].transform.localPosition = new Vector2(posX, posY);
		StartMove(appearIndex);
	}

	private void AppearPanel()
	{
		aceGroupPanel[appearIndex].transform.localPosition = new Vector2(posX, posY);
		StartMove(appearIndex);
	}

	private void DisappearPanel(int index)
	{
		// When the slide-out ends, iTween calls AppearPanel on this object, which brings in the
		// panel chosen in appearIndex.
		iTween.MoveTo(aceGroupPanel[index], iTween.Hash("x", posX, "isLocal", true, "time", moveSpeed, "oncompletetarget", base.gameObject, "oncomplete", "AppearPanel"));
	}

	private void StartMove(int index)
	{
		groupImage.sprite = groupImageSprite[index];
		iTween.MoveTo(aceGroupPanel[appearIndex], iTween.Hash("x", 0, "isLocal", true, "time", moveSpeed));
	}
}
