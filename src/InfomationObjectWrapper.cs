/*
 * Wraps InfomationObject as a screen object that slides in from the right and finishes when the
 * box ends. createObject refuses empty text and text equal to the previous accepted call, which is
 * tracked statically across all instances.
 */
using System;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class InfomationObjectWrapper : GGeneObjectInterface
{
	public static InfomationObjectWrapper createObject( string msg )
	{
		if ( msg == null || msg == string.Empty ) {
			return null;
		}
		// A repeat of the last accepted text yields null even if that box never showed it.
		if ( b_str == msg ) {
			return null;
		}
		b_str = msg;
		InfomationObjectWrapper tempObject = new InfomationObjectWrapper();
		tempObject.obj.setingState( msg );
		return tempObject;
	}

	private static string b_str = null;
	
	public override void	_init()
	{
		obj.init();
		// Slides Infomation from x 720 to 0 between keys 0 and 20; the children follow through
		// their root links.
		anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,1.0f,
			obj.Infomation,0,
			new float[]{0.0f,20.0f},
			new Vector3[]{
				new Vector3(720.0f, 0.0f, 0.0f)	,    new Vector3(0.0f, 0.0f, 0.0f)
			});
		
		m_is_gmenu_on = false;
	}

	private IRes_TransAnimeObject anim;

	public override bool _isInOutAnimetionEnd()
	{
		return anim.isEnd();
	}
	public override void _inOutAnimetion()
	{
		anim.update();
	}
	
	public override bool isEnd()
	{
		return obj.m_isEnd;
	}

	InfomationObject obj = new InfomationObject();

	public override void	_main( IResInput input )
	{
		if ( !obj.m_isEnd ) {
			obj.main(input);
		}
	}

	public override void _draw()
	{
		if ( !obj.m_isEnd ) {
			IRes.Math.Vector3 tpos = IRes2DManager.m_drawOffset;
			obj.draw(true);
		}
	}

	public override bool _isGMenuUpperPriority ()
	{
		return true;
	}

}
