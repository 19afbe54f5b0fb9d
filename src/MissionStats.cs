/*
 * Collects statistics for one mission and turns them into a score. OnEnable subscribes to resource
 * and map events, and each added node gets its own build and destroy handlers; the handlers only
 * increment counters. Reset zeroes everything before a mission. Finalize freezes the time,
 * computes the score and raises onMissionEndStats. Game.Instance must exist when OnEnable runs.
 */
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MissionStats : MonoSingletone<MissionStats>
{
    public const string SCORE_FORMAT = "N0";

    /// <summary>
    /// Upper bound for the campaign score only; the daily score is clamped to int.MaxValue instead.
    /// </summary>
    private const int MAX_SCORE = 1000000;
    /// <summary>
    /// Puts the daily prefix above the seconds: a day code of 7 gives 700000 before the time is
    /// added.
    /// </summary>
    public const int SCORE_OFFSET_MULT = 100000;

    private const string TIME_KEY = "TIME";
    private const string MINERALS_SPENT_KEY = "MINERALS_SPENT";
    private const string MINERALS_GATHERED_KEY = "MINERALS_GATHERED";
    private const string NODES_BUILDED_KEY = "NODES_BUILDED";
    private const string ENEMIES_DESROYED_KEY = "ENEMIES_DESROYED";

    public event Action<bool, MissionStats> onMissionEndStats;

    public float Time { get; private set; }

    public int MineralsGathered { get; private set; }

    public int MineralsSpent { get; private set; }

    public int NodesBuilded { get; private set; }

    public int NodesDestoyed { get; private set; }

    public int EnemiesDestoyed { get; private set; }

    public int Score { get; private set; }

    /// <summary>
    /// Mineral value of the health that removed nodes were missing; it feeds the campaign penalty.
    /// </summary>
    private int NodesResourceLoss { get; set; }

    private void OnEnable()
    {
        Game.Instance.resources.onAddNew += OnResourceAdded;
        Game.Instance.resources.onSpent += OnResourceSpent;

        Game.Instance.map.onEnemyAdded += OnEnemyAdded;
        Game.Instance.map.onNodeBehaviourAdded += OnNodeAdded;
        Game.Instance.map.onNodeBehaviourRemoved += OnNodeRemoved;
    }

    private void OnDisable()
    {
        // Unsubscribes only while Game.Instance still exists.
        if (Game.Instance != null)
        {
            Game.Instance.resources.onAddNew -= OnResourceAdded;
            Game.Instance.resources.onSpent -= OnResourceSpent;
            Game.Instance.map.onEnemyAdded -= OnEnemyAdded;

            Game.Instance.map.onNodeBehaviourAdded -= OnNodeAdded;
            Game.Instance.map.onNodeBehaviourRemoved -= OnNodeRemoved;
        }
    }

    private void OnNodeAdded(NodeBehaviour node)
    {
        // These handlers are removed again in OnNodeRemoved, or by each handler once it has fired.
        node.onBuildingFinished += OnNodeBuilded;
        node.onDestroyByDamage += OnNodeDestroyed;
    }

    private void OnNodeRemoved(NodeBehaviour node)
    {
        var fullPrice = ObjectsData.Instance.GetObjectFullPrice(node.ObjectType, node.Level);
        // A node removed at full health adds nothing, and one removed at zero health adds its full
        // price.
        var lossPercent = 1.0f - node.Health / node.MaxHealth;

        NodesResourceLoss += Mathf.RoundToInt(lossPercent * fullPrice);

        node.onBuildingFinished -= OnNodeBuilded;
        node.onDestroyByDamage -= OnNodeDestroyed;
    }

    private void OnNodeBuilded(NodeBehaviour node)
    {
        NodesBuilded++;

        // Unsubscribing after the first finish makes each node count as built only once.
        node.onBuildingFinished -= OnNodeBuilded;
    }

    private void OnNodeDestroyed(SpaceObjectBehaviour obj, SpaceObjectBehaviour damager)
    {
        NodesDestoyed++;

        obj.onDestroyByDamage -= OnNodeDestroyed;
    }

    private void OnEnemyAdded(SpaceObjectBehaviour enemy)
    {
        // Enemies are counted on onDestroy, whatever caused it.
        enemy.onDestroy += OnEnemyDestroyed;
    }

    private void OnEnemyDestroyed(SpaceObjectBehaviour enemy)
    {
        EnemiesDestoyed++;

        enemy.onDestroy -= OnEnemyDestroyed;
    }

    /// <summary>
    /// Only minerals are tracked; other resource types are ignored. The same holds for spending.
    /// </summary>
    private void OnResourceAdded(ResourceType resType, int count)
    {
        if (resType == ResourceType.MINERAL)
        {
            MineralsGathered += count;
        }
    }

    private void OnResourceSpent(ResourceType resType, int count)
    {
        if (resType == ResourceType.MINERAL)
        {
            MineralsSpent += count;
        }
    }

    /// <summary>
    /// Time is snapshotted here, so the score and the listeners see the same value; listeners also
    /// receive the success flag.
    /// </summary>
    public void Finalize(bool success)
    {
        Time = GameTime.Time;
        Score = CountCurrentMissionScore();

        if (onMissionEndStats != null)
        {
            onMissionEndStats(success, this);
        }
    }

    /// <summary>
    /// Clears the counters only; handlers already attached to nodes and enemies stay subscribed.
    /// </summary>
    public void Reset()
    {
        MineralsGathered = 0;
        MineralsSpent = 0;
        Time = 0;

        NodesBuilded = 0;
        NodesDestoyed = 0;
        EnemiesDestoyed = 0;

        NodesResourceLoss = 0;

        Score = 0;
    }

    private int CountCurrentMissionScore()
    {
        // The mission data is read only in the campaign branch.
        var md = Game.Instance.missions.CurrentMissionData;
        var score = 0;

        if (GameModeInitializer.Mode == GameMode.CAMPAIGN)
        {
            // EASY scales by 0.333, NORMAL by 0.666 and any other difficulty by 1.0.
            float difficultyModifier = Difficulty.DifficultyValue == DifficultyValue.EASY ? 0.333f : Difficulty.DifficultyValue == DifficultyValue.NORMAL ? 0.666f : 1.0f;
            // Zero up to the threshold, then minus the seconds over it: a threshold of 600 at time
            // 700 gives -100.
            float timeLoss = GameTime.Time > md.penaltyTimeThreshold ? md.penaltyTimeThreshold - GameTime.Time : 0;
            float resourceLoss = -NodesResourceLoss;

            var timeResourcePenalty = 2 * timeLoss + resourceLoss;

            // Penalty 0 gives a raw score of 1000, which becomes 1,000,000 on HARD. Penalty -1000
            // gives 200 + 400 = 600, which becomes 600000 on HARD or 199800 on EASY. The raw score
            // only approaches 200 and never drops below it.
            var rawScore = 200 + 800 * Mathf.Pow(2, timeResourcePenalty / 1000.0f);

            score = Mathf.Clamp(Mathf.RoundToInt(rawScore * difficultyModifier * 1000), 0, MAX_SCORE);
        }
        else
        {
            // Day prefix plus whole seconds: day code 7 at 125.4 seconds gives 700125.
            score = GetDailyScorePrefix() + Mathf.RoundToInt(GameTime.Time);
            score = Mathf.Clamp(score, 0, int.MaxValue);
            Debug.Log("Dialy score = " + score);
        }

        return score;
    }

    private int GetDailyScorePrefix()
    {
        return DateTime.DayCode * SCORE_OFFSET_MULT;
    }

    /// <summary>
    /// The "N0" format adds group separators and drops decimals according to the current culture:
    /// 1234567 becomes "1,234,567" in en-US.
    /// </summary>
    public static string FormatScore(int score)
    {
        return score.ToString(SCORE_FORMAT);
    }

    public override string ToString()
    {
        return string.Format("[MissionStats: Time={0}, MineralsGathered={1}, MineralsSpent={2}, NodesBuilded={3}, NodesDestoyed={4}, EnemiesDestoyed={5}]", Time, MineralsGathered, MineralsSpent, NodesBuilded, NodesDestoyed, EnemiesDestoyed);
    }

    /// <summary>
    /// Writes the time, minerals gathered, minerals spent, nodes built and enemies destroyed under
    /// the key constants and returns the JSON text.
    /// </summary>
    public string ToJSON()
    {
        var missionStat = new JObject();

        missionStat.Add(TIME_KEY, Time);
        missionStat.Add(MINERALS_GATHERED_KEY, MineralsGathered);
        missionStat.Add(MINERALS_SPENT_KEY, MineralsSpent);
        missionStat.Add(NODES_BUILDED_KEY, NodesBuilded);
        missionStat.Add(ENEMIES_DESROYED_KEY, EnemiesDestoyed);

        return missionStat.ToString();
    }
}
