/// <summary>
/// Holds achievement and leaderboard identifiers as string constants, one for each achievement or
/// leaderboard, and each is followed by a comment that repeats its name in upper case. Because they
/// are const, every use is compiled into the calling code as a literal, so a changed value reaches
/// that code only after it is rebuilt.
/// </summary>
public static class GPGSIds {
    /// <summary>
    /// Achievement constants carry the achievement_ prefix and follow no alphabetical or other
    /// visible order, so search for them by name rather than by position.
    /// </summary>
    public const string achievement_energy_roots = "YOUR_ACHIEVEMENT_ID_ENERGY_ROOTS"; // ENERGY_ROOTS
    public const string achievement_predator = "YOUR_ACHIEVEMENT_ID_PREDATOR"; // PREDATOR
    public const string achievement_red_eye_warrior = "YOUR_ACHIEVEMENT_ID_RED_EYE_WARRIOR"; // RED_EYE_WARRIOR
    public const string achievement_traitor = "YOUR_ACHIEVEMENT_ID_TRAITOR"; // TRAITOR
    public const string achievement_personal_cemetery = "YOUR_ACHIEVEMENT_ID_PERSONAL_CEMETERY"; // PERSONAL_CEMETERY
    public const string achievement_sentry = "YOUR_ACHIEVEMENT_ID_SENTRY"; // SENTRY
    /// <summary>
    /// This is one of only two leaderboard constants; the other is leaderboard_survival_mode_score
    /// further down, and both use the leaderboard_ prefix.
    /// </summary>
    public const string leaderboard_total_score = "YOUR_LEADERBOARD_ID_TOTAL_SCORE"; // TOTAL_SCORE
    public const string achievement_rocketman = "YOUR_ACHIEVEMENT_ID_ROCKETMAN"; // ROCKETMAN
    public const string achievement_corruptor = "YOUR_ACHIEVEMENT_ID_CORRUPTOR"; // CORRUPTOR
    public const string achievement_agressive_ai = "YOUR_ACHIEVEMENT_ID_AGRESSIVE_AI"; // AGRESSIVE_AI
    public const string achievement_long_arms = "YOUR_ACHIEVEMENT_ID_LONG_ARMS"; // LONG_ARMS
    public const string achievement_trader = "YOUR_ACHIEVEMENT_ID_TRADER"; // TRADER
    public const string achievement_another_castle = "YOUR_ACHIEVEMENT_ID_ANOTHER_CASTLE"; // ANOTHER_CASTLE
    public const string achievement_science_is_useless = "YOUR_ACHIEVEMENT_ID_SCIENCE_IS_USELESS"; // SCIENCE_IS_USELESS
    public const string achievement_terror = "YOUR_ACHIEVEMENT_ID_TERROR"; // TERROR
    public const string achievement_scientist = "YOUR_ACHIEVEMENT_ID_SCIENTIST"; // SCIENTIST
    public const string achievement_adherent_of_lasers = "YOUR_ACHIEVEMENT_ID_ADHERENT_OF_LASERS"; // ADHERENT_OF_LASERS
    public const string achievement_object_in_space = "YOUR_ACHIEVEMENT_ID_OBJECT_IN_SPACE"; // OBJECT_IN_SPACE
    public const string achievement_oldfashioned_war = "YOUR_ACHIEVEMENT_ID_OLDFASHIONED_WAR"; // OLDFASHIONED_WAR
    /// <summary>
    /// This is the second and last leaderboard constant in the class.
    /// </summary>
    public const string leaderboard_survival_mode_score = "YOUR_LEADERBOARD_ID_SURVIVAL_MODE_SCORE"; // SURVIVAL_MODE_SCORE
    public const string achievement_shredder = "YOUR_ACHIEVEMENT_ID_SHREDDER"; // SHREDDER
    public const string achievement_king_of_minerals = "YOUR_ACHIEVEMENT_ID_KING_OF_MINERALS"; // KING_OF_MINERALS
    public const string achievement_groundhog_day = "YOUR_ACHIEVEMENT_ID_GROUNDHOG_DAY"; // GROUNDHOG_DAY
    public const string achievement_we_need_more_minerals = "YOUR_ACHIEVEMENT_ID_WE_NEED_MORE_MINERALS"; // WE_NEED_MORE_MINERALS
    public const string achievement_outgunned = "YOUR_ACHIEVEMENT_ID_OUTGUNNED"; // OUTGUNNED
    public const string achievement_exponential_growth = "YOUR_ACHIEVEMENT_ID_EXPONENTIAL_GROWTH"; // EXPONENTIAL_GROWTH
    public const string achievement_unintended = "YOUR_ACHIEVEMENT_ID_UNINTENDED"; // UNINTENDED
    public const string achievement_ycelium = "YOUR_ACHIEVEMENT_ID_YCELIUM"; // YCELIUM
    public const string achievement_oracle = "YOUR_ACHIEVEMENT_ID_ORACLE"; // ORACLE
    public const string achievement_missile_war = "YOUR_ACHIEVEMENT_ID_MISSILE_WAR"; // MISSILE_WAR
    public const string achievement_overseer = "YOUR_ACHIEVEMENT_ID_OVERSEER"; // OVERSEER
    public const string achievement_all_is_mine = "YOUR_ACHIEVEMENT_ID_ALL_IS_MINE"; // ALL_IS_MINE
    public const string achievement_super_capacitor = "YOUR_ACHIEVEMENT_ID_SUPER_CAPACITOR"; // SUPER_CAPACITOR
    public const string achievement_accumulator = "YOUR_ACHIEVEMENT_ID_ACCUMULATOR"; // ACCUMULATOR
    public const string achievement_counter_attack = "YOUR_ACHIEVEMENT_ID_COUNTER_ATTACK"; // COUNTER_ATTACK
    public const string achievement_awakening = "YOUR_ACHIEVEMENT_ID_AWAKENING"; // AWAKENING
    public const string achievement_galaxy_web = "YOUR_ACHIEVEMENT_ID_GALAXY_WEB"; // GALAXY_WEB
    public const string achievement_observer = "YOUR_ACHIEVEMENT_ID_OBSERVER"; // OBSERVER
    public const string achievement_gold_fever = "YOUR_ACHIEVEMENT_ID_GOLD_FEVER"; // GOLD_FEVER
    public const string achievement_overlord = "YOUR_ACHIEVEMENT_ID_OVERLORD"; // OVERLORD
    public const string achievement_chicken_dinner = "YOUR_ACHIEVEMENT_ID_CHICKEN_DINNER"; // CHICKEN_DINNER
    public const string achievement_siege = "YOUR_ACHIEVEMENT_ID_SIEGE"; // SIEGE
    public const string achievement_immortal = "YOUR_ACHIEVEMENT_ID_IMMORTAL"; // IMMORTAL
    public const string achievement_minerals_tango = "YOUR_ACHIEVEMENT_ID_MINERALS_TANGO"; // MINERALS_TANGO
    public const string achievement_technological_singularity = "YOUR_ACHIEVEMENT_ID_TECHNOLOGICAL_SINGULARITY"; // TECHNOLOGICAL_SINGULARITY

