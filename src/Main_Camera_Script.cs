using UnityEngine;

/// <summary>
/// 試作バトル画面のメインカメラ.
/// </summary>
public class Main_Camera_Script : MonoBehaviour
{
}
