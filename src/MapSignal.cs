/// <summary>
/// Published on wave start so it appears on the map, then removed when the wave is over.
/// </summary>
public class MapSignal : BaseBehaviour
{

}
