/// <summary>
/// Enumerations shared across the game for abilities, allegiance, characteristics, difficulty,
/// modes, line styles, languages, processes, research, resources and space objects; most begin with
/// NONE at zero, so a default-initialized field of those types reads NONE.
/// </summary>
public enum AbilityType : byte
{
	NONE,

	REPAIR,
	ENERGIZE,
	SPEED_UP_TIME,
	SLOW_DOWN_TIME,
	DAMAGE
}

public enum Allegiance : byte
{
	NONE,

	ALLY,
	ENEMY,
}

public enum CharacteristicType : byte
{
	NONE,

	LOCAL_TIME_SCALE,
}

/// <summary>
/// There is no NONE member here, so a default DifficultyValue is EASY.
/// </summary>
public enum DifficultyValue
{
	EASY,
	NORMAL,
	HARD,
	SURVIVAL
}

public enum GameMode
{
	NONE,
	CAMPAIGN,
	SURVIVAL,
	TUTORIAL,
	DIALY_TRIAL
}

public enum LineStyle
{
	DEFAULT,
	DEFAULT_THIN,
	HIGHLIGHTED,
	FORBIDDEN,
	INACTIVE,
	DOTTED,
	ACTIVE
}

public enum LocalizationLanguageKey
{
	EN,
	RU,
	DE,
	FR
}

public enum ProcessType : byte
{
	NONE,

	BUILDING,
	UPGRADING,
	REPAIR_DRONE_BUILDING,
	MISSILE_SWAPPING
}

public enum ResearchType : byte
{
	NONE,
	UPGRADE,
	RECYCLE_75,
	REPAIR_DRONE,
	ENERGY_STORE,
	MISSILE_TURRET,
	TIME_BOOST_ABILITY,
	TIME_SLOW_ABILITY,
	FAST_UPGRADE,
	ENERGY_AREA_ABILITY,
	REPAIR_AREA_ABILITY,
	EMP_MISSILE,
	DAMAGE_AREA_ABILITY,
	/// <summary>
	/// The explicit 14 skips 13, so FAST_BUILDING is 15 and LASER_TURRET is 18, while the members
	/// before RECYCLE_FULL keep their implicit values 0 to 12.
	/// </summary>
	RECYCLE_FULL = 14,
	FAST_BUILDING,
	RAILGUN_TURRET,
	EXPLOSIVE_MISSILE,
	LASER_TURRET
}

public enum ResourceType : byte
{
	NONE,

	MINERAL,
}

public enum SpaceObjectCategoty : byte
{
	NONE,

	STRUCTURE_ENERGY,
	STRUCTURE_WEAPON,
	SPACESHIP,
	RESOURCE
}

public enum SpaceObjectType : byte
{
	/// <summary>
	/// Members are numbered in order, so inserting one shifts the value of every later member; for
	/// example, ENEMY_SHIP is currently 9.
	/// </summary>
	NONE,

	// stations 
	ENERGY_STATION,
	ENERGY_RELAY,
	ENERGY_STORE,
	LASER,
	MINER,
	MISSLE_LOUNCHER,
	REPAIR_STATION,
	// resources
	RESOURCE_ASTEROID,
	// enemy ships
	ENEMY_SHIP,
	SHIELD,
	IMPULSE_GUN,
	HEAVY_LASER_SHIP,
	MISSILE_SHIP,
	HEAVY_MISSILE_SHIP,
	MOTHER_SHIP,
	KAMIKAZE_SHIP,
	LASER_SHIP,
	SMALL_LASER_SHIP,
	CARGO_SHIP,
	INTERFERER_SHIP,
	// ally ships
	ALLY_TRANSPORT_SHIP,
	ALLY_MINER_SHIP,
	ALLY_CARGO_SHIP,
	ALLY_LASER_SHIP,
	// others
	RETRANSLATOR
}

public enum SpaceshipAIState : byte
{
	NONE,

	IDLE,
	ATTACK
}
