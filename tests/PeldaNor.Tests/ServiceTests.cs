using System.Collections.Generic;
using System.IO;
using GameSparks.Core;
using PeldaNor;
using PeldaNor.RemoteClient;
using UnityEngine;
using Xunit;

namespace PeldaNor.Tests
{
    public class ServiceTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new test class instance for each test, so this list starts empty in every
        /// test.
        /// </summary>
        private readonly List<TextNotification> notifications = new List<TextNotification>();

        /// <summary>The services as the game builds them: the GameInstance prefab fills Context in Awake.</summary>
        private void StartGame()
        {
            Object.Instantiate(Resources.Load<GameInstance>("GameInstance"));
            // The cast throws if a notification is not a TextNotification.
            Context.GameEventBus.NotificationEvent.Subscribe(n => notifications.Add((TextNotification)n));
        }

        private static List<Score> PendingScores()
        {
            // A new repository on the same file reads what the score service wrote, not what it
            // holds in memory.
            return new SaveScoreRepository(Path.Combine(Application.persistentDataPath, "score.save")).GetPendingScores();
        }

        /// <summary>The leaderboard as the server holds it now, read through the game's own client.</summary>
        private static List<RankedScore> ServerScores()
        {
            List<RankedScore> scores = null;
            // The reply comes through the callback during a frame, so one frame is run before
            // returning; scores stays null if no reply arrived.
            new GameSparksClient(10).Score().GetScoresAroundMe(new GetScoresAroundMeInput { limit = 10 }, output => scores = output.scores, null);
            Run(Step);
            return scores;
        }

        [Fact]
        public void RegisteredUserLogsIn()
        {
            GSStandInStore.Reset();
            StartGame();
            bool registered = false, loggedIn = false;

            Context.UserService.Register("ann", "secret", "Ann", () => registered = true);
            // One frame is enough for the register reply to reach the callback.
            Run(Step);
            Assert.True(registered);
            Assert.True(Context.UserService.IsUserRegistered());

            Context.UserService.Login("ann", "secret", () => loggedIn = true);
            Run(Step);
            Assert.True(loggedIn);
            Assert.Equal("Ann", Context.UserService.GetUser().alias);
            Assert.Empty(notifications);
        }

        [Fact]
        public void WrongPasswordFailsWithNotification()
        {
            GSStandInStore.Reset();
            StartGame();
            Context.UserService.Register("ann", "secret", "Ann", null);
            Run(Step);
            bool loggedIn = false;

            Context.UserService.Login("ann", "wrong", () => loggedIn = true);
            Run(Step);

            Assert.False(loggedIn);
            var notification = Assert.Single(notifications);
            Assert.Equal(NotificationSeverity.Warning, notification.Severity);
            // The refused login leaves the saved user's password unchanged.
            Assert.Equal("secret", Context.UserService.GetUser().password);
        }

        [Fact]
        public void SavedScoreComesBackAroundMe()
        {
            GSStandInStore.Reset();
            StartGame();
            Context.UserService.Register("ann", "secret", "Ann", null);
            Run(Step);
            bool sent = false;

            Context.ScoreService.SaveScore(new Score { score = 1200 }, () => sent = true);
            // 0.2 s is six frames, enough for the save to be sent and answered.
            Run(0.2f);

            Assert.True(sent);
            RankedScore mine = Assert.Single(Context.ScoreService.GetScoresAroundMe(null));
            // Ann is the only player with a score, so her rank is 1.
            Assert.Equal((1, "Ann", 1200), (mine.rank, mine.playerName, mine.score));
        }

        [Fact]
        public void AScoreOfAPlayerWithoutAccountIsKeptPending()
        {
            GSStandInStore.Reset();
            StartGame();

            // No user is registered, so the score cannot be sent and is stored as pending.
            Context.ScoreService.SaveScore(new Score { score = 800 }, null);
            Run(0.2f);
            Assert.Equal(800, Assert.Single(PendingScores()).score);
        }

        [Fact]
        public void PendingScoresStayWhenTheLeaderboardIsSaved()
        {
            var repository = new SaveScoreRepository(Path.Combine(Application.persistentDataPath, "score.save"));
            repository.SavePendingScore(new Score { score = 800 });

            // Saving the leaderboard rewrites the saved scores but leaves the pending list in the
            // same file alone.
            repository.SaveScores(new List<RankedScore> { new RankedScore { rank = 1, playerName = "Ann", score = 1200 } });
            Assert.Equal(800, Assert.Single(repository.GetPendingScores()).score);
            Assert.Equal(1200, Assert.Single(repository.GetSavedScores()).score);
        }

        [Fact]
        public void UnsentScoreIsKeptPendingAndSentOnNextCall()
        {
            GSStandInStore.Reset();
            StartGame();
            Context.UserService.Register("ann", "secret", "Ann", null);
            Run(Step);
            // The server forgets its players (the stand-in keeps them for one run), so it refuses the saved user's login.
            GSStandInStore.Reset();
            bool sent = false;

            Context.ScoreService.SaveScore(new Score { score = 1200 }, () => sent = true);
            Run(0.2f);
            // The refused login stops the send, so the callback is not called and the score waits
            // as pending.
            Assert.False(sent);
            Assert.Equal(1200, Assert.Single(PendingScores()).score);

            Context.UserService.Register("ann", "secret", "Ann", null);
            Run(Step);
            // Asking for the leaderboard also sends the pending scores; the pending list is then
            // empty and the server holds 1200.
            Context.ScoreService.GetScoresAroundMe(null);
            Run(0.2f);
            Assert.Empty(PendingScores());
            Assert.Equal(1200, Assert.Single(ServerScores()).score);
        }
    }
}
