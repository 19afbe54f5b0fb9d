/*
 * Shows one row of the objectives list. Init sets the localized description and the progress,
 * subscribes to the objective's completion, failure and progress events, and applies a result at
 * once if one already exists. A completed or failed objective gets a success or fail icon, and its
 * texts are tinted with the disabled color. OnDisable detaches the handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveUI : BaseBehaviour
{
	[SerializeField]
	private Text description;
	[SerializeField]
	private Text progress;
	[SerializeField]
	private Image statusImage;

	[SerializeField]
	private Sprite successIco;
	[SerializeField]
	private Sprite failIco;

	[SerializeField]
	private Color normalColor;
	[SerializeField]
	private Color disableColor;

	private ObjectiveBase objective;

	protected override void OnDisable()
	{
		base.OnDisable();

		// The objective is null if Init never ran.
		if (objective != null)
		{
			objective.onCompleted -= SetCompleted;
			objective.onFail -= SetFailed;

			objective.onProgressChanged -= UpdateProgress;
		}

	}

	public void Init(ObjectiveBase obj)
	{
		objective = obj;

		description.text = MonoSingletone<LocalizationManager>.Instance.Get(objective.descriptionKey);
		// The icon stays hidden until the objective completes or fails.
		statusImage.enabled = false;

		SetActive(true);
		UpdateProgress(objective);

		objective.onCompleted += SetCompleted;
		objective.onFail += SetFailed;
		objective.onProgressChanged += UpdateProgress;

		// An objective finished before the panel opened shows its status at once.
		if (objective.IsCompleted)
			SetCompleted();
		else if (objective.IsFailed)
			SetFailed();
	}

	private void SetFailed()
	{
		statusImage.enabled = true;

		statusImage.sprite = failIco;
		statusImage.SetNativeSize();

		SetActive(false);
	}

	private void SetCompleted()
	{
		statusImage.enabled = true;

		statusImage.sprite = successIco;
		statusImage.SetNativeSize();

		SetActive(false);
	}

	private void SetActive(bool active)
	{
		var textColor = active ? normalColor : disableColor;

		// One color is applied to the description, the icon and the progress text together.
		description.color = statusImage.color = progress.color = textColor;

	}

	private void UpdateProgress(ObjectiveBase obj)
	{
		progress.text = obj.FormatProgress();
	}
}
