/*
 * Keeps a list of tips set in the inspector, shuffles it once at start, and hands out the next tip
 * whose required mission is either completed or absent, going round the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TipData {
    public string textKey;
    [SerializeField] private MissionData reqMission;

    public TipData(string textKey) { this.textKey = textKey; }

    /// <summary>
    /// A tip with no required mission is always available.
    /// </summary>
    public bool IsAvailable { get { return reqMission == null ? true : reqMission.isCompleted; } }
}

public class TipsManager : MonoBehaviour {
    [SerializeField] private List<TipData> randomTips;

    private int index = -1;

    private void Start() { Shuffle(); }

    public TipData GetNextTip() {
        for (int i = 0; i < randomTips.Count; i++) {
            // Wraps around: with 3 tips, index 2 goes to 0. The starting value of -1 makes the
            // first call check tip 0.
            index = index >= randomTips.Count - 1 ? 0 : index + 1;

            if (!randomTips[index].IsAvailable) { continue; }

            return randomTips[index];
        }

        // Returns null only when no tip is available.
        return null;
    }

    private void Shuffle() {
        var list = new List<TipData>();
        // Builds a random order by inserting each tip at a random position in the new list.
        for (int i = 0; i < randomTips.Count; i++) { list.Insert(Random.Range(0, list.Count + 1), randomTips[i]); }
        randomTips.Clear();
        randomTips = list;
    }
}
