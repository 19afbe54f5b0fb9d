/// <summary>
/// When first destroyed, fires its own weapon with itself as both shooter and target.
/// </summary>
public class KamikazeSpaceship : EnemyAttackSpaceshipBehaviour
{
    public override void Destroy()
    {
        if(!IsDestroyed)
        {
            base.Destroy();
            weapon.TryToShot(this, this);
        }
    }
}
