/*
 * Cuts a rectangular hole in a tutorial mask around the target picked by a progress index.
 * MaskTargetUpdate computes the hole bounds and sets four mask panels from them. ShowMaskPos then
 * shows the target and panels and hides the full mask, and HideMaskPos reverses this.
 * TargetTextUpdate fills the target's text window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutoriaViewMask_V3 : MonoBehaviour
{
    [SerializeField]
    Camera CanvasCamera;

    [SerializeField]
    RectTransform CanvasRect;

    [SerializeField]
    RectTransform ALLMaskObjects;

    [SerializeField]
    RectTransform[] MaskObjects = new RectTransform[ 4 ];

    GameObject selectTargetObject;

    public List<RectTransform> targetPos = new List<RectTransform>( );

    public float xMin;
    public float xMax;
    public float yMin;
    public float yMax;
    public void MaskTargetUpdate( int progress )
    {

        if ( selectTargetObject != null )
        {
            selectTargetObject.SetActive( false );
        }

        // The new target is only stored here; ShowMaskPos activates it, so ShowMaskPos needs at
        // least one earlier MaskTargetUpdate or selectTargetObject is null.
        selectTargetObject = targetPos[ progress ].gameObject;

        Vector3 viewport = CanvasCamera.WorldToViewportPoint( targetPos[ progress ].position );

        // Viewport coordinates from 0 to 1 times the canvas size give the target's canvas
        // position; its rect extents are added and the hole is inset 2 units per side. For
        // example, viewport x 0.5, canvas width 1000 and rect x from -50 to 50 give xMin 452 and
        // xMax 548.
        xMin = viewport.x * CanvasRect.sizeDelta.x + targetPos[ progress ].rect.xMin + 2;
        xMax = viewport.x * CanvasRect.sizeDelta.x + targetPos[ progress ].rect.xMax - 2;
        yMin = viewport.y * CanvasRect.sizeDelta.y + targetPos[ progress ].rect.yMin + 2;
        yMax = viewport.y * CanvasRect.sizeDelta.y + targetPos[ progress ].rect.yMax - 2;

        MaskObjects[ 0 ].offsetMax = new Vector2( xMax - CanvasRect.sizeDelta.x, 0 );
        MaskObjects[ 0 ].offsetMin = new Vector2( 0, yMax );

        MaskObjects[ 1 ].offsetMax = new Vector2( 0, 0 );
        MaskObjects[ 1 ].offsetMin = new Vector2( xMax, yMin );

        MaskObjects[ 2 ].offsetMax = new Vector2( 0, yMin - CanvasRect.sizeDelta.y );
        MaskObjects[ 2 ].offsetMin = new Vector2( xMin, 0 );

        MaskObjects[ 3 ].offsetMax = new Vector2( xMin - CanvasRect.sizeDelta.x, yMax - CanvasRect.sizeDelta.y );
        MaskObjects[ 3 ].offsetMin = new Vector2( 0, 0 );
    }

    public void TargetTextUpdate( int progress, String text )
    {
        // Progress 41 and 56 return early and leave their windows untouched.
        if ( progress == 41 || progress == 56 )
        {
            return;
        }

        Transform parent = targetPos[ progress ].transform;

        Transform Window = parent.FindChild( "TutorialWindow" );

        // Null or empty text hides the TutorialWindow child, but the text is still written to
        // TutorialText.
        Window.gameObject.SetActive( !string.IsNullOrEmpty( text ) );

        Window.FindChild( "TutorialText" ).GetComponent<Text>( ).text = text;

    }

    public void ShowMaskPos( )
    {
        selectTargetObject.SetActive( true );

        foreach ( var MaskObject in MaskObjects )
        {
            MaskObject.gameObject.SetActive( true );
        }

        ALLMaskObjects.gameObject.SetActive( false );
    }

    public void HideMaskPos( )
    {
        foreach ( var MaskObject in MaskObjects )
        {
            MaskObject.gameObject.SetActive( false );
        }

        ALLMaskObjects.gameObject.SetActive( true );
    }
}
