/// <summary>
/// Plain data records for saved state: achievement progress, difficulty, tutorial and graphics
/// flags, mission progress and settings; missions and settings keep their nested data as strings.
/// </summary>
public struct AchievementSaveData
{
	public float progress;
}

public struct DifficultySaveData
{
	public DifficultyValue difficultyValue;
}

public struct GlobalTutorialSaveData
{
	public bool isResearchTutorialFinished;
}

public struct GraphicsSaveData
{
	public bool distortion;
}

public struct MissionsSaveData
{
	public string lastPlayedMission;
	public string missionsData;
}

public struct MissionSaveData
{
	public bool isCompleted;
	public int bestScore;
	public int receivedReward;
}
/// <summary>
/// Has the same fields as MissionSaveData plus lastBonusDay.
/// </summary>
public struct SurvivalMissionSaveData
{
	public bool isCompleted;
	public int bestScore;
	public int receivedReward;
	public int lastBonusDay;
}

public struct SettingsSaveData
{
	public string audio;
	public string graphics;
	public string locale;
}
