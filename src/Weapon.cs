/*
 * Cooldown-gated weapon: when ready, it takes a shell from the pool, places it at the weapon and
 * fires it at a target with a damage multiplier, which may be scaled by difficulty, then plays a
 * sound. TryToShot is the entry point, and UseWeapon, TuneShell and GetShellPosition are virtual
 * steps that subclasses can override.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public float coolDownTimer;
	public float damageMultiplier;
	public ShellBehaviour shell;

	[SerializeField] private bool affectByDifficiulty;
	[SerializeField] protected RandPlayableClip sound;

	/// <summary>
	/// float.MinValue lets the first shot pass before Init runs; Init sets this to 0, so the first
	/// shot then waits until GameTime.Time reaches the scaled cooldown.
	/// </summary>
	protected float lastShotTime = float.MinValue;
	
	public virtual float DamagePower
	{
		get
		{
			if (affectByDifficiulty)
				return Difficulty.ApplyMultiplier(damageMultiplier * shell.damagePower);
			else
				return damageMultiplier * shell.damagePower;
		}
	}

	public virtual bool TryToShot(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
	{
		// The cooldown is divided by the shooter's time scale, so a cooldown of 2 at scale 2 fires
		// every 1 game second; at scale 0 the limit becomes infinite and the weapon never fires.
		if (GameTime.Time - lastShotTime >= coolDownTimer / shellShooter.localTimeScale)
		{
			UseWeapon(shellShooter, shootTarget);
			lastShotTime = GameTime.Time;
			return true;
		}
		return false;
	}

	protected virtual void UseWeapon(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
	{
		ShellBehaviour newShell = PoolManager.GetFromPool<ShellBehaviour>(shell, Game.Instance.map);
		if (newShell != null)
		{
			TuneShell(newShell);
			if (affectByDifficiulty)
				newShell.Shoot(shellShooter, shootTarget, Difficulty.ApplyMultiplier(damageMultiplier));
			else
				newShell.Shoot(shellShooter, shootTarget, damageMultiplier);
		}
		// The sound plays even when the pool returns no shell.
		sound.Play();
	}

	protected virtual void TuneShell(ShellBehaviour shell)
	{
		shell.transform.position = GetShellPosition();
	}

	protected virtual Vector2 GetShellPosition()
	{
		return transform.position;
	}

	public virtual void Init()
	{
		lastShotTime = 0;
	}
}
