/*
 * Base for node actions bought with minerals. CanShow requires a research to be unlocked. CanUse
 * requires the node to be idle and the minerals to be on hand. Use spends the minerals and then
 * passes this feature to the node's custom research.
 */
using UnityEngine;
using UnityEngine.Events;

public class NodeFeatureBase : MonoBehaviour
{
    public ResearchType research;
    public ProcessType processType;
    public int energyCost;
    public int mineralsCost;

    public NodeBehaviour Node { get; protected set; }

    private void Awake()
    {
        Node = GetComponent<NodeBehaviour>();
    }

    public virtual void RefreshInfo()
    {

    }

    public virtual void Use()
    {
        if (MonoSingletone<Game>.Instance.resources.TryToSpend(ResourceType.MINERAL, mineralsCost))
            Node.StartCustomResearch(this);
    }

    public virtual void ApplyResearch()
    {

    }

    public virtual bool CanUse() => Node.CurrentProcess.IsBusy == false && MonoSingletone<Game>.Instance.resources.Have(ResourceType.MINERAL, mineralsCost);
    public virtual bool CanShow() => MonoSingletone<Game>.Instance.researches.IsUnlocked(research);
}
