using System.IO;
using System.Linq;
using GameSparks.Core;
using I2.Loc;
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace PeldaNor.Tests
{
    /// <summary>
    /// The game as its players start it: the host's scene table, the preload scene, GameInstance and
    /// the main menu's jobs, clicked through their buttons.
    /// </summary>
    public class StartTests : GameTest
    {
        [Fact]
        public void ThePreloadShowsItsProgressAndReachesTheMainMenuWithEveryContextFieldAndItsMusic()
        {
            Boot();
            Engine.Frame(Step);
            // After a single frame the preload scene is still active and its progress lies
            // strictly between 1% and 99%.
            Assert.Equal("Preload", Scene());
            Assert.InRange(Object.FindObjectOfType<PreloadDialog>().GetProgress(), 0.01f, 0.99f);

            Wait(1f);
            Assert.Equal("MainMenu", Scene());
            // Every static field of Context was set to null by Boot, so a non-null value means the
            // start filled it again.
            Assert.All(typeof(Context).GetFields(), field => Assert.NotNull(field.GetValue(null)));
            AudioSource music = GameInstance.Instance().GetMusicAudioSource();
            Assert.True(music.isPlaying);
            Assert.Same(Context.AudioPrefabRepository.lightYearsV001Looping, music.clip);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void StartPlaysTheTutorialUntilCompletedAndThenOpensTheHangarAfterARestart()
        {
            StartPlayer();
            Click("startButton");
            Wait(1f);
            Assert.Equal("CombatMission", Scene());
            Assert.IsType<TutorialGameMode>(Context.PlayerService.Session().GetCurrentMission().GetGameMode());
            Assert.NotNull(Object.FindObjectOfType<PlayerComponent>());

            // Fifty seconds of frames let the tutorial reach its end dialog.
            Wait(50f);
            Click("continueButton");
            Wait(1f);
            Assert.Equal("PlayerHome", Scene());
            Assert.Empty(Engine.Exceptions);

            StartPlayer();
            // The restarted player loaded the completed tutorial, so start now opens the hangar.
            Assert.True(Context.PlayerService.Session().GetPlayerProgression().Combat.TutorialCompleted);
            Click("startButton");
            Wait(1f);
            Assert.Equal("PlayerHome", Scene());
        }

        /// <summary>A type that is not the game's: a save file that names it is refused before it is built.</summary>
        [System.Serializable]
        private class Stranger
        {
            /// <summary>
            /// OnDeserialized sets this flag, so it becomes true only if the formatter built a
            /// Stranger.
            /// </summary>
            public static bool Built;

            [System.Runtime.Serialization.OnDeserialized]
            private void OnDeserialized(System.Runtime.Serialization.StreamingContext context) => Built = true;
        }

        [Fact]
        public void ASaveFileReplacedByAnotherTypeIsNotBuiltAndTheGameStartsAfresh()
        {
            // player.save is overwritten with a serialized Stranger in place of the game's
            // progression.
            using (var file = File.Create(Path.Combine(Application.persistentDataPath, "player.save")))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(file, new Stranger());

            StartPlayer();
            Assert.False(Stranger.Built);
            Assert.Equal("MainMenu", Scene());
            // The refused file leaves a fresh progression with the tutorial not completed.
            Assert.False(Context.PlayerService.Session().GetPlayerProgression().Combat.TutorialCompleted);
        }

        [Fact]
        public void ACodeEnteredInTheDialogChangesTheSavedProgression()
        {
            StartPlayer();
            Click("settingsButton");
            Click("enterCodeButton");
            Find<InputField>("codeValue").text = "sz-braderio4";
            Click("validateButton");
            Assert.Null(Object.FindObjectOfType<EnterCodeDialog>());
            // The notification is the applied-message key with the entered code appended.
            Assert.Equal("CodeService/CodeAppliedMessagesz-braderio4", Notification());

            StartPlayer();
            PlayerProgression progression = Context.PlayerService.Session().GetPlayerProgression();
            Assert.True(progression.Combat.TutorialCompleted);
            // After the restart the code's effect, a completed tutorial and 1000000 credits, is in
            // the saved progression.
            Assert.Equal(1000000, progression.Currency.GetCurrentCredits());
        }

        [Fact]
        public void AnEmptyOrUnknownCodeGivesTheInvalidCodeNotificationAndSavesNothing()
        {
            StartPlayer();
            Click("settingsButton");
            Click("enterCodeButton");
            // Both the empty code and an unknown code give the invalid-code notification and leave
            // the dialog open.
            foreach (var code in new[] { "", "SZ-RESET" })
            {
                Find<InputField>("codeValue").text = code;
                Click("validateButton");
                Assert.Equal("CodeService/InvalidCodeMessage", Notification());
                Assert.NotNull(Object.FindObjectOfType<EnterCodeDialog>());
            }
            // No player.save is written for a refused code.
            Assert.False(Saved("player.save"));
        }

        [Fact]
        public void SettingsChooseTheLanguageAndMuteTheSoundAndTheMusicThatMusicSystemPlays()
        {
            StartPlayer();
            AudioSource music = GameInstance.Instance().GetMusicAudioSource();
            Click("settingsButton");
            Click("spanishButton");
            Assert.Equal("es", LocalizationManager.CurrentLanguageCode);
            // The chosen language's button shows the selected sprite.
            Assert.Equal("selectedLanguageSprite", Find<Button>("spanishButton").image.sprite.name);

            Find<Toggle>("musicToggle").isOn = false;
            Find<Toggle>("soundToggle").isOn = false;
            // The music toggle mutes the music source, and the sound toggle mutes the game's other
            // audio.
            Assert.True(music.mute);
            Assert.True(GameInstance.Instance().IsAudioMuted());

            Find<Toggle>("musicToggle").isOn = true;
            Assert.False(music.mute);
            // Unmuting lets the music go on playing, not start from a stopped source.
            Assert.True(music.isPlaying);
        }

        [Fact]
        public void LoginRefusesAnEmptyFieldAndSavesTheUserItLogsIn()
        {
            GSStandInStore.Reset();
            StartPlayer();
            // Register saves the user; the file is then deleted so that the next start has no user
            // and shows the login button, while the server still knows the account.
            Context.UserService.Register("ann", "secret", "Ann", null);
            File.Delete(Path.Combine(Application.persistentDataPath, "user.save"));
            StartPlayer();

            Click("loginButton");
            var dialog = Object.FindObjectOfType<UserLoginDialog>();
            // The menu and the dialog both have a "loginButton", so the dialog's own button is
            // taken and its onClick invoked directly.
            Button login = dialog.GetComponentsInChildren<Button>().Single(b => b.name == "loginButton");
            Find<InputField>("usernameValue").text = "ann";
            login.onClick.Invoke();
            Assert.Equal("UserLoginDialog/ValidationMessage", Notification());
            // A missing password is refused before any user is saved.
            Assert.False(Saved("user.save"));

            Find<InputField>("passwordValue").text = "secret";
            login.onClick.Invoke();
            Engine.Frame(Step);
            // A successful login hides the dialog without destroying it.
            Assert.False(dialog.gameObject.activeSelf);
            Assert.Equal("Ann", Context.UserService.GetUser().alias);

            StartPlayer();
            // The user saved by the login is loaded on restart, so the menu shows no login button.
            Assert.DoesNotContain(Object.FindObjectsOfType<Button>(), b => b.name == "loginButton");
        }

        [Fact]
        public void CreditsOpenAndCloseAndQuitEndsThePlayer()
        {
            StartPlayer();
            Click("creditsButton");
            Assert.NotNull(Object.FindObjectOfType<CreditsDialog>());
            Click("backButton");
            Assert.Null(Object.FindObjectOfType<CreditsDialog>());

            Click("quitButton");
            Assert.True(Engine.QuitRequested);
        }
    }
}
