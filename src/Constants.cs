/*
 * Holds shared colors whose components are written as 0–255 values divided by 255 for Unity's 0–1
 * range; emptyColor is fully transparent, so lines drawn with it vanish.
 */
using UnityEngine;

public class Constants
{
    #region Colors   
    public class Colors
    {
        public static Color resourcesColor = new Color(168f / 255f, 56f / 255f, 254f / 255f, 1f);
        public static Color defaulUIColor = new Color(137f / 255f, 180f / 255f, 192f / 255f, 1f);
        public static Color redColor = new Color(251f / 255f, 62f / 255f, 47f / 255f, 1f);

        public static Color emptyColor = new Color(0f, 0f, 0f, 0f);
    }
    #endregion
}
