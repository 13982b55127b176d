/*
 * Holds present lists as static fields, so their contents outlive any one scene and are shared by
 * every caller. GetPresentListFromType picks one list by an ItemKind value passed as an int.
 */
using UnityEngine;
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class PresentBoxSceneData_V3 
{
    public static List< present_data > AllPresentList = new List< present_data >();
    public static List< present_data > UnitPresentList = new List< present_data >();
    public static List<present_data> CharacterPresentList = new List<present_data>();
    public static List< present_data > ShipPresentList = new List< present_data >();
    public static List< present_data > ItemPresentList = new List< present_data >();
    public static List<present_data> OpPresentList = new List<present_data>();
    public static List<present_data> EtcPresentList = new List<present_data>();

    /// <summary>
    /// Returns the shared list itself, so adding or clearing through the result changes the static
    /// field. Passing ItemKind.Ship as an int yields ShipPresentList.
    /// </summary>
    public static List< present_data > GetPresentListFromType(int kind)
    {
        switch ( kind )
        {
            case (int)PresentBoxSceneManager_V3.ItemKind.All:
                return AllPresentList;
            case (int)PresentBoxSceneManager_V3.ItemKind.Unit:
                return UnitPresentList;
            case (int)PresentBoxSceneManager_V3.ItemKind.Ship:
                return ShipPresentList;
            case (int)PresentBoxSceneManager_V3.ItemKind.Character:
                return CharacterPresentList;
            case (int)PresentBoxSceneManager_V3.ItemKind.OP:
                return OpPresentList;
            case (int)PresentBoxSceneManager_V3.ItemKind.Item:
                return ItemPresentList;
            // Any kind not matched above, including values outside the enum, falls through to
            // EtcPresentList.
            default:
                return EtcPresentList;
        }
    }
}
