/*
 * Rebuilds the objectives list every time the panel is enabled. Rows from the previous opening go
 * back to the pool, then each objective of the current mission gets a row placed right after the
 * main or the bonus separator. Objectives are walked from last to first and each one is inserted
 * directly after its separator, so the rows end up in the mission's order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectivesPanel : UIPanel
{
	[SerializeField]
	private Transform mainObjectivesSeparator;
	[SerializeField]
	private Transform bonusObjectivesSeparator;
	[SerializeField]
	private ObjectiveUI objectivePrefab;

	private List<ObjectiveUI> objectivesElements = new List<ObjectiveUI>();

	protected override void OnEnable()
	{
		base.OnEnable();

		Init();
	}

	private void Init()
	{
		// Clear also hides both separators.
		Clear();

		var objectives = MonoSingletone<Game>.Instance.missions.CurrentMission.GetObjectives();

		if (objectives != null)
		{
			for (int i = objectives.Length - 1; i >= 0; i--)
			{
				var obj = PoolManager.GetFromPool(objectivePrefab);

				objectivesElements.Add(obj);

				obj.transform.SetParent(transform, false);

				if(objectives[i].isMain)
					obj.transform.SetSiblingIndex(mainObjectivesSeparator.GetSiblingIndex() + 1);
				else
				{
					// Both separators show only when at least one bonus objective exists.
					ShowSeparators(true);
					obj.transform.SetSiblingIndex(bonusObjectivesSeparator.GetSiblingIndex() + 1);
				}

				obj.Init(objectives[i]);
			}
		}
	}

	private void Clear()
	{
		for (int i = 0; i < objectivesElements.Count; i++)
		{
			PoolManager.PushToPool(objectivesElements[i]);
		}

		objectivesElements.Clear();

		ShowSeparators(false);
	}

	private void ShowSeparators(bool show)
	{
		mainObjectivesSeparator.gameObject.SetActive(show);
		bonusObjectivesSeparator.gameObject.SetActive(show);
	}

	public void Minimize()
	{
	}
	public void Maximize()
	{

	}
}
