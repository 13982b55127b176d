/*
 * Holds the setup for a scrolling list that shows either ace units or ace characters. It keeps the
 * icon prefabs, the content parent that icons go under, a tab and an image for each of the two
 * lists, and a count text. viewName selects which list is meant, and each kind has its own data
 * list and close callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DevelopmentListScroll_V3 : MonoBehaviour
{

    #region CONSTANT VALUES

    /// <summary>
    /// list icon's width
    /// </summary>
    private const float SmallIconCellWidth = 75;

    /// <summary>
    /// list icon's height
    /// </summary>
    private const float SmallIconCellHeight = 75;

    #endregion

    #region SERIALIZE FIELD

    /// <summary>
    /// list icon's parent game object
    /// </summary>
    [SerializeField]
    private Transform content = null;
    /// <summary>
    /// list icon's resources
    /// </summary>
    [SerializeField]
    private GameObject listIconObj = null;

    [SerializeField]
    private GameObject listAceIconObj = null;

    [SerializeField]
    private GameObject listRemoveIconObj = null;

    [SerializeField]
    private Image UnitListImage = null;

    [SerializeField]
    private Image CharListImage;

    [SerializeField]
    private GameObject UnitListTab = null;

    [SerializeField]
    private GameObject CharListTab = null;

    [SerializeField]
    private Text ListNumText = null;


    #endregion

    #region ENUM

    /// <summary>
    /// viewName defaults to AceUnit, so the unit list is selected unless the inspector sets
    /// AceChar.
    /// </summary>
    public enum ListMember
    {
        AceUnit,
        AceChar
    };

    #endregion

    [SerializeField]
    ListMember viewName = ListMember.AceUnit;
    private InformationPanel_V3 informationPanel = null;

	/// <summary>
	/// Character and unit entries are kept in separate lists, one for each ListMember value.
	/// </summary>
	List<AceCharData> charDatas;
	List<AceUnitData> unitDatas;

    /// <summary>
    /// Each list kind keeps its own callback of the EditIcon_V3.GetItemID type.
    /// </summary>
    EditIcon_V3.GetItemID charCloseDelegate;
    EditIcon_V3.GetItemID unitCloseDelegate;
}
