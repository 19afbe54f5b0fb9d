using System;
using UnityEngine;

/// <summary>
/// Base for mission goals; derived classes set IsCompleted and IsFailed and call OnProgressChanged.
/// </summary>
public abstract class ObjectiveBase : MonoBehaviour
{
    public bool isMain = true;
    /// <summary> Reward for this objective will receive after mission is complete </summary>
    public int reward;
    public string descriptionKey;
    public event Action onCompleted;
    public event Action onFail;
    public event Action<ObjectiveBase> onProgressChanged;

    protected const string PROGRESS_FORMAT = "{0}/{1}";

    /// <summary> Is objective complete at the moment </summary>
    public bool IsCompleted
    {
        get { return m_isCompleted; }
        protected set
        {
            // onCompleted fires only on a change to true, never twice in a row.
            if (m_isCompleted != value)
            {
                m_isCompleted = value;
                if (m_isCompleted)
                {
                    onCompleted?.Invoke();
                }
            }
        }
    }

    /// <summary> Is objective failed if so mission is fail </summary>
    public bool IsFailed
    {
        get { return m_isFailed; }
        protected set
        {
            // Unlike IsCompleted, setting true again fires onFail again.
            m_isFailed = value;
            if (m_isFailed) onFail?.Invoke();
        }
    }

    private bool m_isCompleted;
    private bool m_isFailed;

    /// <summary>
    /// Print progress of objective as string
    /// </summary>
    public virtual string FormatProgress()
    {
        return string.Empty;
    }

    /// <summary>
    /// Inherited objective should invoke this method once there are some progress has been made
    /// </summary>
    protected virtual void OnProgressChanged()
    {
        onProgressChanged?.Invoke(this);
    }    

    public virtual void Init()
    {

    }

    public virtual void Dispose()
    {

    }
}
