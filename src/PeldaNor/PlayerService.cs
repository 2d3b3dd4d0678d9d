/*
 * Central player logic over one PlayerSession that is loaded at construction. It turns mission
 * results into credits, applies the daily reward booster, unlocks missions, equips upgrades and
 * grants premium purchases, saving the whole progression through the repository after each change.
 * Reward methods call UpdateDailyBooster before reading the booster count. The mission-end methods
 * compute the reward before spending a booster use, so the mission being finished is itself
 * doubled. Other parts of the game learn of changes through GameEventBus events and the
 * AdManager's adsEnabled flag.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    public class PlayerService
    {
        private readonly IPlayerRepository playerRepository;
        private readonly MissionService missionService;
        private readonly GameEventBus gameEventBus;
        private readonly AdManager adManager;

        private readonly PlayerSession playerSession;

        public PlayerService(IPlayerRepository playerRepository, MissionService missionService, AdManager adManager, GameEventBus gameEventBus)
        {
            this.playerRepository = playerRepository;
            this.missionService = missionService;
            this.adManager = adManager;
            this.gameEventBus = gameEventBus;

            // The session must exist before UpdateAdsEnabled runs, because that method reads the
            // session's premium flag.
            this.playerSession = StartPlayerSession();
            this.UpdateAdsEnabled();
        }

        public PlayerSession Session()
        {
            return this.playerSession;
        }

        public void StartMission(Mission mission)
        {
            this.playerSession.SetCurrentMission(mission);
        }

        /// <summary>
        /// Uses the mission's full configured reward, doubled while boosted missions remain today.
        /// </summary>
        public MissionReward CalculateCompletedMissionReward(Mission mission)
        {
            return this.ApplyRewardBoosters(mission.GetReward());
        }

        /// <summary>
        /// Picks a partial reward by the exact runtime type of the game mode, so a subclass of
        /// these modes, or any other mode, falls through to zero credits. Only the event data for
        /// the matching mode is read.
        /// </summary>
        public MissionReward CalculateFailedMissionReward(Mission mission, PlayerStatisticsUpdatedEventData statisticsEventData, GoalLeaderboardUpdatedEventData leaderboardEventData, GoalTargetDestroyedEventData targetDestroyedEventData, GoalResourceGatheredEventData resourceGatheredEventData)
        {
            MissionReward reward = MissionReward.None();
            try
            {
                if (mission.GetGameMode().GetType() == typeof(LeaderboardGameMode))
                {
                    // Leaderboard mode pays 1.2 credits per point, rounded: a score of 1000 gives
                    // 1200.
                    reward = MissionReward.Credits(Mathf.RoundToInt(leaderboardEventData.currentScore * 1.2f));
                }
                else if (mission.GetGameMode().GetType() == typeof(FightBossGameMode))
                {
                    // Boss fights pay a quarter of the full reward, rounded: a reward of 4000
                    // gives 1000.
                    reward = MissionReward.Credits(Mathf.RoundToInt(mission.GetReward().GetCredits() * 0.25f));
                }
                else if (mission.GetGameMode().GetType() == typeof(SurviveTimeGameMode))
                {
                    SurviveTimeGameMode gameMode = mission.GetGameMode() as SurviveTimeGameMode;
                    reward = MissionReward.Credits((int)(mission.GetReward().GetCredits() * (statisticsEventData.timePlayed / gameMode.Configuration.SurviveTimeGoal.timeToSurvive)));
                }
                else if (mission.GetGameMode().GetType() == typeof(DestroyTargetGameMode))
                {
                    DestroyTargetGameMode gameMode = mission.GetGameMode() as DestroyTargetGameMode;
                    // Pays the fraction of targets destroyed. Casting to float avoids integer
                    // division, and the int cast truncates the result: 3 of 10 targets on a 2000
                    // reward gives 600.
                    reward = MissionReward.Credits((int)(mission.GetReward().GetCredits() * ((float)targetDestroyedEventData.currentTargetsDestroyed / (float)gameMode.Configuration.DestroyTargetGoal.targetsToDestroy)));
                }
                else if (mission.GetGameMode().GetType() == typeof(GatherResourceGameMode))
                {
                    GatherResourceGameMode gameMode = mission.GetGameMode() as GatherResourceGameMode;
                    reward = MissionReward.Credits((int)(mission.GetReward().GetCredits() * ((float)resourceGatheredEventData.currentResourcesGathered / (float)gameMode.Configuration.GatherResource.resourcesToGather)));
                }
            }
            catch (Exception e)
            {
                // Any exception is logged, and reward stays None because the failing assignment
                // never completes; that None still goes through the booster below.
                Debug.LogError(e);
            }

            return this.ApplyRewardBoosters(reward);
        }

        /// <summary>
        /// Builds a new credits-only reward from reward.GetCredits(), doubled while boosted
        /// missions remain: 500 becomes 1000. This does not use up a booster; UseDailyBooster does
        /// that separately.
        /// </summary>
        private MissionReward ApplyRewardBoosters(MissionReward reward)
        {
            this.UpdateDailyBooster(DateTime.Now);
            if(this.playerSession.GetPlayerProgression().Booster.DailyMissionsLeft > 0)
            {
                return MissionReward.Credits(reward.GetCredits() * 2);
            }
            return reward;
        }

        /// <summary>
        /// Compares calendar dates, not elapsed hours. A last reset at 23:50 with now at 00:10 the
        /// next day gives Days = 1 and a reset. A clock set back gives a negative difference and no
        /// reset.
        /// </summary>
        public void UpdateDailyBooster(DateTime now)
        {
            TimeSpan diff = now.Date - this.playerSession.GetPlayerProgression().Booster.LastDailyReset.Date;
            if(diff.Days > 0)
            {
                this.playerSession.GetPlayerProgression().Booster.Reset(now);
            }
        }

        public void CompleteCurrentMission(PlayerStatisticsUpdatedEventData statisticsEventData)
        {
            Mission currentMission = playerSession.GetCurrentMission();
            // With no mission started, this does nothing and saves nothing.
            if(currentMission != null)
            {
                if (currentMission.GetGameMode().GetType() == typeof(TutorialGameMode))
                {
                    this.playerSession.GetPlayerProgression().Combat.TutorialCompleted = true;
                }
                else
                {
                    // Completing the mission at index 4 unlocks index 5. The stored value is only
                    // ever raised, so replaying an earlier mission never relocks later ones.
                    int missionIndex = missionService.GetMissionIndex(currentMission);
                    int lastMissionUnlocked = missionIndex + 1;
                    if (lastMissionUnlocked > this.playerSession.GetPlayerProgression().Combat.LastMissionUnlocked)
                    {
                        this.playerSession.GetPlayerProgression().Combat.LastMissionUnlocked = lastMissionUnlocked;
                    }
                }

                // The reward is computed, and so doubled by the booster, before UseDailyBooster
                // decrements the count. Picked-up credits are added after the doubling and are
                // never doubled.
                this.playerSession.GetPlayerProgression().Currency.EarnCredits(CalculateCompletedMissionReward(currentMission).GetCredits() + statisticsEventData.creditsPickedUp);
                this.playerSession.GetPlayerProgression().Combat.AddMissionCompleted();
                this.playerSession.SetCurrentMission(null);
                this.UseDailyBooster();
                this.SaveSession();
            }
        }

        public void FailCurrentMission(PlayerStatisticsUpdatedEventData statisticsEventData, GoalLeaderboardUpdatedEventData leaderboardEventData, GoalTargetDestroyedEventData targetDestroyedEventData, GoalResourceGatheredEventData resourceGatheredEventData)
        {
            Mission currentMission = playerSession.GetCurrentMission();
            if (currentMission != null)
            {
                // Unlike completion, failure leaves unlocks and the completed count unchanged, but
                // it still uses up a booster.
                this.playerSession.GetPlayerProgression().Currency.EarnCredits(CalculateFailedMissionReward(currentMission, statisticsEventData, leaderboardEventData, targetDestroyedEventData, resourceGatheredEventData).GetCredits() + statisticsEventData.creditsPickedUp);
                this.UseDailyBooster();
                this.SaveSession();
            }
        }

        /// <summary>
        /// The check stops at zero, so the count never goes negative.
        /// </summary>
        private void UseDailyBooster()
        {
            if(playerSession.GetPlayerProgression().Booster.DailyMissionsLeft > 0)
            {
                playerSession.GetPlayerProgression().Booster.DailyMissionsLeft --;
            }
        }

        /// <summary>
        /// Always equips into index 0 of the turret slot, whatever the upgrade is. If the player
        /// does not own the id, the equip is ignored, yet the save, the event and the analytics
        /// call still happen.
        /// </summary>
        public void EquipUpgrade(ShipLoadoutUpgrade upgrade)
        {
            this.playerSession.GetPlayerProgression().ShipLoadoutUpgrade.EquipUpgrade(upgrade.Id, PlayerShipLoadoutUpgradeProgression.SLOT_TURRET, 0);
            this.SaveSession();
            this.gameEventBus.PlayerShipUpdatedEvent.Invoke(new PlayerShipUpdatedEventData());
            AnalyticsTracker.TrackEvent("Equip ShipLoadoutUpgrade", upgrade.Id.ToString());
        }

        public void EquipUpgrade(ShipUpgrade upgrade)
        {
            this.playerSession.GetPlayerProgression().ShipUpgrade.EquipUpgrade(upgrade.Id);
            this.SaveSession();
            this.gameEventBus.PlayerShipUpdatedEvent.Invoke(new PlayerShipUpdatedEventData());
            AnalyticsTracker.TrackEvent("Equip ShipUpgrade", upgrade.Id.ToString());
        }

        /// <summary>
        /// Reached through AddCreditsPremiumProduct.Apply; bought credits also count toward the
        /// lifetime earned total.
        /// </summary>
        public void AddBoughtCredits(int credits)
        {
            playerSession.GetPlayerProgression().Currency.EarnCredits(credits);
            this.SaveSession();
            this.gameEventBus.PlayerCurrencyUpdatedEvent.Invoke(new PlayerCurrencyUpdatedEventData());
        }

        /// <summary>
        /// Saves the flag and then pushes it to the ad manager, so ads stop immediately rather than
        /// on the next start.
        /// </summary>
        public void SetNoAds(bool noAds)
        {
            playerSession.GetPlayerProgression().Premium.NoAds = noAds;
            this.SaveSession();
            this.UpdateAdsEnabled();
        }

        /// <summary>
        /// A missing save, or one whose version is 0, gets a brand-new progression, which is not
        /// written until the first SaveSession call.
        /// </summary>
        private PlayerSession StartPlayerSession()
        {
            PlayerProgression playerProgression = playerRepository.LoadPlayerProgression();
            PlayerSession playerSession = null;
            if (playerProgression == null || this.IsResetVersion(playerProgression.Version))
            {
                playerSession = this.CreateNewPlayerSession();
            }
            else
            {
                playerSession = new PlayerSession(playerProgression);
            }

            return playerSession;
        }

        private void UpdateAdsEnabled()
        {
            adManager.adsEnabled = !this.playerSession.GetPlayerProgression().Premium.NoAds;
        }

        private bool IsResetVersion(int version)
        {
            return version == 0;
        }

        private PlayerSession CreateNewPlayerSession()
        {
            return new PlayerSession(new PlayerProgression());
        }

        /// <summary>
        /// Writes the entire progression, not only the parts that changed.
        /// </summary>
        public void SaveSession()
        {
            playerRepository.SavePlayerProgression(this.playerSession.GetPlayerProgression());
        }
    }
}
