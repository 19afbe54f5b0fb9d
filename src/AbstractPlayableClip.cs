/// <summary>
/// Clip that can be started and stopped during a cutscene.
/// </summary>
public abstract class AbstractPlayableClip
{
    public abstract void Play();
    public abstract void Stop();
}
