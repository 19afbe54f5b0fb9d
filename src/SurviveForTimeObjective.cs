/// <summary>
/// Completes once the inherited timer elapses, counting from the moment it is initialized.
/// </summary>
public class SurviveForTimeObjective : TimeObjectiveBase
{
    public override void Init()
    {
        base.Init();
        StartTimer();
    }
}
