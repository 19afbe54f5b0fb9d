/*
 * Base class for a mission component. Init sets the starting minerals and subscribes to map node
 * removals and to each objective's completion and failure events, and Dispose removes those
 * subscriptions. A completed objective runs CheckWin, while a failed objective or a removed node
 * runs CheckFail. Whichever of Win or Fail runs first raises its callback, and isFinished then
 * blocks the other. Subclasses override Begin to start their scripted spawns.
 */
using System;
using UnityEngine;

public abstract class MissionBase : MonoBehaviour
{
    public int startResources;

    public MissionMap map;

    public Vector2 initialCameraPosition;

    public Action onMissionSuccess;

    public Action onMissionFail;

    public Action<MissionBase> onMissionProgress;

    [SerializeField]
    protected ObjectiveBase[] objectives;

    /// <summary>
    /// Set by the first Win or Fail and cleared only by Init, so each Init yields one reported
    /// outcome.
    /// </summary>
    private bool isFinished;

    public ObjectiveBase[] GetObjectives()
    {
        return objectives;
    }

    /// <summary>
    /// Returns the first objective in array order that is a T, or null if none matches; null
    /// entries fall through because the as cast yields null.
    /// </summary>
    public T GetObjective<T>() where T : ObjectiveBase
    {
        if (objectives != null)
        {
            for (int i = 0; i < objectives.Length; i++)
            {
                T objective = objectives[i] as T;

                if (objective != null)
                {
                    return objective;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Only objectives marked isMain are checked, so with no main objectives any completed
    /// objective wins the mission.
    /// </summary>
    protected virtual void CheckWin()
    {
        if (objectives != null)
        {
            for (int i = 0; i < objectives.Length; i++)
            {
                if (objectives[i].isMain && objectives[i].IsCompleted == false)
                {
                    return;
                }
            }
        }

        Win();
    }

    public virtual void PreLoad()
    {
    }

    public virtual void Begin()
    {
    }

    /// <summary>
    /// Each Init without a matching Dispose adds another set of handlers, so CheckWin and CheckFail
    /// would run once per subscription.
    /// </summary>
    public virtual void Init()
    {
        isFinished = false;
        Game.Instance.resources.Set(ResourceType.MINERAL, startResources);
        Game.Instance.map.onNodeBehaviourRemoved += OnNodeRemoved;

        if (objectives != null)
        {
            for (int i = 0; i < objectives.Length; i++)
            {
                objectives[i].Init();
                objectives[i].onCompleted += CheckWin;
                objectives[i].onFail += CheckFail;
            }
        }
    }

    public virtual void Dispose()
    {
        Game.Instance.map.onNodeBehaviourRemoved -= OnNodeRemoved;

        if (objectives != null)
        {
            for (int i = 0; i < objectives.Length; i++)
            {
                objectives[i].Dispose();
                objectives[i].onCompleted -= CheckWin;
                objectives[i].onFail -= CheckFail;
            }
        }
    }

    private void OnNodeRemoved(NodeBehaviour node)
    {
        CheckFail();
    }

    /// <summary>
    /// Losing every node structure fails the mission whatever the objectives say; otherwise one
    /// failed main objective is enough.
    /// </summary>
    private void CheckFail()
    {
        if (Game.Instance.map.NodeStructures.Count == 0)
        {
            Fail();
            return;
        }

        if (objectives != null)
        {
            for (int i = 0; i < objectives.Length; i++)
            {
                if (objectives[i].isMain && objectives[i].IsFailed)
                {
                    Fail();
                    return;
                }
            }
        }
    }

    public virtual void Win()
    {
        if (isFinished == false)
        {
            isFinished = true;
            onMissionSuccess?.Invoke();
        }
    }

    public virtual void Fail()
    {
        if (isFinished == false)
        {
            isFinished = true;
            onMissionFail?.Invoke();
        }
    }

    /// <summary>
    /// Counts every completed objective, main or not; for example, rewards 2 and 3 with only the
    /// first completed give 2.
    /// </summary>
    public virtual int AnalyzeRewardCount()
    {
        int currentReward = 0;

        if (objectives != null)
        {
            for (int i = 0; i < objectives.Length; i++)
            {
                if (objectives[i].IsCompleted)
                {
                    currentReward += objectives[i].reward;
                }
            }
        }

        return currentReward;
    }
}
