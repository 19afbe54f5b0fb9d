/*
 * Shows how many enemy spaceships are on the map and hides the text at zero. On enable it
 * subscribes to enemy add and remove events and recounts the current enemies. Each event changes
 * the count only for BaseSpaceshipBehaviour enemies, but the text is redrawn either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemiesCounter : MonoBehaviour
{
    [SerializeField]
    private Text textRoot;

    private int count;

    private void OnEnable()
    {
        Game.Instance.map.onEnemyAdded += IncreaseEnemyCounter;
        Game.Instance.map.onEnemyRemoved += DecreaseEnemyCounter;

        // The count restarts from zero on every enable, because no events are received while the
        // component is disabled.
        count = 0;
        for (int i = 0; i < Game.Instance.map.EnemiesObjects.Count; i++)
        {
            if (IsCountableEnemy(Game.Instance.map.EnemiesObjects[i]))
                count++;
        }

        RedrawCounter();
    }

    private void OnDisable()
    {
        if (Game.Instance != null)
        {
            Game.Instance.map.onEnemyAdded -= IncreaseEnemyCounter;
            Game.Instance.map.onEnemyRemoved -= DecreaseEnemyCounter;
        }
    }

    private void IncreaseEnemyCounter(SpaceObjectBehaviour enemy)
    {
        if(IsCountableEnemy(enemy))
            count++;

        RedrawCounter();
    }

    private void DecreaseEnemyCounter(SpaceObjectBehaviour enemy)
    {
        if (IsCountableEnemy(enemy))
            count--;

        RedrawCounter();
    }

    private void RedrawCounter()
    {
        if (count > 0)
        {
            textRoot.gameObject.SetActive(true);
            textRoot.text = count.ToString();
        }
        else
        {
            textRoot.gameObject.SetActive(false);
        }
    }

    private bool IsCountableEnemy(SpaceObjectBehaviour enemy)
    {
        // Only spaceships count; other enemy objects are ignored at enable and in both event
        // handlers.
        return enemy is BaseSpaceshipBehaviour;
    }
}
