/*
 * Skill parameters set from a string, which also implement every IConvertible conversion.
 */
using System;
using UnityEngine;

//スキルパラメータ初期化インターフェイス
public interface ISkillParamBase : IConvertible
{
    void setValue( string value );
}
