/*
 * Holds display settings: physical screen size, aspect ratio, the list of selectable resolutions,
 * fullscreen and resolution changes, and a distortion effect switched by one camera culling layer.
 * Only that distortion toggle is saved and loaded as JSON. On enable the frame rate is capped at
 * 60, and the resolution is lowered on very dense screens.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class GraphicsManager : MonoSingletone<GraphicsManager>, ISavable
{
    public Camera mainCamera;

    static int DISPLACEMENT_LAYER_ID = 12;
    static float MAX_DPI = 300;

    private static Resolution[] m_resolutions;
    private float m_screenPhysicalSize;
    private float m_screenRatio;

    /// <summary>
    /// Recomputed on each read while the stored value is 0, which happens whenever Screen.dpi is
    /// unknown.
    /// </summary>
    public float ScreenPhysicalSize
    {
        get {
            if (m_screenPhysicalSize <= 0)
            {
                m_screenPhysicalSize = CalculateScreenSizeInches();
            }
            return m_screenPhysicalSize;
        }
        private set { m_screenPhysicalSize = value; }
    }

    /// <summary>
    /// Always at least 1, taking the larger of the two ratios. 1920x1080 and 1080x1920 both give
    /// about 1.78. The value is cached after the first read.
    /// </summary>
    public float ScreenRatio
    {
        get
        {
            if (m_screenRatio <= 0)
            {
                m_screenRatio = Mathf.Max((float)Screen.width / Screen.height, (float)Screen.height / Screen.width);
            }
            return m_screenRatio;
        }
    }

    /// <summary>
    /// Pixel diagonal divided by dots per inch. For 1920x1080 at 400 dpi the diagonal is about 2203
    /// px, or 5.5 inches. Returns 0 when no dpi is reported.
    /// </summary>
    float CalculateScreenSizeInches()
    {
        if (Screen.dpi > 0)
        {
            return Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
        }
        else
        {
            return 0;
        }

    }

    public static void SetResolution(Resolution value)
    {
        Screen.SetResolution(value.width, value.height, Screen.fullScreen);
    }

    /// <summary>
    /// An entry is kept only when the next one differs in width or height. Among consecutive
    /// entries of the same size, such as different refresh rates, only the last survives. The list
    /// is built once and cached.
    /// </summary>
    public static Resolution[] Resolutions
    {
        get {
            if (m_resolutions == null)
            {
                List<Resolution> resolutions = new List<Resolution>();
                for (int i = 0; i < Screen.resolutions.Length; i++)
                {
                    if (i == Screen.resolutions.Length - 1 || !ResolutionsEquals(Screen.resolutions[i + 1], Screen.resolutions[i]))
                    {
                        resolutions.Add(Screen.resolutions[i]);
                    }
                }
                m_resolutions = resolutions.ToArray();
            }
            return m_resolutions;
        }
        
    }

    public static bool ResolutionsEquals(Resolution r1, Resolution r2)
    {
        return r1.width == r2.width && r1.height == r2.height;
    }

    public bool DisplacementEffect
    {
        get
        {
            // True when the layer bit is set, because OR-ing the bit in then leaves the mask
            // unchanged.
            return mainCamera.cullingMask == (mainCamera.cullingMask | (1 << DISPLACEMENT_LAYER_ID));
        }

        set
        {
            if (value)
            {
                mainCamera.cullingMask |= (1 << DISPLACEMENT_LAYER_ID);
            }
            else
            {
                mainCamera.cullingMask &= ~(1 << DISPLACEMENT_LAYER_ID);
            }
        }
    }

    private void OnEnable()
    {
        Application.targetFrameRate = 60;
        ScreenPhysicalSize = CalculateScreenSizeInches();

        if (Screen.dpi > MAX_DPI)
        {
            // Scales both sides down to MAX_DPI density. For example, 450 dpi at 2560x1440 gives a
            // ratio of 0.667 and a resolution of 1706x960, set in fullscreen.
            float ratio = MAX_DPI / Screen.dpi;
            Screen.SetResolution((int)(Screen.currentResolution.width * ratio), (int)(Screen.currentResolution.height * ratio), true);
        }
    }

    public void Load(string serializedData)
    {
        GraphicsSaveData loadedData = JsonConvert.DeserializeObject<GraphicsSaveData>(serializedData);

        DisplacementEffect = loadedData.distortion;
    }

    public string Save()
    {
        GraphicsSaveData dataToSave = new GraphicsSaveData
        {
            distortion = DisplacementEffect
        };

        return JsonConvert.SerializeObject(dataToSave);
    }

    public void SetFullscreen(bool fullscreen)
    {
        Screen.fullScreen = fullscreen;
    }

    public void ChangeResoulution(int resolutionIndex)
    {
        // Indices past the end of the list are ignored.
        if (resolutionIndex < Resolutions.Length)
        {
            SetResolution(Resolutions[resolutionIndex]);
        }
    }
}
