// Stand-in for the iOS leaderboard plugin (GameCenterManager): keeps the best score reported per leaderboard.
using System.Collections.Generic;

public class GameCenterManager {
    static readonly GameCenterManager instance = new GameCenterManager();

    /// <summary>The best score reported per leaderboard id.</summary>
    readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

    public static GameCenterManager GetInstance() { return instance; }

    public void ReportScore(string leaderboardId, long score) {
        long best;
        if(!Scores.TryGetValue(leaderboardId, out best) || score > best) {
            Scores[leaderboardId] = score;
        }
    }
}
