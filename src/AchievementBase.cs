using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Achievement asset with a progress from 0 to 1. Report keeps the progress and reports it to the
/// platform under id; the progress is saved under the same id.
/// </summary>
public abstract class AchievementBase : SavableScriptableObject
{
    [SerializeField]
    protected string id;

    protected float progress;

    public override string SaveKey
    {
        get { return id; }
    }

    public override void Init()
    {
    }

    /// <summary>
    /// Undoes what Init subscribed.
    /// </summary>
    public virtual void Dispose()
    {
    }

    public override void Load(string serializedData)
    {
        progress = JsonConvert.DeserializeObject<AchievementSaveData>(serializedData).progress;
    }

    public override string Save()
    {
        return JsonConvert.SerializeObject(new AchievementSaveData() { progress = progress });
    }

    public override void LoadDefault()
    {
        progress = 0.0f;
    }

    protected void Report(float progress)
    {
        this.progress = Mathf.Clamp01(progress);
        // The platform takes progress in percent.
        Social.ReportProgress(id, this.progress * 100.0, success => { });
    }
}
