/*
 * Builds the area-select map for the chosen series and mode, then frames it in a scroll view. Init
 * reloads local save data, clears old nodes, instantiates one node per matching scenario at its
 * stored coordinate, and records which nodes are capturing and which was played last.
 * fixAreaScrollView then shifts every child so the visible nodes' bounding box is centred on the
 * content origin, resizes the content to that box plus a margin, and starts pinch scaling. A
 * delayed call then scrolls the content onto the last played node, or else the first node in
 * nodeList. ModeButton toggles the selected mode and reruns Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

// エリアセレクト画面のスクロールビューのプログラム
// Pinchのプログラムと連携する
// 初めから表示されているAreaに一番近い場所にスクロールビューを表示するように調整する
public class AreaSelectScrollView_V3 : MonoBehaviour {
	[SerializeField]
	private PinchScalingManager pinchScalingManager;
	// AreaNode
	[SerializeField]
	private GameObject areaNode;
	// ScrollViewContent
	[SerializeField]
	private Transform content;
	// ModeSelectButton ( Normal / Hard )
	[SerializeField]
	private Button modeButton;
	[SerializeField]
	private Sprite[] modeSp;
	[SerializeField]
	private Image[] areaBGImage;
	[SerializeField]
	private Sprite[] areaBGSp;
	[SerializeField]
	private Text[] areaStageTitle;
	[SerializeField]
	private Outline[] titleOutline;
	[SerializeField]
	private Text[] areaStageEN;
	[SerializeField]
	private Outline[] ENOutline;
    [SerializeField]
    private float FixContentWidth = 500;
    [SerializeField]
    private float FixContentHeight = 500;
    /// <summary>
    /// Nodes in the Capturing state; if none exist after Init, it holds the last Clear node seen
    /// instead, so ContentInvoke always has an element 0 to read.
    /// </summary>
    private List<AreaNode_V3> nodeList = new List<AreaNode_V3>();

	private bool isHard;
    /// <summary>
    /// Set to the node whose series, map and index match GlobalDatas_V3.LastSelectedScenarioMap;
    /// when several match, the last one in list order wins.
    /// </summary>
    private AreaNode_V3 lastPlayNode;


    private void ChangeHardModeBG () {
		// Pairs images and sprites by index, so areaBGSp needs at least as many entries as
		// areaBGImage.
		for ( int i = 0; i < areaBGImage.Length; ++i ) {
			areaBGImage[i].sprite = areaBGSp[i];
		}
	}

	/// <summary> CheckIsHard </summary>
	private bool CheckIsHard () {
		bool isHard = false;

		return isHard;
	}

	/// <summary> "0xRRGGBB" => Color </summary>
	private Color ToRGB (uint val) {
		float kInv255 = 1.0f / 255.0f;
		Color color = Color.black;
		color.r = kInv255 * ((val >> 16) & 0xFF);
		color.g = kInv255 * ((val >> 8) & 0xFF);
		color.b = kInv255 * ((val) & 0xFF);
		color.a = 1.0f;
		return color;
	}

	public void Init () {
		LocalSaveData_V3.load_file();

		// Normal / Hard Mode: Need Clear Action 
		isHard = CheckIsHard();

		if ( isHard ) {
			ChangeHardModeBG();
		}

		// Old nodes are removed first so a rerun from ModeButton does not stack a second set on
		// top of the first.
		clearContent();
		List<ScenarioInfoBaseParam_V3> allScenarioInfoList = getScenarioInfoList();
		List<ScenarioInfoBaseParam_V3> canAppearList = new List<ScenarioInfoBaseParam_V3>();

		int allScenarioCount = 0;
		//Show Scenario List Which Main Story Is Capturing
		if ( allScenarioInfoList.Count == 0 ) {
			if ( ScenarioData_V3.selectedMode == 1 ) {
				Debug.LogError( "Show Normal Scenario Info List is None!!!" );
			}
			else {
				Debug.LogError( "Show Hard Scenario Info List is None!!!" );
			}
		}
		else {
            nodeList.Clear();
			//default
		    AreaNode_V3 defaultNode = new AreaNode_V3();
			// Every matching scenario gets a node, but only nodes that pass canAppear are added to
			// canAppearList and used to size and centre the scroll view.
			foreach ( ScenarioInfoBaseParam_V3 info in allScenarioInfoList ) {
				GameObject newNode = Instantiate( areaNode );
				newNode.transform.SetParent( content );
				newNode.transform.localScale = new Vector3( 1,1,1 );
				newNode.transform.localPosition = new Vector3( (float)info.coordinate[0], (float)info.coordinate[1], 0 );

				AreaNode_V3 node = newNode.GetComponent<AreaNode_V3>();
				// allScenarioCount counts every node already placed, so each node receives its
				// zero-based position in the filtered list.
				node.SetNode( info, allScenarioCount );
				node.Apear();

				if ( node.canAppear() ) {
					setContentInitSize( info );
					canAppearList.Add( info );
				
					((Object)newNode).name = info.id;
				}

				if ( node.GetState() == AreaNode_V3.State.Capturing ) {
					nodeList.Add( node );
				}
                else if (node.GetState() == AreaNode_V3.State.Clear ) {
                    // Overwritten on each Clear node, so the fallback is the last cleared node in
                    // list order.
                    defaultNode = node;
                }
                if (GlobalDatas_V3.LastSelectedScenarioMap.ContainsKey(node.SeriesID))
                {
                    if(node.MapID==GlobalDatas_V3.LastSelectedScenarioMap[node.SeriesID].Key)
                    {
                        if (node.Index == GlobalDatas_V3.LastSelectedScenarioMap[node.SeriesID].Value)
                        {
                            lastPlayNode = node;
                        }
                    }
                }
                

                allScenarioCount++;

				if ( isHard ) {
					// Hard Mode Color Change
					GameObject title = newNode.transform.FindChild( "Title" ).gameObject;
					title.GetComponent<Text>().color = ToRGB( 0xF1C015 );
					title.GetComponent<Outline>().effectColor = ToRGB( 0x922D00 );

					GameObject en = newNode.transform.FindChild( "EN" ).gameObject;
					en.GetComponent<Text>().color = ToRGB( 0xF18715 );
					en.GetComponent<Outline>().effectColor = ToRGB( 0x922D00 );
				}
            }
            // With no capturing node, defaultNode is used so ContentInvoke still has something to
            // centre on.
            if (nodeList.Count==0)
            {
                nodeList.Add(defaultNode);
            }

            // Reset before fitting; the final position is set later by ContentInvoke.
            content.transform.localPosition = Vector3.zero;
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(100,100);
            fixAreaScrollView( canAppearList );
		}

	}

	// Area Mode Select (Normal / Hard )
	public void ModeButton () {
		//Normal Mode Now
		if ( ScenarioData_V3.selectedMode == 1 ) {
			// Not Play Hard Mode, Button Can Select
			if(ScenarioContent_V3.HardModeCanFree(ScenarioData_V3.selectedSeriesID)&&
				ScenarioContent_V3.HaveEven(ScenarioData_V3.MasterScenarioInfoList)) {
				modeButton.image.sprite = modeSp[1];
				// Mode 2 is hard and 1 is normal; switching to hard requires both
				// ScenarioContent_V3 checks, while switching back to normal is unconditional.
				int mode = 2;
				ScenarioData_V3.selectedMode = mode;
				Init();
			}
			else {
				Debug.Log("Hard Mode Has Not Free!");
			}

		}
		//Hard Mode Now
		else {
			modeButton.image.sprite = modeSp[0];
			int mode = 1;
			ScenarioData_V3.selectedMode = mode;
			Init();
		}
	}

	/// <summary>
	/// ユーザーが選択したノードのリストを返す関数
	/// </summary>
	/// <returns></returns>
	List<ScenarioInfoBaseParam_V3> getScenarioInfoList() {
		List<ScenarioInfoBaseParam_V3> scenarioInfo = new List<ScenarioInfoBaseParam_V3>();
		// Keeps master-list order, which becomes the node index order in Init.
		foreach ( ScenarioInfoBaseParam_V3 info in ScenarioData_V3.MasterScenarioInfoList ) {
			if ( info.series == ScenarioData_V3.selectedSeriesID && info.mode == ScenarioData_V3.selectedMode ) {
				scenarioInfo.Add( info );
			}
		}

		return scenarioInfo;
	}

	/// <summary>
	/// ノードの座標に合わせてcontentの初期サイズを設定する関数
	/// </summary>
	/// <param name="info"></param>
	private void setContentInitSize ( ScenarioInfoBaseParam_V3 info ) {
		float parentWidth = content.GetComponent<RectTransform>().rect.width;
		float parentHeight = content.GetComponent<RectTransform>().rect.height;
		float childWidth = areaNode.GetComponent<RectTransform>().rect.width;
		float childHeight = areaNode.GetComponent<RectTransform>().rect.height;

		float offsetWidth = 100;
		float offsetHeight = 100;


		// Distance from the origin to the node's far edge; for x = 300 and a node width of 200
		// this is 400.
		float nodeWidth = Mathf.Abs( info.coordinate[0] ) + ( childWidth / 2 );
		float nodeHeight = Mathf.Abs( info.coordinate[1] ) + ( childHeight / 2 );

		float initWidth = 0;
		float initHeight = 0;
		//Init Width 
		// パネルの縦or横の高さは、（エリアの座標）＋（エリアの縦or横の高さの+－エリアの高さ）＋offsetが最低高さ

		if ( nodeWidth > parentWidth/2 ) {
			initWidth = nodeWidth*2 + offsetWidth;
		}
		
		if(nodeHeight > parentHeight/2) {
			initHeight = ( nodeHeight * 2 ) + offsetHeight;
		}

		
		content.GetComponent<RectTransform>().sizeDelta = new Vector2( initWidth, initHeight );
	}

	/// <summary>
	/// まずはスクロールビューを調整する
	/// </summary>
	//scenarioInfoList=>すべてのノードの中で可視化されているノード
	/// <param name="scenarioInfoList"></param>
	private void fixAreaScrollView( List<ScenarioInfoBaseParam_V3> scenarioInfoList ) {
		//左（x最小），上（y最大）を取得する
		var newContentLeftTopVec = getNewContentLeftTopVector( scenarioInfoList );
		//右（x最大），下（y最小）を取得する
		var newContentRightBottomVec = getNewContentRightBottomVector( scenarioInfoList );

		// Bounding box of visible nodes including half a node on each side; e.g. x coordinates
		// −100 and 300 with width 200 give −200..400 and centre x 100.
		Vector2 newContentCenterPosition = getContentCenterVector( newContentLeftTopVec, newContentRightBottomVec );

		//contentの中のノードの位置を調整してからcontentを調整する
		fixNewContent( newContentLeftTopVec, newContentRightBottomVec, newContentCenterPosition );

		// Moves every child of content, the arrow panel included, by minus the centre, so the box
		// becomes symmetric about the origin; in the example it spans −300..300.
		fixAreaSelectNodePosition( -newContentCenterPosition.x, -newContentCenterPosition.y );
		var contentSise = content.GetComponent<RectTransform>().sizeDelta;

		// Runs after the content has its final size and node positions.
		pinchScalingManager.Init();
	}

	private void fixAreaSelectNodePosition( float fixPosX, float fixPosY ) {
		foreach ( Transform child in content ) {
			var newPositionX = child.localPosition.x + fixPosX;
			var newPositionY = child.localPosition.y + fixPosY;
			child.localPosition = new Vector3( newPositionX, newPositionY, 0 );
		}
	}

	/// <summary>
	/// 新しいcontentのベクトルを求める
	/// </summary>
	//上下左右のベクトルを調整して、ドラッグで最大動かせる範囲を定義する。
	/// <param name="leftTopVec"></param>
	/// <param name="rightBottomVec"></param>
	/// <param name="offsetVec"></param>
	private void fixNewContent( Vector2 leftTopVec, Vector2 rightBottomVec, Vector2 offsetVec) {
		// Same shift as the nodes receive, so the sizes match the moved layout.
		var fixLeftTopVec = new Vector2( leftTopVec.x + (-offsetVec.x), leftTopVec.y + (-offsetVec.y));
		var fixRightBottomVec = new Vector2( rightBottomVec.x + ( -offsetVec.x ), rightBottomVec.y + ( -offsetVec.y ) );

		// Because the box is now symmetric, twice the right edge is its full width; with a right
		// edge of 300 and FixContentWidth 500 the width is 1100. Height uses the top edge the same
		// way.
		var newContentWidth = ( fixRightBottomVec.x * 2 ) + FixContentWidth;
		var newContentHeight = ( fixLeftTopVec.y * 2 ) + FixContentHeight;
		content.GetComponent<RectTransform>().sizeDelta = new Vector2( newContentWidth, newContentHeight );
        // Invoked by method name after 0.1 seconds, so renaming ContentInvoke breaks this call
        // silently.
        Invoke("ContentInvoke", 0.1f);
	}
    private void ContentInvoke()
    {
        if (nodeList[0] != null)
        {
            if (lastPlayNode != null)
            {
                // Placing content at minus a node's local position brings that node to the
                // content's parent origin.
                content.transform.localPosition = new Vector3(-lastPlayNode.transform.localPosition.x, -lastPlayNode.transform.localPosition.y);
            }
            else
            {
                content.transform.localPosition = new Vector3(-nodeList[0].transform.localPosition.x, -nodeList[0].transform.localPosition.y);
            }
        }
        else
        {
            content.transform.localPosition = Vector3.zero;
        }
    }

	/// <summary>
	/// 新しい左上ベクトルの取得
	/// </summary>
	/// <param name="scenarioInfoList"></param>
	/// <returns></returns>
	private Vector2 getNewContentLeftTopVector( List<ScenarioInfoBaseParam_V3> scenarioInfoList ) {
		var scenarioInfoListX = new List<float>();
		var scenarioInfoListY = new List<float>();
		foreach ( var scenarioInfo in scenarioInfoList ) {
			scenarioInfoListX.Add( scenarioInfo.coordinate[0] );
			scenarioInfoListY.Add( scenarioInfo.coordinate[1] );
		}

		float childWidth = areaNode.GetComponent<RectTransform>().rect.width;
		float childHeight = areaNode.GetComponent<RectTransform>().rect.height;

		float x = childWidth / 2;
		float y = childHeight / 2;

		// Linq Min and Max throw on an empty list, so at least one node must pass canAppear before
		// this runs.
		var minX = scenarioInfoListX.Min() - x;
		var maxY = scenarioInfoListY.Max() + y;

		Vector2 lefTopVec = new Vector2( minX, maxY );

		return lefTopVec;
	}

	/// <summary>
	/// 右下ベクトルの取得
	/// </summary>
	/// <param name="scenarioInfoList"></param>
	/// <returns></returns>
	private Vector2 getNewContentRightBottomVector( List<ScenarioInfoBaseParam_V3> scenarioInfoList ) {
		var scenarioInfoListX = new List<float>();
		var scenarioInfoListY = new List<float>();
		foreach ( var scenarioInfo in scenarioInfoList ) {
			scenarioInfoListX.Add( scenarioInfo.coordinate[0] );
			scenarioInfoListY.Add( scenarioInfo.coordinate[1] );
		}

		float childWidth = areaNode.GetComponent<RectTransform>().rect.width;
		float childHeight = areaNode.GetComponent<RectTransform>().rect.height;

		float x = childWidth / 2;
		float y = childHeight / 2;

		var maxX = scenarioInfoListX.Max() + x;
		var minY = scenarioInfoListY.Min() - y;

		Vector2 rightBottomVec = new Vector2( maxX, minY );

		return rightBottomVec;
	}

	/// <summary>
	/// 左上ベクトルと右下ベクトルからcontentの中央のベクトルを求める
	/// </summary>
	/// <param name="tran1"></param>
	/// <param name="tran2"></param>
	/// <returns></returns>
	private Vector2 getContentCenterVector( Vector2 tran1, Vector2 tran2) {
		Vector2 newContentCenterVector = new Vector2( ( tran1.x + tran2.x ) / 2, (tran1.y + tran2.y ) / 2 );

		return newContentCenterVector;
	}

	/// <summary>
	/// 動的に生成されたノードは消去する
	/// </summary>
	private void clearContent() {
		foreach ( Transform child in content ) {
			// The arrow panel itself is kept, but all of its children are destroyed below.
			if ( child.gameObject.name == "ShowArrowPanel" ) { continue; }
            // Destroy takes effect at the end of the frame, so these children still exist while
            // Init builds the new nodes.
            Destroy(child.gameObject);
		}
		var panel = content.FindChild("ShowArrowPanel");
		foreach(Transform child in panel) {
			Destroy( child.gameObject );
		}
	}
}
