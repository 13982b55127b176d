/// <summary>
/// Raid boss arrival animation: sequence 0 of the given file, or of the default raid boss file when
/// none is given. It loops until tapped, like the bonus animation.
/// </summary>
internal class RaidBossAnimObject : BonusRaidBossAnimObject
{
	public RaidBossAnimObject(string path)
		: base(path ?? GameResourcesRoot.EFFECT_PATH + "anim/raidboss_ma.bytes", 0)
	{
	}
}
