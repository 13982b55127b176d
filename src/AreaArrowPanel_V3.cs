/*
 * Builds arrow instances as children, places and rotates the panel, and then activates its
 * children one at a time, so the sweep spreads over arrowAnimationOffset seconds.
 */
using UnityEngine;
using System.Collections;

public class AreaArrowPanel_V3 : MonoBehaviour {
    /// <summary>
    /// ArrowPrefab
    /// </summary>
    [SerializeField]
    private GameObject arrow;
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private float arrowAnimationOffset;

    public void Init(Vector2 postion, int arrowNum, float rotation)
    {
        for (int i = 0; i < arrowNum; i++)
        {
            GameObject arrowObj = Instantiate(arrow);
            arrowObj.transform.SetParent(this.transform);
            // After reparenting, every arrow is stacked at the panel origin with unit scale.
            arrowObj.transform.localPosition = new Vector3(0, 0, 0);
            arrowObj.transform.localScale = new Vector3(1, 1, 1);
            arrowObj.name = "Arrow";
        }
        transform.localPosition = new Vector3(postion.x, postion.y, 0);
        // Rotate adds to the panel's current rotation rather than replacing it.
        transform.Rotate(new Vector3(0,0,rotation));
        StartCoroutine(startArrowAnimation());
    }


    private IEnumerator startArrowAnimation()
    {
        int childIndex = 0;
        while (childIndex < transform.childCount)
        {
            transform.GetChild(childIndex).gameObject.SetActive(true);
            // The wait divides the offset by the current child count. With an offset of 1.0 and
            // four children, each step waits 0.25 seconds. Any children that were already present
            // also count.
            yield return new WaitForSeconds(arrowAnimationOffset / transform.childCount);
            childIndex++;
        }
    }
}
