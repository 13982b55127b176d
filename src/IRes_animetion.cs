/*
 * Base for the keyframe animations. It holds the target, current time, end flag, play type, speed,
 * active flag and target name. It reports completion through isEnd and persists speed, play type
 * and target name. It emits no generated define or pc code of its own.
 */
using System.Security.Cryptography;

using System.Xml;
using UnityEngine;
using IResUnityObjects;
using IRes;

public class IRes_Animetion : IResUnityObjectBase 
{
    public enum PlayType
    {
        Normal,     // 通常
        Loop,       // ループ
        RoundTrip,  // 往復
        /// <summary>
        /// Return shares the value 1 with Loop, so an integer 1 read back as PlayType equals Loop.
        /// </summary>
        Return = 1, // modeに入れる逆再生の値


    }

    /// <summary>
    /// play_mode / modeの値
    /// </summary>
    public static class PlayMode
    {
        /// <summary>
        /// Matches the value 1 that play_mode and mode use for backward playback.
        /// </summary>
        public const int Out = 1;
    }

    public IResUnityObjectBase target;
    public float now_time;
    public bool end = false;

    public PlayType type;
    public float speed = 1;
    public bool active = true;
    public string targetName = string.Empty;

    override public bool isEnd()
    {
        return end;
    }

    override public string getProgramCode_define()
    {
        return string.Empty;
    }

    override public string getProgramCode_pc()
    {
        return string.Empty;
    }
    
    /// <summary>
    /// Returns the parent GameObject after logging both names, or null when there is no parent.
    /// </summary>
    public GameObject getRootObject()
    {
        if (gameObject.transform.parent != null && gameObject.transform.parent.gameObject != null)
        { 
            IResDebugLogSystem.debugLog("this object = " + this.gameObject.name + " root object = " + gameObject.transform.parent.gameObject.gameObject.name);
            return (gameObject.transform.parent.gameObject);
        }
        return null;
    }

    override public void loadXml(IResXmlReader.ReadData data , string offset)
    {
        speed = float.Parse(data.getData(offset + "speed"), System.Globalization.CultureInfo.InvariantCulture);
        // The play type is stored as its integer value.
        type = (PlayType)int.Parse(data.getData(offset + "PlayType"));
        targetName = data.getData(offset + "TargetName");
    }

    virtual public void saveXml(XmlTextWriter w)
    {
        w.WriteElementString("speed", speed.ToString());
        w.WriteElementString("PlayType", ((int)type).ToString());
        // Writes the live target's name, so target must be set; loading fills targetName instead.
        w.WriteElementString("TargetName", target.name);
    }
}
