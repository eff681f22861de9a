// Stand-in for the Play Games plug-in (namespace GooglePlayGames): no Google service is reached.
// Authenticate signs the local user in, ReportScore keeps the best score per leaderboard id while
// signed in, and ShowLeaderboardUI prints that board.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!best.TryGetValue(board, out long b) || score > b)) best[board] = score;
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("Leaderboard " + board + ": " + (best.TryGetValue(board, out long s) ? "local user " + s : "no scores"));
    }
}
