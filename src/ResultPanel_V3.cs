/*
 * Plays result reward panels one after another and scrolls the result sheet once a chosen panel
 * has played. StackAnimationPanel queues the MovePanel animation of each active child in child
 * order and remembers the child whose panel brought the queue to three. Each PlayStackAnime call
 * plays the next panel, starts the scroll when that child's panel comes up, and hides sheetPanel
 * once the queue is empty; the scroll's end also hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ResultPanel_V3 : MonoBehaviour
{
        [SerializeField]
        private RectTransform parentViewport;

        [SerializeField]
        private RectTransform myRect;

        [SerializeField]
        private GameObject sheetPanel;

        private Queue <ResultRewardViewAnimation_V3> stackAnimetionPanel = new Queue<ResultRewardViewAnimation_V3>();

        [SerializeField]
        private float moveSpeed = 150f;

       [SerializeField]
       private string objectName = string.Empty;

    private void Start () 
    {
        sheetPanel.SetActive (true);
    }

    /// <summary>
    /// キューにプレイする分をためる
    /// </summary>
    public void StackAnimationPanel()
    {
        foreach(Transform child in transform)
        {
            if(child.gameObject.activeSelf)
            {
                Debug.Log(child.gameObject.name);
                ResultRewardViewAnimation_V3 animation = child.FindChild ("MovePanel").GetComponent<ResultRewardViewAnimation_V3>();
                stackAnimetionPanel.Enqueue(animation);
            // Example: with active children A, B, C and D, objectName becomes C; the count also
            // includes panels left over from an earlier call.
            if (stackAnimetionPanel.Count == 3)
            {
                objectName = child.gameObject.name;
            }

            }

        }
        
    }

    public void PlayStackAnime()
    {
        if (stackAnimetionPanel.Count >= 1)
        {
            ResultRewardViewAnimation_V3 anime = stackAnimetionPanel.Dequeue ();
            anime.Play();
            // Only the panel under the remembered child triggers the scroll, and a panel whose
            // parent merely shares that name does too.
            if (anime.transform.parent.name == objectName)
            {
                Play();
            }
        }
        else
        {
            sheetPanel.SetActive (false);
        }   
    }

	public void Play () 
	{
            
        // The target y is the panel height less the GroupAPanel and PointRewardView heights, so
        // 1200 − 300 − 200 gives 700.
        float moveY = myRect.sizeDelta.y - myRect.transform.FindChild("GroupAPanel").GetComponent<RectTransform>().sizeDelta.y - myRect.transform.FindChild ("PointRewardView").GetComponent<RectTransform>().sizeDelta.y;
        
        Debug.Log(" myRect.sizeDelta.y:" + myRect.sizeDelta.y + "\n prentViewPort.sizeDelta.y:" + parentViewport.sizeDelta.y);
        
        // With "speed", iTween moves at moveSpeed units per second, so a longer distance takes
        // longer; it calls EndCall by name at the end.
        iTween.MoveTo(gameObject, iTween.Hash("y", moveY, "isLocal", true, "speed", moveSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "EndCall"));
    }


    void EndCall () 
    {
            sheetPanel.SetActive (false);
    }   
	
}
