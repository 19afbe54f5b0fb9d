using System;

/// <summary>
/// Button of one node feature in the object info panel: its name, its mineral price and, while the
/// node runs the feature's process, its progress. A click uses the feature.
/// </summary>
public class NodeFeatureButton : ProgressButton
{
    private NodeFeatureBase feature;
    private Action onUsed;

    public void Init(NodeFeatureBase feature, Action onUsed)
    {
        this.feature = feature;
        this.onUsed = onUsed;

        string featureName = feature.processType.ToString();
        gameObject.name = featureName;
        nameLabel.text = MonoSingletone<LocalizationManager>.Instance.Get(featureName);
        priceLabel.text = feature.mineralsCost.ToString();
        button.interactable = feature.CanUse();
        button.onClick.AddListener(Use);

        feature.Node.onProcessProgressChanged += UpdateProgress;
        UpdateProgress(feature.Node, feature.Node.CurrentProcess);
    }

    public void Dispose()
    {
        button.onClick.RemoveListener(Use);
        if (feature != null)
            feature.Node.onProcessProgressChanged -= UpdateProgress;

        feature = null;
        onUsed = null;
    }

    private void UpdateProgress(NodeBehaviour node, Process process)
    {
        if (process.type == feature.processType)
        {
            progressBar.Show();
            progressBar.SetProgress(process.progress);
        }
        else
        {
            progressBar.Hide();
        }
    }

    private void Use()
    {
        if (!feature.CanUse())
            return;

        feature.Use();
        onUsed?.Invoke();
    }
}
