/*
 * Base for components that show text for a Key from LocalizationManager. Enabling subscribes
 * Localize to locale changes and, unless disableAutolocalization is set, localizes at once;
 * setting Key also re-localizes under the same flag.
 */
using UnityEngine;

public abstract class LocalizationComponent : MonoBehaviour
{
    #region FIELDS
    [SerializeField]
    private string key;
    public bool disableAutolocalization;
    #endregion

    #region PROPERTIES
    public string Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
            if (!disableAutolocalization) Localize();
        }
    }
    #endregion

    #region MONO METHODS
    protected virtual void OnEnable()
    {
        // Subscribed even when autolocalization is off, so a locale change still calls Localize.
        LocalizationManager.Instance.onLocaleChanged += Localize;

        if (!disableAutolocalization)
            Localize();
    }
    protected virtual void OnDisable()
    {
        if(LocalizationManager.Instance != null)
            LocalizationManager.Instance.onLocaleChanged -= Localize;
    }
    #endregion

    public virtual void Localize()
    {

    }
}
