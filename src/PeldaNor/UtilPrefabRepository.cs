/*
 * Scene component exposing one Inspector-assigned reference per game mode, grouped in a
 * serializable nested class so the Inspector shows them together.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    public class UtilPrefabRepository : MonoBehaviour
    {
        public GameModePrefabRepository gameMode;

        [Serializable]
        public class GameModePrefabRepository
        {
            public DestroyTargetGameMode destroyTarget;
            public FightBossGameMode fightBossGame;
            public GatherResourceGameMode gatherResource;
            public LeaderboardGameMode leaderboard;
            public SurviveTimeGameMode surviveTime;
            public TutorialGameMode tutorial;
        }
    }
}
