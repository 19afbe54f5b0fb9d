using UnityEngine;
using UnityEngine.UI;
using System;

public class UIHeightFitter : MonoBehaviour {
	// Object to fit height to
	public RectTransform fitBy;
	// Object this script will use
	private RectTransform rectTransform;
	
	public float startSize;
	public float childStartSize;

	void Awake() {
		rectTransform = GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update () {
		float fitHeight = fitBy.sizeDelta.y;

		float childGrowth = fitHeight - childStartSize;

		// Panel follows the child's growth: startSize 100, childStartSize 40, child at 70 gives
		// height 130.
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, startSize + childGrowth);
		LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
	}
}
