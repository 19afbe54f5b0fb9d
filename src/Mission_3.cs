/*
 * Mission that only shows its opening dialog when it begins, on top of what MissionBase provides.
 */
using UnityEngine;

public class Mission_3 : MissionBase
{
    public DialogData startDialog;

    public override void Begin()
    {
        base.Begin();

        Game.Instance.dialogs.StartDialog(startDialog);
    }
}
