/*
 * Holds the tutorial dialogue as two hard-coded tables of colored text segments and returns the
 * messages a caller asks for by index. Each message is a list of segments built through TEXT, and
 * each segment has one of three colors: white for ordinary text, or one of two colors read from
 * static fields on TutorialMenuScene. createTutorialText and createTutorialText2 each rebuild
 * their whole table on every call. They then copy the requested entries into a new outer list, in
 * the order the ids were given. The two tables are numbered independently, so an id only has
 * meaning together with the method it is passed to.
 */
using UnityEngine;

using System.Collections.Generic;


/// <summary>
/// Has only static members and keeps no state between calls. Every result is built fresh from the
/// literals below, so nothing here needs setup or a particular call order, and calls do not affect
/// one another.
/// </summary>
class TutorialTextDataBase {

	/// <summary>
	/// Builds one colored segment of a message. Every segment in both tables is created here, so
	/// the 0.9f passed as the second argument to createObject is shared by all tutorial text.
	/// Changing it here changes every segment at once; a segment that needs a different value would
	/// have to call createObject directly instead of going through this helper.
	/// </summary>
	public static IResFontSystem.IResStringData TEXT(string s, Color c) {
		// The string is passed exactly as written, including any embedded \n. Line breaks inside a
		// message therefore come from the literals themselves, not from this wrapper, and a new
		// line can start in the middle of a segment or at the start of the next one.
		return IResFontSystem.IResStringData.createObject(s,0.9f, c);
	}

