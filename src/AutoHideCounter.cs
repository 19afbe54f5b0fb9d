/*
 * Shows a number on its label and deactivates its own GameObject for zero or negative counts; a
 * later positive count activates it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoHideCounter : MonoBehaviour
{
    [SerializeField]
    private Text counter;

    public void SetCount(int number)
    {
        if (number > 0)
        {
            gameObject.SetActive(true);
            counter.text = number.ToString();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
