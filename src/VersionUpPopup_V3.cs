/*
 * Version-up popup component that stores serialized spacing and banner width values.
 */
using UnityEngine;

public class VersionUpPopup_V3 : MonoBehaviour
{
		[SerializeField]
		private float spacing;
		[SerializeField]
		private float bannerWidth;

		void Start ()
		{
				
		}

		void Update ()
		{
			
		}

		public void OKButton ()
		{
		}
}
