/*
 * Base for space objects that have health. Health changes raise onHealthChanged. Damage that
 * brings health to zero or below raises onDestroyByDamage and then destroys the object.
 * Destruction marks the object, returns it to the pool and raises onDestroy, and Destroy also
 * plays an optional explosion. OnEnable resets health, the destroyed flag and the local time
 * scale, so each reuse starts fresh.
 */
using System;
using UnityEngine;

public class SpaceObjectBehaviour : BaseBehaviour, IClickableWorldObject
{
	public Allegiance allegiance;
	public event System.Action<SpaceObjectBehaviour> onHealthChanged;
	public event System.Action<SpaceObjectBehaviour> onDestroy;
	public event System.Action<SpaceObjectBehaviour, SpaceObjectBehaviour> onDestroyByDamage;
	[NonSerialized]public MultiFloat localTimeScale;
	[SerializeField] protected ExplosionEffect destroyEffectPrefab;
	[SerializeField] SpaceObjectType objectType;
	[HideInInspector] public ObjectData objectData;
	[SerializeField] DifficultyFloat maxHealth;
	[SerializeField] AreaBase2D m_area;
    float m_health;

    /// <summary>
    /// Объект был уничтожен, но Destroy еще не был вызван (например в корутине)
    /// </summary>
    /// <value><c>true</c> if is destroyed; otherwise, <c>false</c>.</value>
    public bool IsDestroyed { get; protected set; }

	public DifficultyFloat MaxHealth
	{
		get{ return maxHealth;}
		protected set{maxHealth = value;}
	}

    public AreaBase2D Area { get { return m_area; } }

    public float Health
	{
		get{return m_health;}
		protected set
		{
            // Only real changes raise the event, so damage of 0 notifies nobody.
            if(m_health != value)
            {
				m_health = value;
                OnHealthChanged();
            }
		}
	}

	public Vector2 WorldPosition{ get{return transform.position;}}
	public SpaceObjectType ObjectType{get{ return objectType;}}

    protected override void OnEnable()
    {
        base.OnEnable();
		Health = MaxHealth;
        IsDestroyed = false;
		localTimeScale = new MultiFloat(1);
    }

	protected virtual void Update()
	{
	}

    protected virtual void OnHealthChanged()
    {
        if(onHealthChanged != null)
            onHealthChanged(this);
    }

    public virtual void ApplyDamage(float damage, SpaceObjectBehaviour damager = null)
    {
        // Health is not clamped here and can go negative: 5 minus 8 leaves -3.
        Health -= damage;

        // A hit that lands after the object was destroyed destroys it no second time.
        if(Health <= 0 && !IsDestroyed)
        {
            // Listeners learn who dealt the damage before any destruction events run.
            if(onDestroyByDamage != null)
                onDestroyByDamage(this, damager);

            Destroy();
        }
    }

	public virtual void Heal(float amount)
	{
		// Healing clamps to the range 0 to MaxHealth: health 90 with max 100 healed by 30 gives
		// 100.
		Health = Mathf.Clamp(Health + amount, 0, MaxHealth);
	}

    public virtual void DestroyImmediate()
    {
        IsDestroyed = true;
        // The object goes back to the pool before onDestroy listeners run.
        PoolManager.PushToPool<SpaceObjectBehaviour>(this);
        OnObjectDestroy(this);
	}

	[ContextMenu("Destroy")]
    public virtual void Destroy()
    {
		// The effect is spawned after the object is already pooled, using its transform position.
		DestroyImmediate();
        if (destroyEffectPrefab != null)
        {
            ExplosionEffect eff = PoolManager.GetFromPool<ExplosionEffect>(destroyEffectPrefab, Game.Instance.map);
            eff.Play(transform.position);
        }
    }

    protected void OnObjectDestroy(SpaceObjectBehaviour obj)
    {
        if (onDestroy != null)
            onDestroy(obj);
    }

    public virtual void OnWorldClick()
    {
		MonoSingletone<WorldInputsManager>.Instance.ClickedObject = this;
    }
}
