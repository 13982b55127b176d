/*
 * Hides list icons outside the visible rows of a scrolled grid of 8 columns, after the list
 * builder sets isMakeFinished.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EditIconController : MonoBehaviour
{
	// リストアイコン数
	[SerializeField]
	private int iconCount;
	// 縦列Line数
	[SerializeField]
	private int lineCount;
	// 現在上辺のLine
	[SerializeField]
	private int currentTopLine;
	// ひとつ前の上辺のLine
	private int previousTopLine;
	[SerializeField]
	private GridLayoutGroup gridLayoutGroup;   // scrollViewのGridLayoutコンポーネント
	[SerializeField]
	private ContentSizeFitter contentSizeFilter;
	[SerializeField]
	private List<GameObject> icons = new List<GameObject>();  // アイコン格納リスト
	
	public	bool isMakeFinished;

	// Use this for initialization
	void Start()
	{
		
	}
	
	void OnEnable()
	{
		
	}
	
	// 初期化
	void Init()
	{
		icons.Clear();
		for (int i = 0; i < transform.childCount; i++) {
			icons.Add(transform.GetChild(i).gameObject);
		}
		
		iconCount = icons.Count;
		// Rows are counted as iconCount / 8 + 1, so 33 icons give 5; with fewer than 5 rows no
		// culling happens.
		lineCount = iconCount / 8 + 1;
		currentTopLine = previousTopLine = 0;
	}

	void Update()
	{
		if (isMakeFinished) {
			Init();   // アイコンを格納
			contentSizeFilter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;     // FitModeを解除して位置移動できるようにする
			gridLayoutGroup.enabled = false;
			isMakeFinished = false;
		}
		
		if (lineCount < 5) {
			return;
		}
		
		// スクロール座標を調べる
		var y = transform.localPosition.y;
		// Each row is treated as 81 units of scroll offset. The top row is the one before the
		// first row whose start passes y, so y = 200 gives row 2. If no row passes y, the previous
		// value stays.
		for (int i = 0; i < lineCount; i++) {
			if (i * 81 > y) {
				currentTopLine = i - 1;
				break;
			}
		}
		// 一番上から見えているラインを割り出す
		if (currentTopLine < 0) {
			currentTopLine = 0;
		}
		// ブレーキ
		if (currentTopLine == previousTopLine) {
			return;
		}
		// 前回座標を更新
		previousTopLine = currentTopLine;
		
		for (int i = 0; i < iconCount; i++) {
			// Keeps 33 icons active, from the top row's first icon through 32 more; for top row 2
			// that is icons 16 to 48.
			if (i >= (currentTopLine * 8) && i <= (currentTopLine * 8 + (4 * 8))) {
				icons[i].SetActive(true);
			} else {
				icons[i].SetActive(false);
			}
		}
	}
   
}
