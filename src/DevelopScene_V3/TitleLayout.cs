/*
 * Shows a series title and loads the series logo texture, finding its Text and SeriesLogo children
 * in Start when they are not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DevelopScene_V3
{
	public class TitleLayout : MonoBehaviour 
	{
		[SerializeField]
		private Text titleText;

		[SerializeField]
		private RawImage seriesLogo;

		void Start () 
		{
			if(titleText == null)
				titleText = this.transform.FindChild ("Text").gameObject.GetComponent<Text> ();

			if(seriesLogo == null)
				seriesLogo = this.transform.FindChild ("SeriesLogo").gameObject.GetComponent<RawImage> ();
		}

		public void SetSeriesLogo(byte series)
		{
			// Series 5 gives TEXTURE_PATH followed by logo/logo_05.png.
			var fileName = string.Format("{0}{1}{2:D2}{3}",GameResourcesRoot.TEXTURE_PATH,"logo/logo_",series,".png");
			seriesLogo.texture = IResTextureManager.getTexture(fileName);

		}
	}
}
