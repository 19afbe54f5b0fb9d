/*
 * Plays its start dialog once the base mission Begin logic has run.
 */
using UnityEngine;

public class Mission_5_2 : MissionBase
{
    public DialogData startDialog;

    public override void Begin()
    {
        base.Begin();
        Game.Instance.dialogs.StartDialog(startDialog);
    }
}
