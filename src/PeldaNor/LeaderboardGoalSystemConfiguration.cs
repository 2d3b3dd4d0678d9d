/*
 * Leaderboard goal configuration that declares no settings of its own.
 */
using UnityEngine;
using GameSparks.Core;
using GameSparks.Api.Requests;

namespace PeldaNor {
    public class LeaderboardGoalSystemConfiguration : ISystemConfiguration {
    }
}
