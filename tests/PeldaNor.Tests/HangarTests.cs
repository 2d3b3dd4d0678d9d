using System.Linq;
using GameSparks.Core;
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace PeldaNor.Tests
{
    /// <summary>
    /// The hangar as its players use it: the game started from the preload, its panel's buttons and the
    /// dialogs that they open, pressed through their buttons.
    /// </summary>
    public class HangarTests : GameTest
    {
        /// <summary>A player past the tutorial with these credits, in the hangar.</summary>
        private static PlayerProgression StartHangar(int credits)
        {
            // StartPlayer leaves the player at the main menu. The progression is changed in memory
            // before start is pressed, so start opens the hangar and not the tutorial that a new
            // player gets.
            StartPlayer();
            PlayerProgression progression = Progression();
            progression.Combat.TutorialCompleted = true;
            progression.Currency.EarnCredits(credits);
            Click("startButton");
            // 15 frames of 1/30 s let the scene change finish before callers look up the hangar's
            // buttons.
            Wait(0.5f);
            return progression;
        }

        /// <summary>
        /// Boot clears and refills Context on every StartPlayer, so the progression is read through
        /// the current session each time; an object kept from before a restart would not show what
        /// the new player loaded.
        /// </summary>
        private static PlayerProgression Progression() => Context.PlayerService.Session().GetPlayerProgression();

        /// <summary>
        /// The upgrade shop is reached only from the ship statistics panel, so that panel is opened
        /// first.
        /// </summary>
        private static void OpenShop()
        {
            Click("shipStatisticsButton");
            Click("buyUpgradesButton");
        }

        [Fact]
        public void AnUnlockedMissionOfTheListStartsInTheCombatSceneAndALockedOneCannotBeChosen()
        {
            StartHangar(0);
            Click("selectMissionButton");
            // The mission list's entries are all named "button" and come in list order; 40 entries
            // are shown, the locked ones included.
            Button[] entries = Buttons("button");
            Assert.Equal(40, entries.Length);

            // With only mission 0 unlocked, entry 1 is locked, so pressing it opens no details
            // dialog.
            Press(entries[1]);
            Assert.Null(Object.FindObjectOfType<SelectMissionDetails>());

            Press(entries[0]);
            Click("startButton");
            Wait(0.5f);
            Assert.Equal("CombatMission", Scene());
            // Same checks reference identity: the session holds the mission service's own Mission
            // object, not a copy.
            Mission first = Context.MissionService.GetAvailableMissions(Progression()).Missions[0];
            Assert.Same(first, Context.PlayerService.Session().GetCurrentMission());
            // Mission 0's game mode puts a SurviveTimeGoalSystem into the new World.
            Assert.Contains(Context.World.Systems, system => system is SurviveTimeGoalSystem);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AWonMissionPaysItsRewardUnlocksTheNextMissionAndIsSaved()
        {
            PlayerProgression progression = StartHangar(0);
            Click("selectMissionButton");
            Assert.False(Buttons("button")[1].interactable);
            Press(Buttons("button")[0]);
            Click("startButton");
            Mission mission = Context.PlayerService.Session().GetCurrentMission();

            // Thirty seconds to survive; the dialog comes 2.5 s after the goal.
            Wait(33f);
            Assert.NotNull(Object.FindObjectOfType<MissionCompletedDialog>());
            int reward = mission.GetReward().GetCredits();
            // The player started with 0 credits, so the label and the balance both equal the
            // doubled reward: for a reward of 150 the label reads "300  (x2)" and the balance is
            // 300.
            Assert.Equal(2 * reward + "  (x2)", Find<Text>("creditsRewardValueLabel").text);
            Assert.Equal(2 * reward, progression.Currency.GetCurrentCredits());
            // The unlock moves from 0 to 1; after the restart this is what makes list entry 1
            // interactable.
            Assert.Equal(1, progression.Combat.LastMissionUnlocked);
            Assert.Null(Context.PlayerService.Session().GetCurrentMission());

            Click("continueButton");
            Wait(0.5f);
            Assert.Equal("PlayerHome", Scene());
            // The restart shows that the credits and the unlock were written to the save folder,
            // not only kept in memory.
            StartPlayer();
            Assert.Equal(2 * reward, Progression().Currency.GetCurrentCredits());
            Click("startButton");
            Wait(0.5f);
            Click("selectMissionButton");
            Assert.True(Buttons("button")[1].interactable);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void APlayerKilledInTheFrameOfTheLastTargetsDeathFailsTheMissionOnly()
        {
            PlayerProgression progression = StartHangar(0);
            // Raising the unlock in memory makes entry 1 choosable without first winning mission
            // 0.
            progression.Combat.LastMissionUnlocked = 1;
            Click("selectMissionButton");
            Press(Buttons("button")[1]);
            Click("startButton");
            // Difficulty 1: two targets, the first after 12.5 s, then one every 9 s.
            Wait(13f);
            GameObject player = Object.FindObjectOfType<PlayerComponent>().gameObject;
            // The player owns this shot, so the first target counts as destroyed by the player.
            Hit(Object.FindObjectOfType<DestroyTargetGoalComponent>().gameObject, player);
            // 13 s plus 9.5 s is 22.5 s, past the second target's 21.5 s (12.5 s plus 9 s).
            Wait(9.5f);

            // Both hits are raised with no frame between them, so the last target and the player
            // die in the same frame; the player's death must decide the outcome.
            Hit(Object.FindObjectOfType<DestroyTargetGoalComponent>().gameObject, player);
            Hit(player, null);
            Wait(3f);
            Assert.NotNull(Object.FindObjectOfType<PlayerDeadDialog>());
            Assert.Null(Object.FindObjectOfType<MissionCompletedDialog>());
            // The unlock stays at 1, so a failed mission pays and unlocks nothing.
            Assert.Equal(1, progression.Combat.LastMissionUnlocked);
        }

        [Fact]
        public void AnUpgradeIsBoughtWithEnoughCreditsAndRefusedWithTooFew()
        {
            // With 400 credits, offer 1 is refused and the balance stays 400, while offer 0 takes
            // all 400.
            PlayerProgression progression = StartHangar(400);
            OpenShop();
            Button[] offers = Buttons("buyButton");

            Press(offers[1]);
            Assert.Equal(400, progression.Currency.GetCurrentCredits());

            Press(offers[0]);
            Assert.Equal(0, progression.Currency.GetCurrentCredits());
            Assert.Single(progression.UnitUpgrade.GetUpgradeIds());
            Assert.Equal("Purchased UnitUpgrade/HealthAmountIncreaseUpgrade I", Notification());

            // The restart confirms that the bought upgrade was saved.
            StartPlayer();
            Assert.Single(Progression().UnitUpgrade.GetUpgradeIds());
        }

        [Fact]
        public void AnUnequippedUpgradeIsSoldThroughTheConfirmDialog()
        {
            PlayerProgression progression = StartHangar(0);
            // Upgrade 5 is owned but not equipped, so it appears in the sell list.
            progression.ShipLoadoutUpgrade.AddUpgrade(5);
            OpenShop();
            // The sell list names its offers "buyButton" as well, so the same lookup finds the
            // sell offer.
            Click("sellUpgradeButton");

            Click("buyButton");
            // Cancel closes the confirm dialog and keeps the upgrade.
            Click("cancelButton");
            Assert.Contains(5, progression.ShipLoadoutUpgrade.GetOwnedUpgradeIds());

            Click("buyButton");
            Click("confirmButton");
            Assert.DoesNotContain(5, progression.ShipLoadoutUpgrade.GetOwnedUpgradeIds());
            // From 0 credits, the 5100 in the balance is the whole sale price of upgrade 5.
            Assert.Equal(5100, progression.Currency.GetCurrentCredits());
            // Upgrade 5 was the only one to sell, so the list is empty after the sale.
            Assert.Empty(Buttons("buyButton"));
        }

        [Fact]
        public void TheShipStatisticsShowTheShipsHealthInEnglishAndInSpanishAfterTheSettingsSpanishButton()
        {
            StartHangar(0);
            Click("shipStatisticsButton");
            // The expected text is built from the ship's own maxHealth, so the check does not
            // depend on the ship's numbers.
            int health = Object.FindObjectOfType<Ship>().GetComponent<HealthComponent>().maxHealth;
            Assert.Equal("HEALTH " + health, Find<Text>("shipHealthLabel").text);

            StartPlayer();
            // The hangar start above changed the progression only in memory, so the restarted
            // player needs the tutorial flag set again.
            Progression().Combat.TutorialCompleted = true;
            Click("settingsButton");
            Click("spanishButton");
            Click("backButton");
            Click("startButton");
            Wait(0.5f);
            Click("shipStatisticsButton");
            Assert.Equal("SALUD " + health, Find<Text>("shipHealthLabel").text);
        }

        [Fact]
        public void ABoughtShipChosenInTheDialogIsEquippedAndRebuiltInTheHangar()
        {
            PlayerProgression progression = StartHangar(0);
            // Ship 2 is owned; dropdown index 1 chooses it.
            progression.ShipUpgrade.AddUpgrade(2);
            Click("shipStatisticsButton");
            var camera = Object.FindObjectOfType<PlayerHomeCamera>().GetComponent<MovementComponent>();
            // While the statistics panel is open, the hangar camera does not turn.
            Assert.Equal(Vector3.zero, camera.angularVelocity);

            // Setting value raises the dropdown's change event, as a player's choice does.
            Find<Dropdown>("selectShipDropdown").value = 1;
            Wait(0.1f);
            Assert.True(progression.ShipUpgrade.IsUpgradeEquipped(2));
            // Exactly one Ship remains, so the old ship is removed and not kept beside the new
            // one.
            Assert.StartsWith("wyrm", Assert.Single(Object.FindObjectsOfType<Ship>()).name);

            Click("exitButton");
            // Leaving the panel starts the camera turning again.
            Assert.NotEqual(Vector3.zero, camera.angularVelocity);
        }

        [Fact]
        public void ARegisteredPlayersLeaderboardRunShowsItsScoreOnTheLeaderboardAlsoAfterARestart()
        {
            StartPlayer();
            Progression().Combat.TutorialCompleted = true;
            Click("registerButton");
            Find<InputField>("usernameValue").text = "ann";
            Find<InputField>("passwordValue").text = "secret";
            // A register press without an alias is refused with the validation notification.
            Click("registerButton");
            Assert.Equal("UserRegistrationDialog/ValidationMessage", Notification());
            Find<InputField>("aliasValue").text = "Ann";
            Click("registerButton");
            Wait(0.1f);
            // Once the player is registered, neither the register nor the login button is shown.
            Assert.Empty(Buttons("registerButton"));
            Assert.Empty(Buttons("loginButton"));

            Click("startButton");
            Wait(0.5f);
            Click("leaderboardButton");
            Click("playButton");
            Wait(2f);
            Assert.IsType<LeaderboardGameMode>(Context.PlayerService.Session().GetCurrentMission().GetGameMode());
            int score = 0;
            // The handler keeps the last score the leaderboard goal reports.
            Context.SystemEventBus.GoalLeaderboardUpdatedEvent.Subscribe(e => score = e.currentScore);
            Ship player = Object.FindObjectOfType<PlayerComponent>().GetComponent<Ship>();
            // Killing one enemy ship with a shot the player owns gives the run a score.
            Hit(Object.FindObjectsOfType<Ship>().First(ship => ship != player).gameObject, player.gameObject);
            // The leaderboard asks the server again only five seconds of the player's clock after it last did.
            System.Threading.Thread.Sleep(5000);
            Hit(player.gameObject, null);
            Wait(3f);
            Assert.True(score > 0);
            Assert.NotNull(Object.FindObjectOfType<PlayerDeadDialog>());

            Click("quitButton");
            Wait(0.5f);
            // The restarted player must show the same row, so the score was also stored on the
            // device or on the server.
            AssertLeaderboardShows("Ann", score.ToString());
            StartPlayer();
            Click("startButton");
            Wait(0.5f);
            AssertLeaderboardShows("Ann", score.ToString());
        }

        /// <summary>A deadly hit, as a shot of the owner's collides with the target.</summary>
        private static void Hit(GameObject target, GameObject owner)
        {
            // The damage of 10000 makes one collision deadly for the ships these tests hit.
            var shot = new GameObject("shot").AddComponent<DamageComponent>();
            shot.damage = 10000;
            shot.owner = owner;
            // The shot is object A and the target object B of the collision event, which the
            // combat systems receive directly.
            Context.SystemEventBus.CollisionEvent.Invoke(new CollisionEventData { gameObjectA = shot.gameObject, gameObjectB = target });
        }

        private static void AssertLeaderboardShows(params string[] cells)
        {
            Click("leaderboardButton");
            Wait(0.1f);
            // The second and fourth texts of the dialog are taken as the first row's name and
            // score.
            var row = Object.FindObjectOfType<LeaderboardDialog>().GetComponentsInChildren<Text>().Select(t => t.text).ToList();
            Assert.Equal(cells, new[] { row[1], row[3] });
        }

        [Fact]
        public void APremiumPurchaseIsRefusedAndChangesNothing()
        {
            PlayerProgression progression = StartHangar(0);
            Click("premiumShopButton");
            Button[] products = Buttons("buyButton");
            // The premium shop lists four products.
            Assert.Equal(4, products.Length);

            Press(products[0]);
            Wait(0.1f);
            // The refused purchase is reported with the failure message.
            Assert.Equal("PremiumService/PurchasedFailedMessage", Notification());
            Press(products[3]);
            Wait(0.1f);
            // After both refused purchases no credits were given, the no-ads flag stays off and
            // ads stay enabled.
            Assert.Equal(0, progression.Currency.GetCurrentCredits());
            Assert.False(progression.Premium.NoAds);
            Assert.True(Context.AdManager.adsEnabled);
        }
    }
}
