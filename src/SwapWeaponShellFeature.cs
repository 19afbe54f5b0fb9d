/*
 * Node feature whose research fits the configured shell onto the weapon. The feature stays hidden
 * once that shell is already fitted.
 */
using UnityEngine;

public class SwapWeaponShellFeature : NodeFeatureBase
{
    [SerializeField]
    private Weapon weapon;

    [SerializeField]
    private ShellBehaviour shell;

    public override void ApplyResearch()
    {
        base.ApplyResearch();
        weapon.shell = shell;
    }

    public override bool CanShow() => weapon.shell != shell && base.CanShow();
}
