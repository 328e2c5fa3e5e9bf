/*
 * A lazily created singleton that reports scores to the platform's Social leaderboard
 * "best_distance".
 */
using UnityEngine;

/// <summary>
/// The game's leaderboard of best distances.
/// </summary>
public class SocialObject
{
    private const string leaderboardId = "best_distance";

    private static SocialObject instance;

    public static SocialObject getInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new SocialObject();
            }
            return instance;
        }
    }

    public void ReportScore(int score)
    {
        // The report is asynchronous; its callback only logs the outcome, so a failed report is
        // not retried.
        Social.ReportScore(score, leaderboardId, success => Debug.Log("Score " + score + " reported: " + success));
    }
}
