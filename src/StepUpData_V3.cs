/*
 * Wraps a private list of player core states, which starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class StepUpData_V3
{
    // プレイヤーが所持しているコアの状態を格納するリスト
    private List<StepUpCore_V3> UserCoreSaveData = new List<StepUpCore_V3>();
}
