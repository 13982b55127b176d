/// <summary>
/// Factory for an effect based on RepairEffectObject: loads its animation, starts sequence 0,
/// scales it threefold in x and y and binds it to the target unit.
/// </summary>
internal class AddUnitEffect : RepairEffectObject
{
	public static AddUnitEffect createObject(BattleUnit target)
	{
		AddUnitEffect addUnitEffect = new AddUnitEffect();
		addUnitEffect.m_anim = new SpriteAnimeObject();
		addUnitEffect.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "001/mfx_001_a.bytes");
		addUnitEffect.m_anim.ChangeSeq(0);
		addUnitEffect.m_anim.m_scale.Set(3f, 3f, 1f);
		addUnitEffect.m_target = target;
		return addUnitEffect;
	}
}
