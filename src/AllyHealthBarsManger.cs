/*
 * Shows health bars over allied objects that are not nodes. On enable it subscribes to ally
 * additions, to the health event of each current non-node ally, and then to ally removal. Health
 * changes feed the base class, which creates, updates or pools the bar. On disable it drops the
 * map subscriptions and the health subscription of every current ally.
 */
using UnityEngine;

public class AllyHealthBarsManger : BarsManger<SpaceObjectBehaviour>
{
    [SerializeField]
    private AbstractObjectBar healthBar;

    private void OnEnable()
    {
        Game.Instance.map.onAllyAdded += SubscribeHealthBar;

        for (int i = 0; i < Game.Instance.map.AlliesObjects.Count; i++)
        {
            if (Game.Instance.map.AlliesObjects[i] is NodeBehaviour)
                continue;

            SubscribeHealthBar(Game.Instance.map.AlliesObjects[i]);
        }

        Game.Instance.map.onAllyRemoved += UnsubscribeHealthBar;
    }

    private void OnDisable()
    {
        if (Game.Instance != null)
        {
            Game.Instance.map.onAllyAdded -= SubscribeHealthBar;
            Game.Instance.map.onAllyRemoved -= UnsubscribeHealthBar;
            for (int i = 0; i < Game.Instance.map.AlliesObjects.Count; i++)
                Game.Instance.map.AlliesObjects[i].onHealthChanged -= UpdateBar;
        }
    }

    private void SubscribeHealthBar(SpaceObjectBehaviour spaceObject)
    {
        // Nodes get no bar; this check covers allies that arrive through onAllyAdded, while the
        // OnEnable loop filters them itself.
        if (spaceObject is NodeBehaviour)
            return;
        spaceObject.onHealthChanged += UpdateBar;
    }

    private void UnsubscribeHealthBar(SpaceObjectBehaviour spaceObject)
    {
        spaceObject.onHealthChanged -= UpdateBar;
        // The bar goes back to the pool as soon as its owner leaves the map.
        RemoveObjectBar(spaceObject);
    }

    private void UpdateBar(SpaceObjectBehaviour spaceObject)
    {
        // The health ratio goes to the base class, which removes the bar once the ratio reaches 1.
        UpdateBar(spaceObject, spaceObject.Health / spaceObject.MaxHealth);
    }

    protected override AbstractObjectBar CreateBar(SpaceObjectBehaviour spaceObj)
    {
        // A bar is taken from the pool for the healthBar template and bound to the owner's
        // transform.
        AbstractObjectBar bar = PoolManager.GetFromPool<AbstractObjectBar>(healthBar, Game.Instance.map);
        bar.Init(spaceObj.transform);
        return bar;
    }
}
