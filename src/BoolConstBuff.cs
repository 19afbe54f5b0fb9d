/// <summary>
/// Ignores the incoming value and returns newValue, so a later buff in the chain overrides it.
/// </summary>
public class BoolConstBuff : Buff<bool>
{
    public bool newValue;

    public override bool Buffed (bool value)
    {
        return newValue;
    }
}
