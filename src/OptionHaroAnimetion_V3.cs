/*
 * Pulses the attached Image by lowering its alpha until it drops below 0, then raising it until it
 * passes 1, at animetionTime alpha per second. The alpha is logged each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionHaroAnimetion_V3 : MonoBehaviour {
	private Image animationImage; 
	private Color alpheColor;
	[SerializeField]
	private float animetionTime = 1.0f;
	private bool changeFlg = true;

	// Use this for initialization
	void Start () {
		animationImage = gameObject.GetComponent<Image>();
		alpheColor = Color.white;

		Debug.Log(alpheColor.a);
	}
	
	// Update is called once per frame
	void Update () {
		float updateColor = Time.deltaTime * animetionTime;

		if(changeFlg)
		{
			alpheColor.a -= updateColor;
		}
		else
		{
			alpheColor.a += updateColor;
		}
		
		animationImage.color = alpheColor;
				Debug.Log(alpheColor.a);

		if(alpheColor.a < 0) 
		{
			changeFlg = false;
		}
		else if(alpheColor.a > 1.0f) 
		{
			changeFlg = true;
		}
	}
}
