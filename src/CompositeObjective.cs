/*
 * Combines child objectives: it starts each child and listens to it, counts their completions,
 * completes once every child has reported completion, and fails as soon as any child fails.
 */
using UnityEngine;

public class CompositeObjective : ObjectiveBase
{
	[SerializeField] protected ObjectiveBase[] objectives;
	private int completedObjectivesCount;

	public override void Init ()
	{
		base.Init ();

		completedObjectivesCount = 0;
		for (var i = 0; i < objectives.Length; i++) {
			objectives[i].Init ();
			objectives[i].onCompleted += ObjectiveCompleted;
			objectives[i].onFail += Fail;
		}
	}

	public override void Dispose ()
	{
		base.Dispose ();
		for (var i = 0; i < objectives.Length; i++) {
			objectives[i].Dispose ();
			objectives[i].onCompleted -= ObjectiveCompleted;
			objectives[i].onFail -= Fail;
		}
	}

	private void ObjectiveCompleted ()
	{
		completedObjectivesCount++;
		// With three children, the second completion leaves IsCompleted false and the third sets
		// it to true.
		IsCompleted = completedObjectivesCount >= objectives.Length;
		OnProgressChanged ();
	}

	private void Fail ()
	{
		IsFailed = true;
	}

	public override string FormatProgress()
	{
		return string.Format(PROGRESS_FORMAT, completedObjectivesCount, objectives.Length);
	}
}
