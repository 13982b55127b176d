/*
 * Hides or shows this object by setting its local scale to zero or one.
 */
using UnityEngine;

public class QuestInformationArrowController_V3 : MonoBehaviour
{
	public void ActiveAnimation_Hide(bool hideFlg)
	{
		if(hideFlg)
			this.transform.localScale = Vector3.zero;
		else
			this.transform.localScale = Vector3.one;
	}
}
