/*
 * Clears depth over a fixed region (0, 0, 720, 480, value 100) through IRes2DManager.clearDepth
 * when drawn. It also generates C# source text for an equivalent runtime IRes_DepthClear built
 * from this object's transform. XML persistence adds nothing beyond the base settings.
 */
using UnityEngine;
using System.Xml;
using IResUnityObjects;
using IRes.Math;
using IRes;
using System.Security.Cryptography;

public class IResDepthClear : IResUnityObjectBase
{


    override public void draw()
    {
        // Clears first, then lets the base class draw.
        IRes2DManager.clearDepth(0, 0, 720, 480, 100);
        base.draw();
    }

    private string init_code()
    {
        // Floats are joined using the current culture's formatting. Position (1.5, 2, 0), scale
        // (1, 1, 1) and a z rotation of 90 give "new IRes.Math.Vector3(1.5,2,0),new
        // IRes.Math.Vector3(1,1,1),90". Only the z Euler angle is carried over.
        string str = "new IRes.Math.Vector3(" + base.transform.localPosition.x + "," + base.transform.localPosition.y + "," + base.transform.localPosition.z +
            "),new IRes.Math.Vector3(" + base.transform.localScale.x + "," + base.transform.localScale.y + "," + base.transform.localScale.z +
            ")," + base.transform.localRotation.eulerAngles.z;

        return str;
    }

    public override string getProgramCode_define()
    {
        string str = string.Empty;
        str += "// デプスクリア描画 " + gameObject.name + " の変数定義\n";
        // The object's name becomes a field name in the generated code, so it must be a valid C#
        // identifier.
        str += "public IRes_DepthClear " + gameObject.name + " = new IRes_DepthClear( " + init_code() + ");\n\n";
        return str;
    }

    public override string getProgramCode_init()
    {
        string str = string.Empty;
        str += "// Sprite描画 " + gameObject.name + " の初期化\n";
        // Reassigns the field declared by the define snippet, using identical constructor
        // arguments.
        str += gameObject.name + " = new IRes_DepthClear(" + init_code() +");\n\n";
        return str;

    }

    public override string getProgramCode_draw()
    {
        string str = string.Empty;
        str += "// デプスクリア描画 " + gameObject.name + " の描画\n";
        str += gameObject.name + ".draw();\n";
        return str;
    }

    public override void getSaveString(XmlTextWriter w)
    {
        // The element name is the type name, "_Setting_" and the object name; only base XML is
        // written, and loadXml likewise reads only base data.
        w.WriteStartElement(GetType().Name + "_Setting_" + name);
        addBaseXml(w);

        w.WriteEndElement();
    }

    public override void loadXml(IResXmlReader.ReadData data, string offset)
    {
        base.loadXml(data, offset);
    }
}

public class IRes_DepthClear : IRes_Object
{
    public IRes_DepthClear(IRes.Math.Vector3 _pos,IRes.Math.Vector3 _scale , float _dir)
        :
        base(_pos,_scale , _dir)
    {

    }

    public override void draw()
    {
        // Unlike the editor-side class, this draw calls no base draw.
        IRes2DManager.clearDepth(0, 0, 720, 480, 100);
    }


}
