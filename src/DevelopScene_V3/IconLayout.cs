/*
 * Empty component; SeriesLayout parents its spawned icons under this object.
 */
using UnityEngine;

namespace DevelopScene_V3
{
	public class IconLayout : MonoBehaviour {
		
		void Start () {

		}
	}
}
