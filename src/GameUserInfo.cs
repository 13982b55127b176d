/*
 * Plain data holder pairing a public integer id with a name.
 */
using UnityEngine;

public class GameUserInfo {
    public int id;
    public string name;
};
