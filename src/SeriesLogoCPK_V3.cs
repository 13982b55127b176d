/*
 * Parses number as a series id and looks it up in SeriesList.xml. If the id is listed, or is 0,
 * and is below 90, the parent is enabled and logo_NN.png is loaded, so id 7 loads logo_07.png.
 * Otherwise the parent is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeriesLogoCPK_V3 : MonoBehaviour {

	[SerializeField] private string number = "00";

	// Use this for initialization
	void Start () {

		IResXmlReader.ReadData data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH+ "SeriesList.xml", false);
		int id = int.Parse(number);
		string name = data.getData("SL/ID" + id);
		if (null != name || 0 == id) {

			if (id < 90) {

				transform.parent.gameObject.SetActive (true);
	
				string path = GameResourcesRoot.TEXTURE_PATH + "logo/logo_" + string.Format ("{0:00}", id) + ".png";
				transform.GetComponent<RawImage>().texture = IResTextureManager.getTexture (path);

			} else {
				transform.parent.gameObject.SetActive (false);
			}
		} else {
			transform.parent.gameObject.SetActive (false);
		}
	}
}
