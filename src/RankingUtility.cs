using UnityEngine;

/// <summary>
/// Leaderboard calls through Unity's Social API.
/// </summary>
public static class RankingUtility
{
    public static void SendScore(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, success => Debug.Log("SendScore " + success));
    }

    public static void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
