/*
 * Builds an automatic formation of the given type for the force at offset, after storing that
 * offset in ForceList_V3.
 */
using UnityEngine;

public class EditAutoForceObject_V3 : MonoBehaviour
{

	public int offset = 0;

	public void OnClickAutoFormation(int type){
		ForceList_V3.m_forceOffset = offset;
		EditForceBulider_V3 editBulider = new EditForceBulider_V3 ();
		editBulider.init ();
		editBulider.createForce (type, 0, null, offset, null);
	}

}
