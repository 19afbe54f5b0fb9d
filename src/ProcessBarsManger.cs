/*
 * Keeps a progress bar over each node, limited to the process types this manager is set up for.
 * While enabled, it listens to the map: added nodes get their process event wired to UpdateBar,
 * and removed nodes lose both their bar and that subscription. Events are filtered by process
 * type, then the base class updates the bar with the process progress.
 */
using UnityEngine;

public class ProcessBarsManger : BarsManger<NodeBehaviour>
{
	public LevelsUIManger levelsUIManager;

	[SerializeField]
	private ProcessBar processBar;

	[SerializeField]
	private ProcessType[] processTypes;

	private void OnEnable()
	{
		MonoSingletone<Game>.Instance.map.onNodeBehaviourAdded += SubscribeProcessBar;
		MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved += RemoveObjectBar;
		MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved += UnsubscribeProcessBar;
	}

	private void OnDisable()
	{
		// Guarded so that disabling without a Game instance does not throw.
		if (MonoSingletone<Game>.Instance != null)
		{
			MonoSingletone<Game>.Instance.map.onNodeBehaviourAdded -= SubscribeProcessBar;
			MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved -= RemoveObjectBar;
			MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved -= UnsubscribeProcessBar;
		}
	}

	private void SubscribeProcessBar(NodeBehaviour node)
	{
		node.onProcessProgressChanged += UpdateBar;
	}

	private void UnsubscribeProcessBar(NodeBehaviour node)
	{
		node.onProcessProgressChanged -= UpdateBar;
	}

	private void UpdateBar(SpaceObjectBehaviour spaceObj, Process process)
	{
		if (IsResponsible(process.type))
			UpdateBar(spaceObj, process.progress);
	}

	/// <summary>
	/// A linear scan; an empty array makes the manager ignore every process.
	/// </summary>
	private bool IsResponsible(ProcessType processType)
	{
		for (int i = 0; i < processTypes.Length; i++)
		{
			if (processTypes[i] == processType)
				return true;
		}
		return false;
	}

	protected override AbstractObjectBar CreateBar(NodeBehaviour spaceObj)
	{
		var bar = PoolManager.GetFromPool(processBar);
		bar.transform.SetParent(transform, false);

		var levelUI = levelsUIManager.GetLevelUI(spaceObj);

		// The bar is placed at the level icon's anchor if one exists, else at the node's own
		// anchor, else at the node's position.
		bar.Init(levelUI == null ? spaceObj.uiAnchorPoint == null ? spaceObj.transform.position : spaceObj.uiAnchorPoint.Position : levelUI.uiAnchorPoint.Position);

		return bar;
	}
}
