/*
 * Plays a repeating sweep of fading highlights over the child images. GlowLinesController collects
 * every child GlowLine in Awake. Each time it is enabled, it starts a loop that tells the next
 * line to glow every 0.2 real-time seconds and wraps back to the first line. Each glow shows its
 * image and fades the alpha from 1 down to below 0 over about one second, then hides it again.
 */
using System.Collections;
using UnityEngine;

public class GlowLine : MonoBehaviour
{
	private UnityEngine.UI.Image image;

	private const float GLOW_DURATION = 1f;

	private void Awake()
	{
		image = GetComponent<UnityEngine.UI.Image>();
		image.enabled = false;
	}

	public void Glow()
	{
		StartCoroutine(GlowRoutine());
	}

	public IEnumerator GlowRoutine()
	{
		var alpha = 1f;

		image.enabled = true;

		while (alpha >= 0)
		{
			image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
			// Unscaled time keeps the fade running even when the time scale is zero.
			alpha -= Time.unscaledDeltaTime / GLOW_DURATION;

			yield return null;
		}

		image.enabled = false;
	}
}

public class GlowLinesController : MonoBehaviour
{
	private GlowLine[] lines;
	private const float DELAY = 0.2f;

	private int lineIndex;

	private void Awake()
	{
		lines = GetComponentsInChildren<GlowLine>();
	}

	void OnEnable()
	{
		StartCoroutine(AnimationRoutine());
	}

	private IEnumerator AnimationRoutine()
	{
		while (true)
		{
			yield return new WaitForSecondsRealtime(DELAY);

			lines[lineIndex].Glow();

			lineIndex = lineIndex >= lines.Length - 1 ? 0 : lineIndex + 1;
		}
	}
}
