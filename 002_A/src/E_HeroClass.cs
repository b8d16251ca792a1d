/// <summary>
/// The classes the demo's class pick offers (SceneGstarMain), by their class index.
/// </summary>
public enum E_HeroClass
{
	NONE = 0,
	WARRIOR = CONSTANTS.PC_CLASS_INDEX_FIGHTER,
	SHOOTER = CONSTANTS.PC_CLASS_INDEX_GUNNER,
}
