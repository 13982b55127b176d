/*
 * Keeps a series filter number and logo for each list tab and drives the filter panel's title and
 * target image. ListTabCheck runs on a tab change: it loads that tab's stored number and image,
 * then shows or hides the series title read from the shared SeriesList.xml data. A series button
 * calls OnClickSeriesFilter, which sets the working number, copies the button's logo, switches the
 * sort filter popup to view 0 and hides this panel. SeriesFilterNumber then writes the number and
 * image back for the tab and returns the number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class ListSeriesFilter_V3 : MonoBehaviour 
{
	/// <summary>
	/// Last filter number saved per tab by SeriesFilterNumber and restored by ListTabCheck; zero,
	/// the default, means no series filter and hides the title.
	/// </summary>
	private int MSFilterData;
	private int ShipFilterData;
	private int CharacterFilterData;
	private int AceMSFilterData;
	private int AceCharacterFilterData;
	
	[HideInInspector]
	public Texture m_MSFilterImage;
	
	[HideInInspector]
	public Texture m_ShipFilterImage;
	
	[HideInInspector]
	public Texture m_CharacterFilterImage;
	
	[HideInInspector]
	public Texture m_AceMSFilterImage;
	
	[HideInInspector]
	public Texture m_AceCharacterFilterImage;
	
	//スクロールビューで移動してたときにスペシャルに入るとエラーになるのでボタンを押したとき移動させる
	private RectTransform m_Content;
	
	private EventSystem myEventSystem;
	
	private Texture m_NoneImage;
	
	/// <summary>
	/// Working filter number for the tab on screen: ListTabCheck loads it, OnClickSeriesFilter or
	/// ResetSeries change it, and SeriesFilterNumber stores it back.
	/// </summary>
	[HideInInspector]
	public int m_FilterNumber;
	
	[SerializeField] private SortFilterPopup_V3 m_sortFilterPopup;
	[SerializeField] private GameObject m_SeriesTitle;
	[SerializeField] private RawImage m_FilterTargetImage;
	
	void Awake()
	{
		if(m_data == null)
		{
			m_data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml");
		}
		if(myEventSystem == null)
		{
			// Finds the scene object named EventSystem; OnClickSeriesFilter reads its current
			// selection to learn which series button was pressed.
			myEventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
		}
		string _path = GameResourcesRoot.TEXTURE_PATH + "logo/logo_00.png";
		m_NoneImage = IResTextureManager.getTexture(_path);
		
		//スクロールビューで移動してたときにスペシャルに入るとエラーになるのでボタンを押したとき移動させる
		ScrollRect b = gameObject.GetComponent<ScrollRect>();
		if(b != null)
		{
			m_Content = b.content;
		}
	}
	
	void OnEnable()
	{
		if(m_Content != null)
		{
			// Only y is zeroed, so each time the panel is enabled the list starts from its top
			// while x keeps its value.
			Vector2	tmp = m_Content.anchoredPosition;
			tmp.y = 0;
			m_Content.anchoredPosition = tmp;
		}
	}
	//リストシーンから呼ばれる
	public void ListTabCheck(string current)
	{
		if(m_data == null)
		{
			m_data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml");
		}
		// If the placeholder is not loaded yet, it is loaded and all five saved images are seeded
		// with it; once loaded, this is skipped so saved images are kept.
		if(m_NoneImage == null)
		{
			string _path = GameResourcesRoot.TEXTURE_PATH + "logo/logo_00.png";
			m_NoneImage = IResTextureManager.getTexture(_path);
			
			m_MSFilterImage = m_NoneImage;
			m_CharacterFilterImage = m_NoneImage;
			m_ShipFilterImage = m_NoneImage;
			m_AceMSFilterImage = m_NoneImage;
			m_AceCharacterFilterImage = m_NoneImage;
		}
		
		switch (current) 
		{
		case "AceCharacter":
			if(m_AceCharacterFilterImage == null)
			{
				m_AceCharacterFilterImage = m_NoneImage;
			}
			
			m_FilterNumber = AceCharacterFilterData;
			m_FilterTargetImage.texture = m_AceCharacterFilterImage;
			break;
		case "AceMS":
			if(m_AceMSFilterImage == null)
			{
				m_AceMSFilterImage = m_NoneImage;
			}
			
			m_FilterNumber = AceMSFilterData;
			m_FilterTargetImage.texture = m_AceMSFilterImage;
			break;
		case "MS":
			if(m_MSFilterImage == null)
			{
				m_MSFilterImage = m_NoneImage;
			}
			
			m_FilterNumber = MSFilterData;
			m_FilterTargetImage.texture = m_MSFilterImage;
			break;
		case "Character":
			if(m_CharacterFilterImage == null)
			{
				m_CharacterFilterImage = m_NoneImage;
			}
			
			m_FilterNumber = CharacterFilterData;
			m_FilterTargetImage.texture = m_CharacterFilterImage;
			break;
		case "Ship":
			if(m_ShipFilterImage == null)
			{
				m_ShipFilterImage = m_NoneImage;
			}
			
			m_FilterNumber = ShipFilterData;
			m_FilterTargetImage.texture = m_ShipFilterImage;
			break;
		// OP and Item have no series filter: the number becomes 0, which hides the title, and the
		// target image is left as it was; an unknown tab keeps the previous number.
		case "OP":
			m_FilterNumber = 0;
			break;
		case "Item":
			m_FilterNumber = 0;
			break;
		default:
			break;
		}
		
		//タイトルの初期化
		if(m_FilterNumber == 0)
		{
			m_SeriesTitle.SetActive(false);
		}
		else
		{
			// Title is looked up by key, e.g. number 12 reads SL/ID12.
			string _title = m_data.getData(string.Concat("SL/ID", m_FilterNumber));
			m_SeriesTitle.SetActive(true);
			m_SeriesTitle.transform.GetComponent<FitTextScroll_V3>().SetText(_title);
		}
		
	}
	
	//シリーズフィルター画面のボタンが押されたら
	public int SeriesFilterNumber(string current)
	{
		if(m_data == null)
		{
			m_data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml");
		}
		
		//フィルター操作後のリストシーンのタイトルの初期化
		if(m_FilterNumber == 0)
		{
			m_SeriesTitle.SetActive(false);
		}
		else
		{
			string _title = m_data.getData(string.Concat("SL/ID", m_FilterNumber));
			m_SeriesTitle.SetActive(true);
			m_SeriesTitle.transform.GetComponent<FitTextScroll_V3>().SetText(_title);
		}
		
		//フィルターに使われた一覧の画像を記録し、選択する前に戻った時にもシリーズの絵柄が議に仕様にする
		switch (current) 
		{
		case "AceCharacter":
			AceCharacterFilterData = m_FilterNumber;
			m_AceCharacterFilterImage = m_FilterTargetImage.texture;
			break;
		case "AceMS":
			AceMSFilterData = m_FilterNumber;
			m_AceMSFilterImage = m_FilterTargetImage.texture;
			break;
		case "Character":
			CharacterFilterData = m_FilterNumber;
			m_CharacterFilterImage = m_FilterTargetImage.texture;
			break;
		case "MS":
			MSFilterData = m_FilterNumber;
			m_MSFilterImage = m_FilterTargetImage.texture;
			break;
		case "Ship":
			ShipFilterData = m_FilterNumber;
			m_ShipFilterImage = m_FilterTargetImage.texture;
			break;
		case "OP":
			break;
		case "Item":
			break;
		}
		return m_FilterNumber;
	}
	
	/// <summary>
	/// Shared by every instance and loaded lazily by whichever method first finds it null.
	/// </summary>
	static IResXmlReader.ReadData m_data = null;
	
	public void OnClickSeriesFilter(int seriesNumber)
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		
		// The selected object is the button that raised this click, and its logo becomes the
		// target image.
		GameObject _currentSelect = myEventSystem.currentSelectedGameObject;
		m_FilterNumber = seriesNumber;
		SetSeriesTitle(m_FilterNumber,_currentSelect);
		
		// The number is stored for the tab only when SeriesFilterNumber is called later.
		m_sortFilterPopup.ChangeView(0);
		gameObject.SetActive(false);
	}
	
	//シリーズのタイトルの初期化
	private void SetSeriesTitle(int seriesNumber,GameObject pushButton)
	{
		// Both branches copy the texture of the pressed button's SeriesLogoImage child, so the
		// number does not change the outcome.
		if(seriesNumber == 0)
		{
			//画像だけ変更する
			m_FilterTargetImage.texture = pushButton.transform.FindChild("SeriesLogoImage").GetComponent<RawImage>().texture;
		}
		else
		{
			//画像を変更する
			m_FilterTargetImage.texture = pushButton.transform.FindChild("SeriesLogoImage").GetComponent<RawImage>().texture;
		}
	}
	
	
	public void ResetSeries(int seriesNumber)
	{
		m_FilterNumber = seriesNumber;
		// Number is padded to two digits, e.g. 7 loads logo/logo_07.png and 0 loads the same
		// placeholder as Awake.
		string _path = GameResourcesRoot.TEXTURE_PATH + string.Format("logo/logo_{0:D2}.png", seriesNumber);
		m_FilterTargetImage.texture = IResTextureManager.getTexture(_path);
	}
}
