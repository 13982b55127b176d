/*
 * Wraps a RecipesListObject so the base object's lifecycle can drive it: init, per-frame main and
 * draw are passed straight through to the list. When the list reports it has ended, the wrapper
 * marks itself finished. The manager, category and callback are stored so that a restore can
 * rebuild the list with the same settings.
 */
using UnityEngine;

// 継承元:GGeneObjectInterface
public class RecipesListObject_overlap : GGeneObjectInterface
{
	public RecipesListObject obj;
	MenuScene				m;
	/// <summary>
	/// Kept so _restoreAnimeStartFunc can recreate the list with the same category and callback.
	/// </summary>
	int						list_category;
	RecipesListObject.CB_BaseCard	list_callback;
	
	public RecipesListObject_overlap(
										MenuScene manager,
										RecipesListObject.CB_BaseCard callback
										,int category
									)
	{
		m = manager;
		list_category = category;
		list_callback = callback;
		obj = RecipesListObject.createObject( m,category );
		obj.setCBBaseCard(callback);
	}
	

	///////////////////////////  関数系  //////////////////////////////
	public override bool _isInOutAnimetionEnd()
	{
		bool	result = true;
		
		// 帰りモーションとシーンアウトのモーションのみ。
		if(m_return_end_mode || m_add_scene_out_mode)
		{
			// During return or scene-out motions, completion waits on the list's own end state
			// instead of the base check.
			return obj.isEnd() == result;
		}
		
		return base._isInOutAnimetionEnd();
	}
	
	public override void _init()
	{
		obj.Init();
	}
	
	public override void _main( IResInput input)
	{
		obj.main( input );
		
		// オブジェクト終了時
		if(obj.isEnd())
		{
			// シーン終了
			m_end = true;
			// m_end is set on the first frame the list reports its end.
			return;
		}
		
	}
	
	public override void _draw()
	{
		obj.draw();
	}
	
	
	////////////////////////// イベント系 //////////////////////////////
	
	// 戻り始めのイベント
	public override void _returnAnimeStartFunc()
	{
		// The list is told to end before the base return handling runs, so its isEnd() can later
		// satisfy _isInOutAnimetionEnd.
		obj.endMode();
		base._returnAnimeStartFunc();
	}

	public override int getDrawState()
	{
		return 16;
	}
	
	
	/// <summary>
	/// On resume the list is rebuilt with the category and callback passed to the
	/// constructor; the guidance text then follows that category.
	/// </summary>
	public override void _restoreAnimeStartFunc()
	{
		// 制作リスト
		obj = RecipesListObject.createObject( m,list_category );
		obj.setCBBaseCard(list_callback);

		base._restoreAnimeStartFunc();
	}

	public override string getGuidanceText()
	{
		// Categories other than 1, 2 or 3 fall through to an empty string.
		if(obj.m_category == 1)
		{
			return	"期間限定の設計ルートと、R+以上のユニットになる設計ルート（無期限）が表示されます。"
				   +"　また、条件を満たしている場合、[設計]を実行できます。"
				   +"　スクロールする事で設計リストが追加表示されていきます。";
		}			   
		else if(obj.m_category == 2)
		{
			return	"期間限定の開発ルートと、R+以上のユニットになる開発ルート（無期限）が表示されます。"
				   +"　また、条件を満たしている場合、[開発]を実行できます。"
				   +"　スクロールする事で開発リストが追加表示されていきます。";
		}			   
		else if(obj.m_category == 3)
		{
			return	"期間限定の昇格ルートと、R+以上のキャラクターになる昇格ルート（無期限）が表示されます。"
				   +"　また、条件を満たしている場合、[昇格]を実行できます。"
				   +"　スクロールする事で昇格リストが追加表示されていきます。";
		}
		
		return string.Empty;
	}





	
	// 再開時イベント
	public override void restoreFunc()
	{
		base.restoreFunc();
	}
}
