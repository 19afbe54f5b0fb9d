/*
 * Shows health bars over enemy spaceships. On enable it subscribes to enemy additions, to the
 * health events of current spaceship enemies, and then to enemy removal. The base class creates,
 * updates and pools each bar from the health ratio. On disable it drops those subscriptions for
 * every current enemy.
 */
using UnityEngine;

public class EnemyHealthBarsManger : BarsManger<SpaceObjectBehaviour>
{
    [SerializeField]
    private AbstractObjectBar healthBar;

    private void OnEnable()
    {
        Game.Instance.map.onEnemyAdded += SubscribeHealthBar;

        Game.Instance.map.EnemiesObjects.ForEach((s) =>
        {
            BaseSpaceshipBehaviour spaceship = s as BaseSpaceshipBehaviour;
            if (spaceship != null)
            {
                SubscribeHealthBar(s);
            }
        });

        Game.Instance.map.onEnemyRemoved += UnsubscribeHealthBar;
    }

    private void OnDisable()
    {
        if (Game.Instance != null)
        {
            Game.Instance.map.onEnemyAdded -= SubscribeHealthBar;
            Game.Instance.map.onEnemyRemoved -= UnsubscribeHealthBar;
            // Unsubscribing enemies that were never subscribed does nothing, since removing a
            // handler that is absent leaves the delegate unchanged.
            Game.Instance.map.EnemiesObjects.ForEach((s) => s.onHealthChanged -= UpdateBar);
        }
    }

    private void SubscribeHealthBar(SpaceObjectBehaviour spaceObject)
    {
        // Unlike the OnEnable loop, this subscribes enemies added later whatever their type.
        spaceObject.onHealthChanged += UpdateBar;
    }

    private void UnsubscribeHealthBar(SpaceObjectBehaviour spaceObject)
    {
        spaceObject.onHealthChanged -= UpdateBar;
        // The bar is pooled once the enemy leaves the map.
        RemoveObjectBar(spaceObject);
    }

    private void UpdateBar(SpaceObjectBehaviour spaceObject)
    {
        UpdateBar(spaceObject, spaceObject.Health / spaceObject.MaxHealth);
    }

    protected override AbstractObjectBar CreateBar(SpaceObjectBehaviour spaceObj)
    {
        // A bar is taken from the pool for the healthBar template and bound to the enemy's
        // transform.
        AbstractObjectBar bar = PoolManager.GetFromPool<AbstractObjectBar>(healthBar, Game.Instance.map);
        bar.Init(spaceObj.transform);
        return bar;
    }
}