	/// <summary>
	/// Returns messages from the first table, one inner list per id and in the same order as the
	/// ids. For example, createTutorialText(4, 5) yields two entries. Entry 4 has three segments
	/// (white, then the c3 color, then white), and entry 5 has a single white segment. Calling with
	/// no arguments gives an empty params array, so the result is an empty list rather than null.
	/// Passing a null array explicitly fails as soon as ids.Length is read in the loop.
	/// </summary>
	public static List<List<IResFontSystem.IResStringData>> createTutorialText(params int[] ids) {
		// Starts as null but is always replaced before the return, so this method never returns
		// null.
		List<List<IResFontSystem.IResStringData>> list = null;

		// Ordinary text is white. c1 and c3 are the two emphasis colors used for highlighted words
		// inside a message. The local names do not follow the field numbers: c1 takes m_textColor1
		// and c3 takes m_textColor2.
		Color c2 = Color.white;
		// Read from the static field on every call, because the table is rebuilt each time. Color
		// is a struct, so a later change to TutorialMenuScene.m_textColor1 shows up in the next
		// call's output but cannot reach values already passed to TEXT.
		Color c1 = TutorialMenuScene.m_textColor1;
		// Works the same way as c1 but reads m_textColor2. Within one message, segments of
		// different colors are separate TEXT calls, so highlighting a phrase means splitting the
		// sentence around it into several segments.
		Color c3 = TutorialMenuScene.m_textColor2;

		// Each inner list's position is its id. The //N comments are labels only and nothing
		// checks them. Inserting or removing an entry shifts every later id and silently changes
		// which message each caller receives, so new messages belong at the end. The labels here
		// run from 0 to 136, which gives 137 valid ids. The whole table, including every segment
		// object, is allocated again on each call, even when only one id is requested.
		List< List<IResFontSystem.IResStringData> > a = new List<List<IResFontSystem.IResStringData>>() {
			new List<IResFontSystem.IResStringData>() {//0
				// Id 0 is a real entry. Asking for 0 returns this one-segment white message rather
				// than failing.
				TEXT("ダミー",c2)
			},
			new List<IResFontSystem.IResStringData>() {//1
				TEXT("ようこそ！\nＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲの世界へ！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//2
				TEXT("私はゲーム説明のお手伝いをさせて頂きます\nノエル・アンダーソンです。\nよろしくお願いします。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//3
				TEXT("このゲームは、ガンダムワールドのさまざまなクエストを\n攻略して、多彩なモビルスーツやキャラクターを手に入れて\nあなただけの最強のチームを作る事が目的です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//4
				TEXT("その為に、まずモビルスーツ（ＭＳ）を手に入れる所から\n始めてみましょう。\n画面下にある",c2),
				TEXT("「ガシャ」",c3),
				TEXT("を選択してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//5
				TEXT("おめでとうございます！\nガシャで良いＭＳを手に入れたようですね！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//6
				TEXT("ガシャは、",c2),
				TEXT("ガシャ券",c1),
				TEXT("を使用するか",c2),
				TEXT("ＧＰ（課金）",c1),
				TEXT("を支払う事で\n実行する事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//7
				TEXT("新しいＭＳやキャラクターを手に入れるため、\nどんどんガシャを活用していきましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//8
				TEXT("新たに入手したＭＳやキャラクターは\n編成を行う事で、クエストで出撃させる事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//9
				TEXT("では実際に編成をしてみましょう！\n画面下にある",c2),
				TEXT("「編成」",c3),
				TEXT("を選択してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//10
				TEXT("ここで編成した部隊を、クエストやＧコロシアム（対戦）で\n出撃させて、戦闘する事になります。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//11
				TEXT("ダミー",c2)
			},
			new List<IResFontSystem.IResStringData>() {//12
				TEXT("ダミー",c2)
			},
			new List<IResFontSystem.IResStringData>() {//13
				TEXT("ダミー",c2)
			},
			new List<IResFontSystem.IResStringData>() {//14
				TEXT("編成は、空いている枠をタッチする事で\n手動で行う事も出来ますが、\n今回はより手軽な",c2),
				TEXT("「オート編成」",c3),
				TEXT("を使ってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//15
				TEXT("オート編成は、好みにより設定を変えられますが\n今回は、",c2),
				TEXT("おまかせ",c3),
				TEXT("にしてみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//16
				TEXT("これで部隊の編成は完了です。\n",c2),
			},
			new List<IResFontSystem.IResStringData>() {//17
				TEXT("また戦艦に設定された",c2),
				TEXT("搭載上限内",c1),
				TEXT("であれば\n自由にカスタマイズする事もできます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//18
				TEXT("部隊編成を自分なりにカスタマイズしたい時は、\n",c2),
				TEXT("空枠をタッチして各リストから選ぶ",c1),
				TEXT("事も出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//19
				TEXT("編成する時の注意点としては、\n戦闘時、キャラクターが不在でも出撃する事は出来ますが\n",c2),
				TEXT("キャラクターしか設定されていない状態では出撃出来ません。",c1),
			},
			new List<IResFontSystem.IResStringData>() {//20
				TEXT("またクエストの地形とＭＳの地形適性が合っていない場合、\n出撃は可能ですが、",c2),
				TEXT("ＭＳの戦闘能力が半減",c1),
				TEXT("してしまうので\n注意してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//21
				TEXT("それでは",c2),
				TEXT("編成を確定させる為",c3),
				TEXT("に\n",c2),
				TEXT("「決定」",c3),
				TEXT("を選択して拠点に戻りましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//22
				TEXT("次はクエストの説明をさせて頂きます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//23
				TEXT("クエストでは、様々なガンダムシリーズの場面で戦闘を\n楽しむ事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//24
				TEXT("クエストをプレイするには",c2),
				TEXT("クエストＥＮを消費",c1),
				TEXT("します。\n減ったクエストＥＮは、時間とともに回復します。また、\nアイテム",c2),
				TEXT("「クエストＥＮ回復」",c3),
				TEXT("でも回復させる事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//25
				TEXT("それでは、実際にクエストをプレイしてみましょう。\n画面右下にある",c2),
				TEXT("「クエスト」",c3),
				TEXT("を選択してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//26
				TEXT("ここでプレイしたいシリーズやクエストを選択します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//27
				TEXT("今回はチュートリアル用のステージを選択してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//28
				TEXT("ここではフレンドをゲストとして呼び出したり、\n持っていくアイテムを最大4つまで選択する事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//29
				TEXT("その他に、この",c2),
				TEXT("「グループ情報」",c3),
				TEXT("の個所を選択すると\n自軍の編成確認や変更を行う事ができます。\n※チュートリアルでは確認や変更は行えません。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//30
				TEXT("それでは、",c2),
				TEXT("クエストをスタート",c3),
				TEXT("させてみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//31
				TEXT("敵を全滅出来れば、クエストクリア",c3),
				TEXT("となりますが、\n自軍の",c2),
				TEXT("母艦が撃破",c1),
				TEXT("または",c2),
				TEXT("タイムオーバー",c3),
				TEXT("になると\n負けとなりますので注意してくださいね。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//32
				TEXT("ブレイクトリガーの条件を満たすと、ジェネレーション\nブレイクが発生して、より強大な敵が現れます。\n危険ですので、レベルを上げての挑戦をお勧めします。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//33
				TEXT("いよいよ戦闘の開始です！\n健闘を祈ります！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//34
				TEXT("まずはユニットを",c2),
				TEXT("移動",c3),
				TEXT("させてみましょう。\nユニットのサークルをタッチして選択後、\nそのまま敵のサークルへ引っ張ってみてください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//35
				TEXT("線が繋がって敵に向かって移動し始めましたね。\n",c2),
				TEXT("攻撃",c3),
				TEXT("は、ユニットの射程範囲に入ると自動的に開始します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//36
				TEXT("このユニットの射程は、近距離ですので\n敵に接近すると",c2),
				TEXT("自動的に攻撃を開始",c3),
				TEXT("します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//37
				TEXT("敵ではなく、何もない空間に引っ張ると、\nユニットがその地点に移動を開始します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//38
				TEXT("味方ユニットに引っ張ると、そのユニットを追尾し\n同じ敵を攻撃するようになります。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//39
				TEXT("戦いで傷ついたＭＳは、母艦にスライドすると\n一度に一体だけ",c2),
				TEXT("修理",c3),
				TEXT("する事が出来ます。\n修理が終わると再び自動的に出撃します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//40
				TEXT("それではユニットを自由に動かしてみてください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//41
				TEXT("前方に敵の",c2),
				TEXT("増援",c1),
				TEXT("が現れたようです！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//42
				TEXT("敵の総数は、初期配置の数だけではなく\nこのように途中で出現する敵もいますので\n最後まで油断せずに戦闘を行ってください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//43
				TEXT("よく見ると増援の敵の中に\n",c2),
				TEXT("「超」マークの付いたＭＳ",c1),
				TEXT("がいますね！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//44
				TEXT("この印が付いた敵を撃破した味方ユニットは\n",c2),
				TEXT("「超強気」",c3),
				TEXT("状態となり、一定時間",c2),
				TEXT("攻撃速度が倍増",c3),
				TEXT("しますので\n要チェックですよ！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//45
				TEXT("また戦場は、何もない所をタッチしてスライドする事で\nスクロールさせる事が出来ます。\nさっそくやってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//46
				TEXT("その調子です！\nだいぶ慣れてきましたね。\nでは最後に",c2),
				TEXT("スキルコンビネーション",c3),
				TEXT("をお教えしましょう！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//47
				TEXT("スキルコンビネーションは、キャラクターのスキルを\n統合した値が、全ての味方ユニットに一定時間\n反映されるとっておきの",c2),
				TEXT("必殺技",c3),
				TEXT("です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//48
				TEXT("右下にあるゲージは、クエスト中、\n戦闘を行う事で少しずつ溜まっていきます。\nこれが",c2),
				TEXT("ＭＡＸになった時、いつでも発動可能",c3),
				TEXT("となります。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//49
				TEXT("今回は特別に溜めておきましたので\n",c2),
				TEXT("タッチして",c3),
				TEXT("是非使ってみてください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//50
				TEXT("では、増援で出てきた敵も撃破しましょう！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//51
				TEXT("苦戦しているようですね…。\nまだ勝利条件を満たしていないようですが\n今回は特別に勝利をプレゼントしちゃいますね！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//52
				TEXT("敵軍の全滅を確認しました！\nおめでとうございます！さすがですね！！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//53
				TEXT("今回は出てきませんでしたが\n戦場には",c2),
				TEXT("コンテナが隠れている",c3),
				TEXT("事があります。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//54
				TEXT("コンテナの中にはカードやCAPITALが眠っているので\nクエスト終了までにコンテナをタッチして\nアイテムを入手しましょう！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//55
				TEXT("無事クエストが完了すると精算画面へ移行し、\n報酬として",c2),
				TEXT("ＣＡＰＩＴＡＬ",c3),
				TEXT("や自軍全員が",c2),
				TEXT("ＥＸＰ",c3),
				TEXT("を獲得する他、\n",c2),
				TEXT("報酬カード",c3),
				TEXT("を獲得します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//56
				TEXT("また一緒に出撃したフレンドには\n援護ボーナスとしてＧＪポイントが送られます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//57
				TEXT("それでは拠点へ戻りましょう。\n画面右下の",c2),
				TEXT("「拠点ＴＯＰ」",c3),
				TEXT("を選択してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//58
				TEXT("ここでは、",c2),
				TEXT("報酬カード",c3),
				TEXT("を授与されます。\n報酬が多い場合は、画面を縦にスライドすると\n下の方まで見られます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//59
				TEXT("確認したら\n右下の",c2),
				TEXT("「拠点ＴＯＰ」",c3),
				TEXT("アイコンを押してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//60
				TEXT("チュートリアルもあと少しなので\n頑張ってくださいね。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//61
				TEXT("次はカードの強化を行ってみましょう。\n画面下にある",c2),
				TEXT("「強化」",c3),
				TEXT("を選択してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//62
				TEXT("ここでは、カードの開発、強化、設計を\n行う事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//63
				TEXT("『ＭＳ／戦艦\u3000開発』\n",c3),
				TEXT("ＭＳ／戦艦が一定レベルに達した際\n違う武装を開発して変更出来るコマンドです。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//64
				TEXT("『ＭＳ\u3000設計』\n",c3),
				TEXT("２種類の異なるカードを合成して、\n新しいカードを生み出すコマンドです。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//65
				TEXT("『ＭＳ／戦艦／キャラクター\u3000強化』\n",c3),
				TEXT("対象カードに、他のカードを消費させる事で\n対象カードのレベルを上昇させるコマンドです。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//66
				TEXT("今回は、先ほどクエストで手に入れたカードを\n使って、ＭＳ強化を行ってみましょう。\n",c2),
				TEXT("「MS 強化」",c3),
				TEXT("を選択してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//67
				TEXT("では、左側の",c2),
				TEXT("「強化するＭＳ」",c3),
				TEXT("枠を選択して\nＭＳリストから、ＭＳを選択してみてください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//68
				TEXT("次は、右側の強化素材を選択するのですが\n",c2),
				TEXT("「オススメ素材」",c3),
				TEXT("という手軽なコマンドが\nありますので、これを使ってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//69
				TEXT("自動で枠に入りましたね。\n枠を選択する事で、リストに進み\n手動で選択する事も出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//70
				TEXT("強化準備が整いましたので\n",c2),
				TEXT("「強化」",c3),
				TEXT("を押して実行してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//71
				TEXT("おめでとうございます。\nレベルアップしたようです！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//72
				TEXT("このように強化は、クエストでＥＸＰを得るより\n早くレベルを上げる事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//73
				TEXT("また、同じＭＳカードで強化すると\n",c2),
				TEXT("最大レベルの限界値が上がる",c3),
				TEXT("事もありますので\n試してみてくださいね。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//74
				TEXT("では、開発メニューに戻りましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//75
				TEXT("最後に、拠点について簡単に説明します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//76
				TEXT("拠点にはレベルがあり、レベルを上げる事で\n",c2),
				TEXT("クエストＥＮやフレンド最大数が増加",c3),
				TEXT("します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//77
				TEXT("実績ミッションやＧコロシアム（対戦）を行う事で\n拠点レベルは上がっていきます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//78
				TEXT("Ｇコロシアム（対戦）は、チケットが必要ですが\n先ほどのクエストで入手しているので\nいつでもプレイ可能ですよ。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//79
				TEXT("以上でチュートリアルは終了致します。\nチュートリアル終了の記念にアイテムを\n送っておきますね。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//80
				TEXT("それでは、次はＧコロシアムで\nお待ちしております！\nお疲れ様でした！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//81
				TEXT("Ｇコロシアムへようこそ！\nお待ちしておりました。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//82
				TEXT("Ｇコロシアムでは、他プレイヤーとの対戦を\n楽しむ事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//83
				TEXT("勝利数により様々な賞品や\n拠点レベルのＥＸＰを得られるので\n積極的に戦って行きましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//84
				TEXT("それでは早速、対戦相手を検索してみましょう。\n右上の",c2),
				TEXT("「対戦相手検索」",c3),
				TEXT("アイコンをタッチして下さい。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//85
				TEXT("検索により何名か見付かったようですね。\nそれでは一番上の人と戦ってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//86
				TEXT("右側の",c2),
				TEXT("「詳細確認」",c3),
				TEXT("アイコンをタッチして下さい。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//87
				TEXT("対戦相手の編成は上下スライドで確認できます。\n確認したら、右上の",c2),
				TEXT("「バトル」",c3),
				TEXT("アイコンを\nタッチして戦闘を開始して下さい。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//88
				TEXT("戦闘中は、通常クエストと同じ操作です。\nまた自軍の編成は、今回はこちらで用意したものを\n使用して頂きます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//89
				TEXT("それでは、頑張ってください！\n戦果を期待してます！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//90
				TEXT("時間切れになっちゃいましたね…。\nでも今回は特別に勝利をプレゼントします！\nお疲れ様でした！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//91
				TEXT("勝利おめでとうございます！\n",c2),
				TEXT("Ｇコロシアムで勝利すると拠点ＥＸＰと共に\n連勝するとより良い賞品が貰えます。",c1),
			},
			new List<IResFontSystem.IResStringData>() {//92
				TEXT("勝利することで称号を得ると、\n更に賞品が貰えますので\nどんどんＧコロシアムを活用してくださいね。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//93
				TEXT("それでは拠点に戻りましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//94
				TEXT("ダミー",c2),
			},
			new List<IResFontSystem.IResStringData>() {//95
				TEXT("お疲れ様でした。\n以上で、Ｇコロシアム（対戦）の\nチュートリアルを終了します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//96
				TEXT("次に",c2),
				TEXT("「ＭＳ開発」",c3),
				TEXT("を行ってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//97
				TEXT("一部のＭＳや戦艦は、一定レベルに達する事で、\n別の武装カードへ変更する事が出来るようになります。\nこれを",c2),
				TEXT("「ＭＳ開発」「戦艦開発」",c3),
				TEXT("といいます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//98
				TEXT("今回はすでに",c2),
				TEXT("レベルを上げてある\nＭＳを特別にプレゼント",c1),
				TEXT("しますので\nそれを使って、",c2),
				TEXT("「ＭＳ開発」",c3),
				TEXT("を行ってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//99
				TEXT("このリストには開発可能なＭＳが並びます。\n今回は左端のレベルを上げてあるＭＳを選択してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//100
				TEXT("ここでは、そのＭＳの開発先を決定します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//101
				TEXT("開発を実行させるには、\nその",c2),
				TEXT("ＭＳを一定レベルまで上昇させる",c1),
				TEXT("必要があります。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//102
				TEXT("上のリストから開発したい武装を選択し\n",c2),
				TEXT("「開発／昇格実行」",c3),
				TEXT("を選択すると、開発を行います。\nやってみましょう！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//103
				TEXT("開発を行う事で、レベルは１に戻りますが\n他の好みの武装に変えられたり\nより上位のレアリティカードにする事も可能です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//104
				TEXT("レアリティが高くなると、ベース値が高くなる上に\n最大レベルも高くなるので、オススメですよ。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//105
				TEXT("開発を行う為にどんどんＭＳを強化したり\nクエストを行ったりしてＥＸＰを溜めましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//106
				TEXT("編成に組み込まれている状態のＭＳは、\n開発出来ないので注意してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//107
				TEXT("それでは、拠点に戻りましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//108
				TEXT("画面左下には味方全体に指示する",c2),
				TEXT("全体コマンド",c3),
				TEXT("もあります。\nタッチ、または長押しで指示内容を変える事が出来ます。\n",c2),
				TEXT("※チュートリアルでは使用できません。",c1),
			},
			new List<IResFontSystem.IResStringData>() {//109
				TEXT("画面の右上に表示されているのは",c2),
				TEXT("「Ｇメニュー」",c2),
				TEXT("です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//110
				TEXT("Ｇメニューを選択すると、拠点には表示されていない\nその他のメニュー一覧が表示されます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//111
				TEXT("フリーマーケットやショップといった項目は\n拠点メニューの中にあるので、後でチェックしてみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//112
				TEXT("Ｇコロシアムへようこそ！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//113
				TEXT("新しく生まれ変わった\nＧコロシアムを説明させて頂きます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//114
				TEXT("Ｇコロシアムは『",c2),
				TEXT("ミッションカード",c1),
				TEXT("』を入手し、\n書かれている",c2),
				TEXT("全てのミッションを制限時間内に\nクリアして報酬を獲得する事が目的",c3),
				TEXT("です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//115
				TEXT("ミッションカードは『",c2),
				TEXT("Ｇコロシアムチケット",c1),
				TEXT("』、\nまたは『",c2),
				TEXT("GP",c1),
				TEXT("』を消費して『",c2),
				TEXT("ミッションガシャ",c1),
				TEXT("』を\nまわす事で入手できます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//116
				TEXT("その他にイベントの報酬や運営からの\nプレゼントとして配布される場合もあります。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//117
				TEXT("今回は特別なミッションカードを\n1枚プレゼントします。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//118
				TEXT("それでは入手したミッションカードに\nチャレンジしてみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//119
				TEXT("[",c2),
				TEXT("詳細",c1),
				TEXT("]をタッチしてミッションカードの\n詳細画面を開きましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//120
				TEXT("[",c2),
				TEXT("チャレンジする",c1),
				TEXT("]をタッチして\nミッションに挑戦してみましょう！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//121
				TEXT("[",c2),
				TEXT("チャレンジする",c1),
				TEXT("]を実行したので\n『",c2),
				TEXT("制限時間",c1),
				TEXT("』のカウントダウンが始まりました。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//122
				TEXT("この制限時間内に、カードに書かれた\n全てのミッションをクリアしましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//123
				TEXT("制限時間を過ぎてしまうと\n",c2),
				TEXT("チャレンジ失敗",c3),
				TEXT("となります。\n※リトライ回数が残っていれば再チャレンジ可。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//124
				TEXT("それではバトルする相手を選びましょう。\n[",c2),
				TEXT("対戦相手検索",c1),
				TEXT("]をタッチしてください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//125
				TEXT("対戦相手の一覧画面です。\n一番上の対戦相手をタッチしてみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//126
				TEXT("バトルを行うには\n",c2),
				TEXT("Ｇコロシアムチケットが1枚必要",c3),
				TEXT("です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//127
				TEXT("Ｇコロシアムチケットを\n1枚プレゼントしましたので\nさっそく対戦してみましょう！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//128
				TEXT("バトルの勝敗はクエストと同じで、\n相手部隊を全滅させれば勝利です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//129
				TEXT("貴方の戦艦が撃墜されたり、\nタイムオーバーになると敗北です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//130
				TEXT("それではバトルしてみましょう。\n健闘を祈ります！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//131
				TEXT("おめでとうございます。\nミッションをクリアして報酬を獲得しました！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//132
				TEXT("獲得した報酬は『",c2),
				TEXT("受け取りBOX",c1),
				TEXT("』へ送られますが、\nクエストキーは直接所持数に加算されます。\nそれではＧコロシアムTOPへ戻りましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//133
				TEXT("以上でＧコロシアムの\nチュートリアルは終了です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//134
				TEXT("Ｇコロシアムの詳細は\n『",c2),
				TEXT("遊び方",c1),
				TEXT("』をご確認ください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//135
				TEXT("チュートリアル終了の報酬として\nミッションカードを1枚プレゼントしました。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//136
				TEXT("まずはこのミッションカードにチャレンジして\n報酬の獲得を目指しましょう！",c2),
			},

		};


		// A new outer list is created on each call, so a caller may add or remove entries without
		// affecting any other caller. The inner lists it holds are the ones built just above for
		// this call.
		list = new List<List<IResFontSystem.IResStringData>>();

		// Walks ids from first to last, so the output order matches the argument order rather than
		// the table order. For example, createTutorialText(9, 4) returns entry 9 first and entry 4
		// second.
		for (int i = 0; i < ids.Length; i++) {
			// An id outside 0..136 makes the List indexer throw ArgumentOutOfRangeException, so
			// the method returns nothing, not even the entries already collected. A repeated id
			// adds the same inner list object twice. Modifying one occurrence in the result
			// therefore also changes the other, although the next call builds fresh objects again.
			list.Add(a[ids[i]]);
		}

		// The result always holds exactly ids.Length entries, one per id, with duplicates kept.
		return list;

	}

	/// <summary>
	/// ２つ目のチュートリアルの文言
	/// </summary>
	public static List<List<IResFontSystem.IResStringData>> createTutorialText2(params int[] ids) {
		// Has the same contract as createTutorialText but reads the second table. Ids index only
		// this table, so id 4 here is a different message from id 4 in the first table. Each id
		// must be passed to the method whose table it was chosen from.
		List<List<IResFontSystem.IResStringData>> list = null;

		// Ordinary text is white, as in the first table.
		Color c2 = Color.white;
		// Read again on each call, so this method picks up the current value of
		// TutorialMenuScene.m_textColor1, just as createTutorialText does.
		Color c1 = TutorialMenuScene.m_textColor1;
		// c3 again takes m_textColor2. The headings of the command descriptions in this table,
		// such as the 【強化】 entry at id 2, use it for their first segment.
		Color c3 = TutorialMenuScene.m_textColor2;

		// The labels run from 0 to 26, so the valid ids are 0..26. Several messages repeat wording
		// from the first table under different ids, for example the enhancement steps at ids 9 to
		// 14, which match ids 68 to 73 there. The two tables are separate literals, so editing
		// text in one leaves the other unchanged. As in the first table, the position in the list
		// is the id and the labels are not checked.
		List< List<IResFontSystem.IResStringData> > a = new List<List<IResFontSystem.IResStringData>>() {
			new List<IResFontSystem.IResStringData>() {//0
				// As in the first table, id 0 is a one-segment white entry and a valid request.
				TEXT("ダミー",c2)
			},
			new List<IResFontSystem.IResStringData>() {//1
				TEXT("ここでは、カードの強化、設計、開発、超限界突破\nを行う事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//2
				TEXT("【強化】\n",c3),
				TEXT("対象カードに、他のカードを消費させる事で\n対象カードのレベルを上昇させるコマンドです。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//3
				TEXT("【設計】\n",c3),
				TEXT("２種類の異なるカードを合成して、\n新しいカードを生み出すコマンドです。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//4
				TEXT("【開発】\n",c3),
				TEXT("MS/戦艦が一定レベルに達した際\n違う武装を開発して変更出来るコマンドです。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//5
				TEXT("【超限界突破】\n",c3),
				TEXT("通常の限界突破でレベルMAXにした状態から、\nさらに最大レベルを引き上げるコマンドです。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//6
				TEXT("【レシピ】\n",c3),
				TEXT("開発・設計・超限界突破の一覧が確認でき、\n素材がある状態で選択すると自動で設定されるコマンドです。",c2),
			},



			new List<IResFontSystem.IResStringData>() {//7
				TEXT("今回は、先ほどクエストで手に入れたカードを\n使って、ＭＳ強化を行ってみましょう。",c2)
			},
			new List<IResFontSystem.IResStringData>() {//8
				TEXT("では、左側の",c2),
				TEXT("「対象選択」",c3),
				TEXT("枠を選択して\nＭＳリストから、ＭＳを選択してみてください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//9
				TEXT("次は、右側の強化素材を選択するのですが\n",c2),
				TEXT("「オススメ素材」",c3),
				TEXT("という手軽なコマンドが\nありますので、これを使ってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//10
				TEXT("自動で枠に入りましたね。\n枠を選択する事で、リストに進み\n手動で選択する事も出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//11
				TEXT("強化準備が整いましたので\n",c2),
				TEXT("「強化」",c3),
				TEXT("を押して実行してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//12
				TEXT("おめでとうございます。\nレベルアップしたようです！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//13
				TEXT("このように強化は、クエストでＥＸＰを得るより\n早くレベルを上げる事が出来ます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//14
				TEXT("また、同じＭＳカードで強化すると\n",c2),
				TEXT("最大レベルの限界値が上がる",c3),
				TEXT("事もありますので\n試してみてくださいね。",c2),
			},

			new List<IResFontSystem.IResStringData>() {//15
				TEXT("次に",c2),
				TEXT("「開発」",c3),
				TEXT("を行ってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//16
				TEXT("一部のMSや戦艦は一定レベルに達する事で、\n別の武装カードへ変更する事が出来るようになります。\nこれを",c2),
				TEXT("「MS開発」「戦艦開発」",c3),
				TEXT("といいます。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//17
				TEXT("今回はすでに",c2),
				TEXT("レベルを上げてある\nMSを特別にプレゼント",c1),
				TEXT("しますので",c2),
				TEXT("\nそれを使って",c2),
				TEXT("「開発」",c3),
				TEXT("を行ってみましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//18
				TEXT("このリストには開発可能なＭＳが並びます。\n今回は左端のレベルを上げてあるＭＳを選択してください。",c2),
				TEXT("\n※アイコンをロングタップすると詳細画面が表示されます。",c3),
			},
			new List<IResFontSystem.IResStringData>() {//19
				TEXT("ここでは、選択したMSの開発先を決定します。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//20
				TEXT("開発を実行させるには、\nその",c2),
				TEXT("MSを一定レベルまで上昇させる",c3),
				TEXT("必要があります。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//21
				TEXT("開発先候補ユニットから開発したいユニットを選択し",c2),
				TEXT("\n「開発実行」",c3),
				TEXT("を選択すると、開発を行います。\nやってみましょう！",c2),
			},
			new List<IResFontSystem.IResStringData>() {//22
				TEXT("開発を行う事で、レベルは１に戻りますが\n他の好みの武装に変えられたり\nより上位のレアリティカードにする事も可能です。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//23
				TEXT("レアリティが高くなると、ベース値が高くなる上に\n最大レベルも高くなるのでオススメですよ。",c2),
			},

			new List<IResFontSystem.IResStringData>() {//24
				TEXT("開発を行う為にどんどんMSを強化したり\nクエストを行ったりしてEXPを溜めましょう。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//25
				TEXT("編成に組み込まれている状態のMSは、\n開発出来ないので注意してください。",c2),
			},
			new List<IResFontSystem.IResStringData>() {//26
				TEXT("それでは拠点に戻りましょう。",c2),
			},
		};

		// A new result list on each call, as in createTutorialText, so the method never returns
		// null.
		list = new List<List<IResFontSystem.IResStringData>>();

		// The output follows the argument order. For example, createTutorialText2(2, 3) gives the
		// 【強化】 entry followed by the 【設計】 entry. Each has two segments: a c3 heading that ends in
		// \n, then white body text.
		for (int i = 0; i < ids.Length; i++) {
			// An id above 26 or below 0 throws ArgumentOutOfRangeException. An id that is valid
			// only in the first table, such as 30, therefore fails here. Duplicate ids put the
			// same inner list object into the result more than once.
			list.Add(a[ids[i]]);
		}

		// Returns ids.Length entries, or an empty list when no ids were given.
		return list;

	}

}
