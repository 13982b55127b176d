/*
 * Supplies a ready-made list of 32 StepUpCore_V3 entries, built when the object is constructed and
 * laid out as eight families of four levels each. Each entry's name is its family name with L1 to
 * L4 appended. The list is a public field, so any caller can read, replace or change it after
 * construction.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The constructor arguments follow a fixed pattern. The first equals the list position, the third
/// runs 1 to 4 within a family, and the fourth is the family index 0 to 7. In the string, the first
/// digit is the family index plus one and the third digit is the level, so entry 13 is "4021", 2,
/// 3. The fifth value is 10 except at positions 0 (6) and 12 (8).
/// </summary>
public class StepUpDummyData_V3
{
    // プレイヤーが所持しているダミーコアの状態を格納するリスト
    public List<StepUpCore_V3> UserCoreSaveData = new List<StepUpCore_V3>()
    {
        new StepUpCore_V3 (0, "1011", 1, 0, 6, "命中コアL1", "命中コア"),
        new StepUpCore_V3 (1, "1021",2, 0, 10, "命中コアL2", "命中コア"),
        new StepUpCore_V3 (2, "1031",3, 0, 10, "命中コアL3", "命中コア"),
        new StepUpCore_V3 (3, "1041",4, 0, 10, "命中コアL4", "命中コア"),
        new StepUpCore_V3 (4, "2011",1, 1, 10, "攻撃コア[近]コアL1", "攻撃コア[近]コア"),
        new StepUpCore_V3 (5, "2021",2, 1, 10, "攻撃コア[近]コアL2", "攻撃コア[近]コア"),
        new StepUpCore_V3 (6, "2031",3, 1, 10, "攻撃コア[近]コアL3", "攻撃コア[近]コア"),
        new StepUpCore_V3 (7, "2041",4, 1, 10, "攻撃コア[近]コアL4", "攻撃コア[近]コア"),
        new StepUpCore_V3 (8, "3011",1, 2, 10, "攻撃コア[中]コアL1", "攻撃コア[中]コア"),
        new StepUpCore_V3 (9, "3021",2, 2, 10, "攻撃コア[中]コアL2", "攻撃コア[中]コア"),
        new StepUpCore_V3 (10, "3031",3, 2, 10, "攻撃コア[中]コアL3", "攻撃コア[中]コア"),
        new StepUpCore_V3 (11, "3041",4, 2, 10, "攻撃コア[中]コアL4", "攻撃コア[中]コア"),
        new StepUpCore_V3 (12, "4011",1, 3, 8, "攻撃コア[遠]コアL1", "攻撃コア[遠]コア"),
        new StepUpCore_V3 (13, "4021",2, 3, 10, "攻撃コア[遠]コアL2", "攻撃コア[遠]コア"),
        new StepUpCore_V3 (14, "4031",3, 3, 10, "攻撃コア[遠]コアL3", "攻撃コア[遠]コア"),
        new StepUpCore_V3 (15, "4041",4, 3, 10, "攻撃コア[遠]コアL4", "攻撃コア[遠]コア"),
        new StepUpCore_V3 (16, "5011", 1, 4, 10, "防御コアL1", "防御コア"),
        new StepUpCore_V3 (17, "5021",2, 4, 10, "防御コアL2", "防御コア"),
        new StepUpCore_V3 (18, "5031",3, 4, 10, "防御コアL3", "防御コア"),
        new StepUpCore_V3 (19, "5041",4, 4, 10, "防御コアL4", "防御コア"),
        new StepUpCore_V3 (20, "6011",1, 5, 10, "反応コアL1", "反応コア"),
        new StepUpCore_V3 (21, "6021",2, 5, 10, "反応コアL2", "反応コア"),
        new StepUpCore_V3 (22, "6031",3, 5, 10, "反応コアL3", "反応コア"),
        new StepUpCore_V3 (23, "6041",4, 5, 10, "反応コアL4", "反応コア"),
        new StepUpCore_V3 (24, "7011",1, 6, 10, "速度コアL1", "速度コア"),
        new StepUpCore_V3 (25, "7021",2, 6, 10, "速度コアL2", "速度コア"),
        new StepUpCore_V3 (26, "7031",3, 6, 10, "速度コアL3", "速度コア"),
        new StepUpCore_V3 (27, "7041",4, 6, 10, "速度コアL4", "速度コア"),
        new StepUpCore_V3 (28, "8011",1, 7, 10, "HPコアL1", "HPコア"),
        new StepUpCore_V3 (29, "8021",2, 7, 10, "HPコアL2", "HPコア"),
        new StepUpCore_V3 (30, "8031",3, 7, 10, "HPコアL3", "HPコア"),
        new StepUpCore_V3 (31, "8041",4, 7, 10, "HPコアL4", "HPコア"),
    };
}
