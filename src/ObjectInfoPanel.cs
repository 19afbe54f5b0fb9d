/*
 * Shows a detail panel for one selected space object: its name, a description filled with stats
 * and next-level differences, a circular gauge, a level bar, feature buttons and a recycle button.
 * Show stores the object, and UpdateView clears the previous state and rebuilds everything. Each
 * event handler that UpdateView attaches is paired with a removal lambda queued in onClear, so
 * Clear detaches them all on every rebuild and on Hide. A level change or a finished process
 * triggers a full rebuild, while health and resource events only refresh the gauge. Destroying the
 * object hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ObjectInfoPanel : UIPanel
{
	[SerializeField]
	private RectTransform panelTransform;


	[SerializeField]
	private UITextLocalization header;
	[SerializeField]
	private UITextLocalization infoText;
	[SerializeField]
	private Image objectIcon;
	[SerializeField]
	private LevelProgressBar levelsBar;
	[SerializeField]
	private ObjectInfoCircleProgress circle;
	[SerializeField]
	private GridLayoutGroup buttonsGrid;
	[SerializeField]
	private NodeFeatureButton featureButtonPrefab;

	public PriceButton recycleButton;

	private SpaceObjectBehaviour infoObject;
	/// <summary>
	/// Appended after a stat when the next level differs, e.g. a difference of 5 gives " (+5)"; the
	/// F variant keeps at most one decimal, so 0.333 gives " (+0.3)".
	/// </summary>
	private const string NEXT_LVL_FORMAT = " (+{0})";
	private const string NEXT_LVL_F_FORMAT = " (+{0:0.#})";
	/// <summary>
	/// Caps the extra button rows that UpdateSize adds to the panel height.
	/// </summary>
	private const int MAX_BTN_LINES = 3;
	private const float INIT_HEIGHT = 500;

	/// <summary>
	/// Pooled buttons belong to the panel until Clear disposes them and returns them to the pool.
	/// </summary>
	private List<NodeFeatureButton> featureButtons = new List<NodeFeatureButton>();

	/// <summary>
	/// Holds one removal action per subscription made in UpdateView; Clear runs them all and then
	/// empties the list, so each one runs only once.
	/// </summary>
	private UnityEvent onClear = new UnityEvent();

	private void Awake()
	{
		// Removed again in OnDestroy.
		recycleButton.onClick.AddListener(OnDestroyButtonClick);
	}

	public override void Hide()
	{
		// Clearing before deactivating stops a hidden panel from still reacting to the object's
		// events.
		Clear();
		gameObject.SetActive(false);
	}

	public void Show(SpaceObjectBehaviour spaceObject)
	{
		// Must be set before UpdateView, which reads it everywhere.
		infoObject = spaceObject;

		UpdateView();
		Show();
	}

	private void Clear()
	{
		// The removals run before the listeners are dropped; in the other order, the handlers
		// would stay attached to the old object.
		onClear.Invoke();
		onClear.RemoveAllListeners();

		for (int i = 0; i < featureButtons.Count; i++)
		{
			featureButtons[i].Dispose();

			PoolManager.PushToPool(featureButtons[i]);
		}

		featureButtons.Clear();
	}

	private void UpdateView()
	{
		// Starts from an empty state, so repeated rebuilds from level or process events never
		// stack subscriptions or buttons.
		Clear();
		// The handlers below are removed from the object shown now, even after infoObject changes.
		var shownObject = infoObject;

		// Lookup is by object type; when it returns null, only "No info!" is logged, and the panel
		// keeps its old texts but loses its buttons.
		var data = MonoSingletone<ObjectsData>.Instance.GetObjectDataByType(infoObject.ObjectType);

		if (data != null)
		{
			header.Key = data.nameKey;

			// Arguments are reset here because only some branches below supply new ones.
			infoText.SetFormatArgs(null);
			infoText.Key = data.descriptionKey;

			var node = infoObject as NodeBehaviour;
			if (node != null)
			{
				recycleButton.gameObject.SetActive(true);
				// Shows the reward for the current level, not the next one.
				recycleButton.price.text = node.CurrentLevelData.recycleReward.ToString();

				// Zero-based values: level 3 of 5 levels gives SetValue(2, 4).
				if (data.levels.Count > 1)
				{
					levelsBar.Show();

					node.onLevelChanged += OnLevelUpdate;
					onClear.AddListener(() => node.onLevelChanged -= OnLevelUpdate);

					levelsBar.SetValue(node.Level - 1, data.levels.Count - 1);
				}
				else
				{
					levelsBar.Hide();
				}

				circle.Init(Constants.Colors.defaulUIColor, data.bigIcon);

				node.onHealthChanged += UpdateHealth;
				onClear.AddListener(() => node.onHealthChanged -= UpdateHealth);

				// Called once now so the gauge is filled before any health event arrives.
				UpdateHealth(node);

				// OnProcessChanged rebuilds only once the process is no longer busy.
				node.onProcessProgressChanged += OnProcessChanged;
				onClear.AddListener(() => node.onProcessProgressChanged -= OnProcessChanged);

				for (int i = 0; i < node.Features.Length; i++)
				{
					if (node.Features[i].CanShow())
					{
						var button = PoolManager.GetFromPool(featureButtonPrefab);
						button.transform.SetParent(buttonsGrid.transform, false);
						// Each new button goes to the front of the grid, so features appear in
						// reverse array order.
						button.transform.SetSiblingIndex(0);
						featureButtons.Add(button);
						button.Init(node.Features[i], Hide);
					}
				}

				// A null value here keeps every next value equal to the current one, so
				// NextLvlFormat yields empty strings and no differences are shown.
				var objectLevelData = node.IsUpgradable() ? data.GetLevelData(node.ActualNextLevel) : null;

				// Each case passes a stat followed by its difference string, in a fixed order per
				// type.
				switch (node.ObjectType)
				{
					case SpaceObjectType.ENERGY_STATION:
						var eStation = node as EnergyStation;

						var charge = eStation.energyPerProductionCycle;
						var cooldown = eStation.energyProducingCooldown;
						var cap = eStation.Capacity;

						var nCharge = charge;
						var nCap = cap;
						// Health is held as a float so it can share NextLvlFormat with the other
						// stats.
						var nHealth = (float)node.MaxHealth;
						var nextNHealth = nHealth;
						var nCooldown = cooldown;

						if (objectLevelData != null)
						{
							var nextStation = objectLevelData.objectPrefab as EnergyStation;

							nCharge = nextStation.energyPerProductionCycle;
							nCooldown = nextStation.energyProducingCooldown;

							nCap = nextStation.Capacity;
							nextNHealth = nextStation.MaxHealth;
						}

						infoText.SetFormatArgs(charge, NextLvlFormat(charge, nCharge, NEXT_LVL_FORMAT), cooldown, NextLvlFormat(cooldown, nCooldown, NEXT_LVL_FORMAT),
							cap, NextLvlFormat(cap, nCap, NEXT_LVL_FORMAT), nHealth, NextLvlFormat(nHealth, nextNHealth, NEXT_LVL_FORMAT));

						break;

					case SpaceObjectType.ENERGY_RELAY:
						nHealth = node.MaxHealth;
						nextNHealth = nHealth;

						if (objectLevelData != null)
						{
							var nextRelay = objectLevelData.objectPrefab as EnergyRelay;

							nextNHealth = nextRelay.MaxHealth;
						}

						infoText.SetFormatArgs(nHealth, NextLvlFormat(nHealth, nextNHealth, NEXT_LVL_FORMAT));

						break;

					case SpaceObjectType.ENERGY_STORE:
						var eStore = node as EnergyStore;

						// Charge and cooldown reuse the variables declared in the station case;
						// both their current and next values are reset here.
						charge = nCharge = eStore.accumulatePerCycle;
						cooldown = nCooldown = eStore.cooldown;
						nHealth = node.MaxHealth;
						var nextHealth = nHealth;
						cap = eStore.Capacity;
						nCap = cap;



						if (objectLevelData != null)
						{
							var nextStore = objectLevelData.objectPrefab as EnergyStore;

							nextHealth = nextStore.MaxHealth;
							nCap = nextStore.Capacity;
							nCharge = nextStore.accumulatePerCycle;
							nCooldown = nextStore.cooldown;
						}

						infoText.SetFormatArgs(charge, NextLvlFormat(charge, nCharge, NEXT_LVL_FORMAT), cooldown, NextLvlFormat(cooldown, nCooldown, NEXT_LVL_FORMAT),
							cap, NextLvlFormat(cap, nCap, NEXT_LVL_FORMAT), nHealth, NextLvlFormat(nHealth, nextHealth, NEXT_LVL_FORMAT));

						break;
					case SpaceObjectType.MINER:
						var miner = node as Miner;

						charge = miner.mineralsPerCycle;
						// Energy use is negated, and the next-level value is negated the same way,
						// so the difference compares like with like.
						var energy = -miner.energyPerCycle;
						cooldown = nCooldown = miner.mineralsProductionCooldown;
						var nMines = charge;
						var nEnergy = energy;
						nHealth = node.MaxHealth;
						nextNHealth = nHealth;

						if (objectLevelData != null)
						{
							var nextMiner = objectLevelData.objectPrefab as Miner;

							nMines = nextMiner.mineralsPerCycle;
							nCooldown = nextMiner.mineralsProductionCooldown;
							nextNHealth = nextMiner.MaxHealth;
							nEnergy = -nextMiner.energyPerCycle;
						}

						infoText.SetFormatArgs(charge, NextLvlFormat(charge, nMines, NEXT_LVL_FORMAT),
							cooldown, NextLvlFormat(cooldown, nCooldown, NEXT_LVL_FORMAT),
							energy, NextLvlFormat(energy, nEnergy, NEXT_LVL_FORMAT), nHealth, NextLvlFormat(nHealth, nextNHealth, NEXT_LVL_FORMAT));

						break;
					// All three weapon types share WeaponStructure; damage alone uses the
					// one-decimal format.
					case SpaceObjectType.LASER:
					case SpaceObjectType.MISSLE_LOUNCHER:
					case SpaceObjectType.IMPULSE_GUN:
						var weapon = node as WeaponStructure;
						var dmg = weapon.weapon.DamagePower;
						var dst = weapon.MaxShotDistance;
						energy = -weapon.energyPerShot;
						var nDmg = dmg;
						var nDist = dst;
						nEnergy = energy;
						cooldown = nCooldown = weapon.weapon.coolDownTimer;
						nHealth = node.MaxHealth;
						nextNHealth = nHealth;

						if (objectLevelData != null)
						{
							var nextWeapon = objectLevelData.objectPrefab as WeaponStructure;

							nDmg = nextWeapon.weapon.DamagePower;
							nDist = nextWeapon.MaxShotDistance;
							nextNHealth = nextWeapon.MaxHealth;
							nCooldown = nextWeapon.weapon.coolDownTimer;
							nEnergy = -nextWeapon.energyPerShot;
						}

						infoText.SetFormatArgs(dmg, NextLvlFormat(dmg, nDmg, NEXT_LVL_F_FORMAT), cooldown, NextLvlFormat(cooldown, nCooldown, NEXT_LVL_FORMAT),
							dst, NextLvlFormat(dst, nDist, NEXT_LVL_FORMAT), energy, NextLvlFormat(energy, nEnergy, NEXT_LVL_FORMAT),
							nHealth, NextLvlFormat(nHealth, nextNHealth, NEXT_LVL_FORMAT));

						break;
				}
			}
			else if (infoObject is ResourceObject)
			{
				levelsBar.Hide();
				recycleButton.gameObject.SetActive(false);

				// For resources the gauge shows the remaining count against the initial count.
				circle.Init(Constants.Colors.resourcesColor, data.bigIcon);

				var resObject = infoObject as ResourceObject;

				resObject.onResourceCountChanged += UpdateResources;
				onClear.AddListener(() => resObject.onResourceCountChanged -= UpdateResources);

				UpdateResources(resObject);
			}
			else if (infoObject is BaseSpaceshipBehaviour)
			{
				levelsBar.Hide();
				recycleButton.gameObject.SetActive(false);

				// Enemies get a red gauge.
				var clr = infoObject.allegiance == Allegiance.ENEMY ? Constants.Colors.redColor : Constants.Colors.defaulUIColor;

				circle.Init(clr, data.bigIcon);

				infoObject.onHealthChanged += UpdateHealth;
				onClear.AddListener(() => shownObject.onHealthChanged -= UpdateHealth);

				UpdateHealth(infoObject);

				var baseSpaceship = infoObject as AttackSpaceshipBehaviour;
				// Only attack ships with a weapon get stat arguments: a kamikaze bomb gives damage
				// only, any other weapon gives damage, range and cooldown.
				if (baseSpaceship != null && baseSpaceship.weapon != null)
				{
					var kamikazeWeapon = baseSpaceship.weapon as KamikazeBombWeapon;
					if (kamikazeWeapon != null)
					{
						infoText.SetFormatArgs(kamikazeWeapon.DamagePower);
					}
					else
					{
						var dmg = baseSpaceship.weapon.DamagePower;
						// Range is stored squared, so 400 becomes 20.
						var dst = Mathf.Sqrt(baseSpaceship.attackSqrDistance);
						var atkCooldown = baseSpaceship.weapon.coolDownTimer;

						infoText.SetFormatArgs(dmg, dst, atkCooldown);
					}
				}
			}
			else
			{
				levelsBar.Hide();
				recycleButton.gameObject.SetActive(false);

				var clr = infoObject.allegiance == Allegiance.ENEMY ? Constants.Colors.redColor : Constants.Colors.defaulUIColor;

				circle.Init(clr, data.bigIcon);

				infoObject.onHealthChanged += UpdateHealth;
				onClear.AddListener(() => shownObject.onHealthChanged -= UpdateHealth);

				UpdateHealth(infoObject);
			}

			// Applies to every branch, so the panel closes when whatever it shows is destroyed.
			infoObject.onDestroy += HideOnObjectDestroy;
			onClear.AddListener(() => shownObject.onDestroy -= HideOnObjectDestroy);

			// Runs after all arguments are set, so the text is built from them.
			infoText.Localize();
		}
		else
		{
			Debug.Log("No info!");
		}

		// A rebuild after a level or process change can change the number of button rows.
		UpdateSize();
	}

	private string NextLvlFormat(float data, float newData, string format)
	{
		// Equal values give no suffix; otherwise the new value minus the current one is formatted,
		// e.g. 10 to 15 gives " (+5)".
		return data == newData ? string.Empty : string.Format(format, newData - data);
	}

	private void UpdateHealth(SpaceObjectBehaviour spaceObject)
	{
		circle.SetValues(spaceObject.Health, spaceObject.MaxHealth);
	}

	private void HideOnObjectDestroy(SpaceObjectBehaviour spaceObject)
	{
		Hide();
	}

	private void OnLevelUpdate(NodeBehaviour node)
	{
		UpdateView();
	}

	/// <summary>
	/// A busy process is still running; the view is rebuilt only when it ends.
	/// </summary>
	private void OnProcessChanged(NodeBehaviour node, Process p)
	{
		if (!p.IsBusy)
			UpdateView();
	}

	private void UpdateResources(ResourceObject resObject)
	{
		circle.SetValues(resObject.ResourceCount, resObject.InitialResourceCount);
	}

	private void OnDestroyButtonClick()
	{
		// Recycling applies only to nodes, but the panel closes in every case.
		var node = infoObject as NodeBehaviour;
		if (node != null)
		{
			node.Recycle();
		}

		Hide();
	}

	void OnDestroy()
	{
		recycleButton.onClick.RemoveAllListeners();
	}

	public override void Show()
	{
		base.gameObject.SetActive(true);

		// Show(SpaceObjectBehaviour) already sized the panel in UpdateView; the size is recomputed
		// here for the plain Show as well.
		UpdateSize();
	}

	private void UpdateSize()
	{
		// Assumes two buttons per row: 0 to 2 buttons give 0 extra rows, 3 or 4 give 1, 5 or 6
		// give 2, and 7 or more are capped at 3. An empty list gives floor(-0.5) = -1, which is
		// clamped to 0.
		var index = Mathf.Clamp(Mathf.FloorToInt((featureButtons.Count - 1) / 2f), 0, MAX_BTN_LINES);

		// For example, 5 buttons with a cell height of 80 and spacing of 10 give 500 + 90 × 2 =
		// 680.
		panelTransform.sizeDelta = new Vector2(panelTransform.sizeDelta.x, INIT_HEIGHT + (buttonsGrid.spacing.y + buttonsGrid.cellSize.y) * index);
	}
}
