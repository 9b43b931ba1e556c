/*
 * Describes one rank: its entry cost, its season length in games, and parallel lists of point
 * thresholds and the reward tied to each threshold.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RankInfo", menuName = "Scriptables/RankInfo", order = 6)]
public class RankInfo : ScriptableObject {
    public string rankId, rankName;
    public Sprite icon;
    public SetDifficult.difficulties difficulty;
    public int entryPrice;
    public int games = 10;
    [Header("Points")]
    public List<int> points = new List<int>(){6, 12, 18};
    [Header("Rewards")]
    public List<int> rewards = new List<int>(){200, 500, 2500};
}
