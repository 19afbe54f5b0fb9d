/*
 * Each frame, shows the current game time in a text field, formatted by GameTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITime : MonoBehaviour
{
    public Text text;

    private void Update()
    {
        text.text = GameTime.FormatTime(GameTime.Time);
    }
}
