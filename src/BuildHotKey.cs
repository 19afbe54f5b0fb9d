/*
 * A numeric hot key that adds the buy menu, drag UI, info panel, pause panel, game-over panel and
 * dialog screen to its own blockers in Awake. The key is ignored while any of these is shown, and
 * also while the game UI screen is not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BuildHotKey : NumericHotKey
{

    private void Awake()
    {
        blockers.Add(UIController.Instance.gameUIScreen.buyMenu.gameObject);
        blockers.Add(UIController.Instance.gameUIScreen.objectDragUI.gameObject);
        blockers.Add(UIController.Instance.gameUIScreen.objectInfoPanel.gameObject);
        blockers.Add(UIController.Instance.gameUIScreen.pausePanel.gameObject);
        blockers.Add(UIController.Instance.gameUIScreen.gameOverPanel.gameObject);
        blockers.Add(UIController.Instance.dialogScreen.gameObject);
    }

    protected override bool IsAllowedToUse()
    {
        return base.IsAllowedToUse() && UIController.Instance.gameUIScreen.Interactable;
    }

    protected override void MakeAction()
    {
        base.MakeAction();
    }
}
