/*
 * Holds the current game mode, which starts as tutorial, and switches it. Progress is saved when
 * leaving campaign or survival, then the new mode's data is loaded. Asking for the mode already
 * active does nothing, so nothing is saved or reloaded.
 */
using UnityEngine;

public static class GameModeInitializer
{
    public static GameMode Mode { get; private set; } = GameMode.TUTORIAL;

    /// <summary>
    /// Campaign reloads the difficulty profile and loads progress additively. Survival forces
    /// survival difficulty, loads progress in full and unlocks the laser turret research.
    /// </summary>
    public static void InitGameMode(GameMode nMode)
    {
        if (Mode == nMode)
            return;

        if (Mode != GameMode.TUTORIAL)
        {
            MonoSingletone<PersistanceManager>.Instance.SaveGameProgress();
        }

        Mode = nMode;

        switch(Mode)
        {
            case GameMode.CAMPAIGN:
                //load campaign progress
                MonoSingletone<PersistanceManager>.Instance.LoadDifficultyProfile();
                MonoSingletone<PersistanceManager>.Instance.LoadGameProgressAdditive();
                break;
            case GameMode.SURVIVAL:
                Difficulty.SilentChange(DifficultyValue.SURVIVAL); //for correct setup effects. Don't change it
                
                MonoSingletone<PersistanceManager>.Instance.LoadGameProgress(); //clear all data
                MonoSingletone<Game>.Instance.researches.Unlock(ResearchType.LASER_TURRET);

                break;
            case GameMode.TUTORIAL:
                break;
        }
    }
}
