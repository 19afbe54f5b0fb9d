/*
 * Drives a hyperjump effect. StartEffect takes control from the camera script, widens the view
 * and, over about one second, ramps the particles' start speed up to SPEED. FinishEffect stops
 * emission and turns velocity limiting back on so the remaining particles slow down. It then eases
 * the view size back toward 7 over about one unscaled second before handing control back to the
 * camera.
 */
using System.Collections;
using UnityEngine;

public class HyperJumpCameraEffect : MonoBehaviour
{
    [SerializeField] private ParticleSystem ps;
    [SerializeField] private CameraControls cam;
    const float SPEED = 100f;


    public void StartEffect()
    {
        cam.enabled = false;
        cam.SetViewSize(500f);
        // Also cancels a running finish routine, so a restart does not compete with it over the
        // view size.
        StopAllCoroutines();
        StartCoroutine(StartEffectRoutine());
    }

    public void FinishEffect()
    {
        ps.Stop();
        var velocityLimitModule = ps.limitVelocityOverLifetime;
        velocityLimitModule.enabled = true;
        StartCoroutine(FinishEffectRoutine());
    }

    private IEnumerator StartEffectRoutine()
    {
        ps.Clear();
        ps.Play();
        var main = ps.main;
        var velocityLimitModule = ps.limitVelocityOverLifetime;
        velocityLimitModule.enabled = false;

        float progress = 0;
        while (progress <= 1)
        {
            progress += Time.deltaTime;
            // Each frame lerps from the value set on the last frame, so the speed closes in faster
            // than linearly and reaches SPEED once progress hits 1.
            main.startSpeed = Mathf.Lerp(main.startSpeed.constant, SPEED, progress);
            yield return null;
        }
    }

    private IEnumerator FinishEffectRoutine()
    {
        float progress = 0;
        while (progress < 1)
        {
            cam.SetViewSize(Mathf.Lerp(cam.mainCamera.orthographicSize, 7, progress));
            // Uses unscaled time, so the zoom-back still completes when Time.timeScale is 0.
            progress += Time.unscaledDeltaTime;
            yield return null;
        }
        cam.enabled = true;
    }
}
