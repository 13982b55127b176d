/*
 * Shows a stat increase as sprites: a title picked from a type string and two rows of digit images
 * for the before and after values. Init hides every digit image before filling either row, so
 * digits left over from a longer earlier number don't stay visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class StepUpStatusFont_V3 : MonoBehaviour
{

	[SerializeField]
	private Image titleImage;
	[SerializeField]
	private Image[] beforeNumberImage;
	[SerializeField]
	private Image[] afterNumberImage;
	[SerializeField]
	private Sprite[] titleSp;
	[SerializeField]
	private Sprite[] numberSp;

	public void Init(string type, string beforeNum, string afterNum)
	{
		//タイトル
		setTitle( type);

		//数値画像
		numberImageInit();

		//強化前の数値
		setBeforeNumber(beforeNum);
		//強化後の数値
		setAfterNumber(afterNum);
	}

	/// <summary>
	/// タイトル
	/// </summary>
	/// <param name="type">Type.</param>
	private void setTitle(string type)
	{
		int number = getNumberSpriteIndex(type);
		titleImage.sprite = titleSp[number];
	}

	/// <summary>
	/// 強化前の数値
	/// </summary>
	/// <param name="num">Number.</param>
	private void setBeforeNumber(string num)
	{
		// Digits fill from the right: for "125", '5' goes to slot 0, '2' to slot 1 and '1' to slot
		// 2, and higher slots stay hidden.
		for(int i = 0; i < num.Length; ++i)
		{
			// Each character must be a digit and the string no longer than the image array,
			// because both indexes are used without checks.
			int number = num[i] - '0';
			beforeNumberImage[num.Length - i -1].sprite = numberSp[number];
			beforeNumberImage[num.Length - i -1].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 強化後の数値
	/// </summary>
	/// <param name="num">Number.</param>
	private void setAfterNumber(string num)
	{
		for(int i = 0; i < num.Length; ++i)
		{
			int number = num[i] - '0';
			afterNumberImage[num.Length - i -1].sprite = numberSp[number];
			afterNumberImage[num.Length - i -1].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 数値画像初期化
	/// </summary>
	private void numberImageInit()
	{
		foreach (Image image in beforeNumberImage) 
		{
			image.gameObject.SetActive (false);
		}
		foreach (Image image in afterNumberImage) 
		{
			image.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Any other type string falls to the last title, index 7, so titleSp needs at least eight
	/// sprites.
	/// </summary>
	private int getNumberSpriteIndex(string type)
	{
		if (type == "HP")
			return 0;
		else if (type == "命中")
			return 1;
		else if (type == "攻撃[近]")
			return 2;
		else if (type == "攻撃[中]")
			return 3;
		else if (type == "攻撃[遠]")
			return 4;
		else if (type == "防御")
			return 5;
		else if (type == "反応")
			return 6;
		else
			return 7;
	}
}
