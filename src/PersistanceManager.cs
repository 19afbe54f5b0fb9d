/*
 * Persists game state. FileManager stores strings in .sav files under the persistent data path
 * with BinaryFormatter, logs failures instead of throwing, and reads back only string payloads.
 * PersistanceManager snapshots the game's initial state in Awake; in Start it migrates older
 * saves, loads the savable ScriptableObjects and applies settings. Game progress goes to one file
 * per difficulty name, while the difficulty profile, settings and last saved version live in
 * PlayerPrefs.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public struct AudioSaveData
{
    public float musicVolume;
    public float soundVolume;
    public bool musicMute;
    public bool soundMute;

    /// <summary>
    /// Copies the four volume and mute values from the given AudioManager.
    /// </summary>
    public AudioSaveData(AudioManager am)
    {
        this.musicVolume = am.MusicVolume;
        this.soundVolume = am.SoundVolume;
        this.musicMute = am.MusicMuted;
        this.soundMute = am.SoundMuted;
    }
}

public static class FileManager
{
    /// <summary>
    /// Save directory followed by the name, so "EASY" becomes persistentDataPath + "/EASY.sav".
    /// </summary>
    private const string PATH_FORMAT = "{0}/{1}.sav";

    /// <summary>
    /// Resolves only System.String. Any other type name in the stream throws
    /// SerializationException, which LoadFromFile catches, so the result stays null.
    /// </summary>
    private sealed class StringOnlyBinder : System.Runtime.Serialization.SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(string).FullName)
                return typeof(string);

            throw new System.Runtime.Serialization.SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    public static string GetSavePath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// T must be a class so the as-cast can produce null. A missing file, a read error or a payload
    /// of another type all return null, and since the binder admits only strings, any T other than
    /// string yields null.
    /// </summary>
    public static T LoadFromFile<T>(string filename) where T : class
    {
        filename = string.Format(PATH_FORMAT, Application.persistentDataPath, filename);

        T data = null;
        System.IO.FileStream file = null;

        try
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new StringOnlyBinder();
            file = new System.IO.FileStream(filename, System.IO.FileMode.Open);
            data = bf.Deserialize(file) as T;
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
        finally
        {
            // Closing in finally releases the stream even when opening succeeded but
            // deserialization threw.
            file?.Close();
        }

        return data;
    }

    /// <summary>
    /// Failures are logged and not rethrown, so callers cannot tell whether the write succeeded.
    /// </summary>
    public static void SaveToFile<T>(T data, string filename)
    {
        filename = string.Format(PATH_FORMAT, Application.persistentDataPath, filename);

        System.IO.FileStream file = null;

        try
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            file = new System.IO.FileStream(filename, System.IO.FileMode.OpenOrCreate);
            bf.Serialize(file, data);
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
        finally
        {
            file?.Close();
        }
    }

    /// <summary>
    /// A missing file is ignored, and delete errors are logged.
    /// </summary>
    public static void DeleteIfExist(string filename)
    {
        filename = string.Format(PATH_FORMAT, Application.persistentDataPath, filename);

        try
        {
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
        }
        catch(Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Copies only when the source exists. With overwrite false, an existing target makes File.Copy
    /// throw; that is logged and the target stays unchanged.
    /// </summary>
    public static void Clone(string filename, string cloneFilename, bool overwrite)
    {
        filename = string.Format(PATH_FORMAT, Application.persistentDataPath, filename);
        cloneFilename = string.Format(PATH_FORMAT, Application.persistentDataPath, cloneFilename);

        try
        {
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Copy(filename, cloneFilename, overwrite);
            }
        }
        catch(Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Unlike the other members, this checks the path exactly as passed, without adding the save
    /// directory or extension.
    /// </summary>
    public static bool Exist(string filename)
    {
        return System.IO.File.Exists(filename);
    }
}

public class PersistanceManager : MonoSingletone<PersistanceManager>
{
    public event Action onProgressReset;

#pragma warning disable 649
    [SerializeField]
    private SavableScriptableObject[] savableObjects;
#pragma warning restore 649

    private const string SETTINGS_KEY = "SETTINGS";
    private const string DIFFICULTY_PROFILE_KEY = "DIFFICULTY";
    private const string VERSION_PROFILE_KEY = "VERSION";

    /// <summary>
    /// Game state captured in Awake. It is the fallback when a progress file is missing or empty
    /// and the baseline for ResetProgress.
    /// </summary>
    private string defaultGameProgress;

    protected override void Awake()
    {
        base.Awake();
        // Taken before Start loads anything, so it reflects the game's initial state;
        // Game.Instance must already exist here.
        defaultGameProgress = Game.Instance.Save();
    }

    private void Start()
    {
        // Migration runs first because it may change the difficulty profile and copy the EASY save
        // to NORMAL. Then the ScriptableObjects and the settings are loaded.
        CheckSaveVersion();
        LoadScriptableObjects();
        LoadSettings();
    }

    public void SaveDifficultyProfile()
    {
        // SURVIVAL is never stored, so the profile keeps the last other difficulty.
        if (Difficulty.DifficultyValue == DifficultyValue.SURVIVAL)
            return;

        var difficultySave = Difficulty.Save();
        PlayerPrefs.SetString(DIFFICULTY_PROFILE_KEY, difficultySave);
        PlayerPrefs.Save();
    }

    public void LoadDifficultyProfile()
    {
        // Without a stored profile, difficulty falls back to NORMAL through SilentChange.
        var difficultySave = PlayerPrefs.GetString(DIFFICULTY_PROFILE_KEY);
        if (!string.IsNullOrEmpty(difficultySave))
            Difficulty.Load(difficultySave);
        else
            Difficulty.SilentChange(DifficultyValue.NORMAL);
    }

    /// <summary>
    /// Progress is written to a file named after the current difficulty, such as NORMAL.sav,
    /// including under SURVIVAL, where only the profile is skipped. The version is stored so that
    /// CheckSaveVersion sees it on the next start.
    /// </summary>
    public void SaveGameProgress()
    {
        Debug.Log("Save game progress " + Difficulty.DifficultyValue);
        SaveDifficultyProfile();
        FileManager.SaveToFile(Game.Instance.Save(), Difficulty.DifficultyValue.ToString());
        SaveScriptableObjects();

        PlayerPrefs.SetString(VERSION_PROFILE_KEY, Application.version);
        PlayerPrefs.Save();
    }

    public void LoadGameProgress()
    {
        Debug.Log("LoadGameProgress " + Difficulty.DifficultyValue);
        var save = FileManager.LoadFromFile<string>(Difficulty.DifficultyValue.ToString());
        // A missing or unreadable file loads the default snapshot instead.
        save = string.IsNullOrEmpty(save) ? defaultGameProgress : save;
        Game.Instance.Load(save);
    }

    /// <summary>
    /// Starts from the default state, then layers saves from the last enum index down to the
    /// current difficulty's value, skipping SURVIVAL. With four values and a current value of 1,
    /// indexes 3, 2 and 1 load in that order. A missing save adds the default snapshot.
    /// </summary>
    public void LoadGameProgressAdditive()
    {
        var vals = Enum.GetValues(typeof(DifficultyValue));

        Game.Instance.Load(defaultGameProgress);
        string save = string.Empty;

        // The loop compares an array index with the enum's integer value, so it relies on the
        // values running 0, 1, 2 and so on in declaration order.
        for (int i = vals.Length - 1; i >= (int)Difficulty.DifficultyValue; i--)
        {
            var diff = (DifficultyValue)vals.GetValue(i);
            if (diff == DifficultyValue.SURVIVAL)
                continue;

            save = FileManager.LoadFromFile<string>(diff.ToString());
            save = string.IsNullOrEmpty(save) ? defaultGameProgress : save;
            Game.Instance.LoadAdditive(save);
        }
    }

    /// <summary>
    /// Stores the graphics, audio and locale Save results as one JSON object in PlayerPrefs under
    /// SETTINGS.
    /// </summary>
    public void SaveSettings()
    {
        var settingsSave = new SettingsSaveData();
        
        settingsSave.graphics = MonoSingletone<GraphicsManager>.Instance.Save();
        settingsSave.audio = MonoSingletone<AudioManager>.Instance.Save();
        settingsSave.locale = MonoSingletone<LocalizationManager>.Instance.Save();

        PlayerPrefs.SetString(SETTINGS_KEY, JsonConvert.SerializeObject(settingsSave));
        PlayerPrefs.Save();
    }

    public void LoadSettings()
    {
        // With no stored settings, only the language is taken from the system; graphics and audio
        // keep their current state.
        var settingsData = PlayerPrefs.GetString(SETTINGS_KEY);

        if (!string.IsNullOrEmpty(settingsData))
        {
            var settingsSave = JsonConvert.DeserializeObject<SettingsSaveData>(settingsData);

            MonoSingletone<GraphicsManager>.Instance.Load(settingsSave.graphics);
            MonoSingletone<AudioManager>.Instance.Load(settingsSave.audio);
            MonoSingletone<LocalizationManager>.Instance.Load(settingsSave.locale);
        }
        else
        {
            MonoSingletone<LocalizationManager>.Instance.SetSystemLanguage();
        }
    }

    /// <summary>
    /// Null or empty Save results are skipped, so the existing file for that key is kept.
    /// </summary>
    public void SaveScriptableObjects()
    {
        string serialData = null;

        for (int i = 0; i < savableObjects.Length; i++)
        {
            serialData = savableObjects[i].Save();

            if (!string.IsNullOrEmpty(serialData))
                FileManager.SaveToFile(serialData, savableObjects[i].SaveKey);
        }
    }

    /// <summary>
    /// Load runs before Init, and Init runs for every object even when no saved data was found.
    /// </summary>
    public void LoadScriptableObjects()
    {
        string serialData = null;

        for (int i = 0; i < savableObjects.Length; i++)
        {
            serialData = FileManager.LoadFromFile<string>(savableObjects[i].SaveKey);

            if (!string.IsNullOrEmpty(serialData))
                savableObjects[i].Load(serialData);

            savableObjects[i].Init();
        }
    }

    /// <summary>
    /// Need to init save version 1.04 or lower
    /// </summary>
    private void CheckSaveVersion()
    {
        // Without a stored version key, nothing is migrated.
        if (PlayerPrefs.HasKey(VERSION_PROFILE_KEY))
        {
            // Load version 1.04 or lower
            var version = PlayerPrefs.GetString(VERSION_PROFILE_KEY);
            decimal versionVal = 0;
            // Example: "1.04" reads as 1.04 and "1.1" as 1.1, which is later. A string that does
            // not parse gives 0, which the next check skips.
            decimal.TryParse(version, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out versionVal);

            // For 1.04 or lower, the stored difficulty moves to the next enum value unless it is
            // already HARD or above. The EASY save is then copied to NORMAL.
            if (versionVal != 0 && versionVal <= 1.04m)
            {
                LoadDifficultyProfile();

                if (Difficulty.DifficultyValue < DifficultyValue.HARD)
                {
                    Difficulty.SilentChange(Difficulty.DifficultyValue + 1);
                    SaveDifficultyProfile();
                }

                // Overwrite false keeps an existing NORMAL.sav untouched.
                FileManager.Clone(DifficultyValue.EASY.ToString(), DifficultyValue.NORMAL.ToString(), false);
            }
        }
    }

    /// <summary>
    /// Loads the default state first, so that each difficulty's file, including SURVIVAL, receives
    /// that default. The ScriptableObjects are reset and saved, and onProgressReset is raised last.
    /// </summary>
    public void ResetProgress()
    {
        Game.Instance.Load(defaultGameProgress);

        for (int i = 0; i < savableObjects.Length; i++)
            savableObjects[i].LoadDefault();

        var diffs = Enum.GetNames(typeof(DifficultyValue));
        foreach(var diff in diffs)
        {
            FileManager.SaveToFile(Game.Instance.Save(), diff);
        }

        SaveScriptableObjects();

        if (onProgressReset != null) onProgressReset();
    }

    private void OnApplicationQuit()
    {
        // Progress from daily trials is not saved on quit.
        if (GameModeInitializer.Mode != GameMode.DIALY_TRIAL)
            SaveGameProgress();
    }
}
