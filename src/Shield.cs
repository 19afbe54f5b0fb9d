/// <summary>
/// A node that uses NodeBehaviour's linking, building and upgrading unchanged.
/// </summary>
public class Shield : NodeBehaviour {
}
