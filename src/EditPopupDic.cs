using UnityEngine;
using System.Collections.Generic;
 #if UNITY_EDITOR
using UnityEditor;
using System.Xml.Schema;
#endif

public class EditPopupDic : SingletonMonoBehaviour<EditPopupDic> {
	public Dictionary<string, GameObject> scrolls = new Dictionary<string, GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
