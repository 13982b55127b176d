using UnityEngine;

/// <summary>
/// レーダーチャート。軸ごとの値(0〜1)から、中心から各軸へ伸ばした多角形の頂点を求める。
/// 軸 0 は真上、以降は時計回りに等間隔。
/// </summary>
public class RaderChartGlaph : MonoBehaviour
{
	/// <summary>
	/// 値 1 のときの中心からの長さ
	/// </summary>
	[SerializeField]
	private float radius = 100f;

	private float[] volumes = new float[0];

	/// <summary>
	/// 多角形の頂点(ローカル座標)
	/// </summary>
	public Vector2[] vertices = new Vector2[0];

	/// <summary>
	/// すべての軸の値を置き換える。update が true なら頂点を作り直す。
	/// </summary>
	public void SetVolume(float[] volumes, bool update)
	{
		this.volumes = (float[])volumes.Clone();
		if (update)
		{
			UpdateVertices();
		}
	}

	/// <summary>
	/// index の軸の値だけを置き換える
	/// </summary>
	public void SetVolume(int index, float volume, bool update)
	{
		volumes[index] = volume;
		if (update)
		{
			UpdateVertices();
		}
	}

	private void UpdateVertices()
	{
		vertices = new Vector2[volumes.Length];
		for (int i = 0; i < volumes.Length; i++)
		{
			float rad = Mathf.PI / 2f - 2f * Mathf.PI * i / volumes.Length;
			float length = radius * Mathf.Clamp01(volumes[i]);
			vertices[i] = new Vector2(Mathf.Cos(rad) * length, Mathf.Sin(rad) * length);
		}
	}
}