    /// <summary>
    /// hidden_threat and adept are set off by blank lines but follow the same naming and value
    /// pattern as the rest.
    /// </summary>
    public const string achievement_hidden_threat = "YOUR_ACHIEVEMENT_ID_HIDDEN_THREAT"; // HIDDEN_THREAT
    public const string achievement_adept = "YOUR_ACHIEVEMENT_ID_ADEPT"; // ADEPT

    public const string achievement_asteroid_blues = "YOUR_ACHIEVEMENT_ID_ASTEROID_BLUES"; // ASTEROID_BLUES
    public const string achievement_capacitor = "YOUR_ACHIEVEMENT_ID_CAPACITOR"; // CAPACITOR
    public const string achievement_incineration = "YOUR_ACHIEVEMENT_ID_INCINERATION"; // INCINERATION
    public const string achievement_science_is_power = "YOUR_ACHIEVEMENT_ID_SCIENCE_IS_POWER"; // SCIENCE_IS_POWER
    public const string achievement_devastator = "YOUR_ACHIEVEMENT_ID_DEVASTATOR"; // DEVASTATOR
    public const string achievement_stalker = "YOUR_ACHIEVEMENT_ID_STALKER"; // STALKER
    public const string achievement_linear_growth = "YOUR_ACHIEVEMENT_ID_LINEAR_GROWTH"; // LINEAR_GROWTH
}
