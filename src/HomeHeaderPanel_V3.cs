/*
 * Fills two header text labels; Init accepts five strings but writes only cp and gp.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeHeaderPanel_V3 : MonoBehaviour
{
	[SerializeField]
	private Text CP;

	[SerializeField]
	private Text GP;

	public void Init(string normal, string gold, string platinum, string cp, string gp)
	{
		CP.text = cp;
		GP.text = gp;
	}
}
