/*
 * Scrolls two background panels left every frame and moves each one back to the appear position
 * once it passes the vanish position, so the backdrop repeats without end. Start puts one
 * background texture on both panels and on each panel's first child, and puts a logo texture on
 * the child named Logo. Update then moves both panels by the same distance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メイン画面の背景アニメーション
/// </summary>
public class HomeSceneBgAnimation_V3 : MonoBehaviour {

	/// <summary>
	/// メイン画面背景のスピード
	/// </summary>
	[SerializeField]
	private float				m_speed;

	/// <summary>
	/// メイン画面背景１
	/// </summary>
	[SerializeField]
	private GameObject			bg_1;

	/// <summary>
	/// メイン画面背景２
	/// </summary>
	[SerializeField]
	private GameObject			bg_2;

	/// <summary>
	/// 消える位置X
	/// </summary>
	[SerializeField]
	private float				disappearX;

	/// <summary>
	/// 出現位置X
	/// </summary>
	[SerializeField]
	private float				appearX;

	void Start()
	{
		{
			string path = GameResourcesRoot.V3_PATH + "home/bg/home_bg.png";
			Texture texture = IResTextureManager.getTexture( path );
			{
				bg_1.GetComponent<RawImage>().texture = texture;
				bg_1.transform.GetChild(0).GetComponent<RawImage>().texture = texture;
			}

			bg_2.GetComponent<RawImage>().texture = texture;
			bg_2.transform.GetChild(0).GetComponent<RawImage>().texture = texture;
		}

		{
			string path = GameResourcesRoot.V3_PATH + "home/bg/home_bg_logo.png";
			Texture texture = IResTextureManager.getTexture( path );
			transform.FindChild("Logo").GetComponent<RawImage>().texture = texture;
		}
	}

	void Update()
	{
		// The distance per frame is m_speed units per second times the frame time. For example, a
		// speed of 100 at 0.02 s moves each panel 2 units left.
		Vector2 speed = Vector2.left * Time.deltaTime * m_speed;
		bg_1.transform.Translate(speed);
		bg_2.transform.Translate(speed);
		if (bg_1.transform.localPosition.x <= disappearX) {
			// The panel jumps straight to appearX, and its y and z are set to zero.
			bg_1.transform.localPosition = new Vector3(appearX, 0f, 0f);
		}
		if (bg_2.transform.localPosition.x <= disappearX) {
			bg_2.transform.localPosition = new Vector3(appearX, 0f, 0f);
		}
	}
}
