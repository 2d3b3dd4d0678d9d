/*
 * Bootstraps the game once: Awake records the singleton, keeps the object across scene loads, and
 * fills Context in dependency order, from prefab catalogues and event buses through the upgrade,
 * mission and player services to the remote-backed user and score services. Each save file lands
 * in the platform's persistent data folder. It then listens for scene loads so any scene with a
 * canvas gets a fresh notification controller, and exposes separate mute switches for the effects
 * and music audio sources.
 */
using System.IO;
using PeldaNor.RemoteClient;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PeldaNor {
    /// <summary>
    /// Root of the Resources/GameInstance prefab: lives across scenes and fills Context with the
    /// catalogues, buses and services. Each scene root creates its own World.
    /// </summary>
    public class GameInstance : MonoBehaviour {
        /// <summary>
        /// Timeout, in seconds, given to the one remote client that the user and score services
        /// share.
        /// </summary>
        private const int REMOTE_CLIENT_TIMEOUT_SECONDS = 10;
        /// <summary>
        /// Save file names; SavePath joins each with Application.persistentDataPath.
        /// </summary>
        private const string PLAYER_SAVE_FILE = "player.save";
        private const string USER_SAVE_FILE = "user.save";
        private const string SCORE_SAVE_FILE = "score.save";

        /// <summary>
        /// Set in Awake, so Instance() returns null before that; a second GameInstance would
        /// replace it.
        /// </summary>
        private static GameInstance instance;

        /// <summary>
        /// Assigned on the prefab; Awake copies the repositories and ad manager into Context and
        /// hands both audio sources to the mission generator.
        /// </summary>
        [Header("Configuration")]
        [SerializeField]
        private EntityPrefabRepository entityPrefabRepository;
        [SerializeField]
        private UiPrefabRepository uiPrefabRepository;
        [SerializeField]
        private AudioPrefabRepository audioPrefabRepository;
        [SerializeField]
        private AdManager adManager;
        [SerializeField]
        private AudioSource fxAudioSource;
        [SerializeField]
        private AudioSource musicAudioSource;

        public static GameInstance Instance() {
            return instance;
        }

        private void Awake() {
            instance = this;
            // Without this the object would be destroyed on the next scene load, leaving
            // Instance() pointing at a destroyed object.
            DontDestroyOnLoad(gameObject);

            Context.EntityPrefabRepository = entityPrefabRepository;
            Context.UiPrefabRepository = uiPrefabRepository;
            Context.AudioPrefabRepository = audioPrefabRepository;
            Context.AdManager = adManager;
            Context.SceneLoader = new SceneLoader();
            Context.DialogLoader = new DialogLoader();

            // The buses are made before the services that take GameEventBus in their constructors.
            Context.GameEventBus = new GameEventBus();
            Context.SystemEventBus = new SystemEventBus();

            // UpgradeService comes first because MissionService and ShopService are built on it.
            Context.UpgradeService = new UpgradeService(
                new InMemoryShipUpgradeRepository(entityPrefabRepository, uiPrefabRepository),
                new InMemoryShipLoadoutUpgradeRepository(entityPrefabRepository, uiPrefabRepository),
                new InMemoryUnitUpgradeRepository(uiPrefabRepository));
            Context.MissionService = new MissionService(Context.UpgradeService, entityPrefabRepository,
                new MissionGenerator(entityPrefabRepository, uiPrefabRepository, audioPrefabRepository, fxAudioSource, musicAudioSource));
            // PlayerService needs MissionService, so it follows it; ShopService, CodeService and
            // PremiumService in turn take PlayerService.
            Context.PlayerService = new PlayerService(new SavePlayerRepository(SavePath(PLAYER_SAVE_FILE)),
                Context.MissionService, adManager, Context.GameEventBus);
            Context.ShopService = new ShopService(Context.PlayerService, Context.UpgradeService, Context.GameEventBus);
            Context.CodeService = new CodeService(Context.PlayerService, Context.GameEventBus);
            Context.PremiumService = new PremiumService(new InMemoryPremiumRepository(Context.PlayerService), Context.GameEventBus);

            // One client serves both UserService and ScoreService; ScoreService also takes
            // UserService, so it is built last.
            IRemoteClient remoteClient = new GameSparksClient(REMOTE_CLIENT_TIMEOUT_SECONDS);
            Context.UserService = new UserService(remoteClient, new SaveUserRepository(SavePath(USER_SAVE_FILE)), Context.GameEventBus);
            Context.ScoreService = new ScoreService(remoteClient, new SaveScoreRepository(SavePath(SCORE_SAVE_FILE)), Context.UserService);

            // Removed again in OnDestroy so a destroyed instance is no longer called on scene
            // loads.
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnDestroy() {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        /// <summary>
        /// Every scene with a canvas gets the notification controller, which shows the buses'
        /// notifications there.
        /// </summary>
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
            // Canvas-less scenes are skipped because DialogLoader parents the controller under
            // FindObjectOfType<Canvas>(), which would be null there.
            if (FindObjectOfType<Canvas>() != null) {
                // The result is discarded; the call matters because it creates a new controller
                // once the previous one went with the old scene.
                Context.DialogLoader.GetNotificationUiController();
            }
        }

        private static string SavePath(string fileName) {
            // e.g. "player.save" becomes a file of that name inside the persistent data folder.
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        /// <summary>
        /// SceneGameMode.Default hands this source to MusicSystem.
        /// </summary>
        public AudioSource GetMusicAudioSource() {
            return musicAudioSource;
        }

        /// <summary>
        /// Only fxAudioSource is read here; music muting is a separate switch on musicAudioSource.
        /// </summary>
        public bool IsAudioMuted() {
            return fxAudioSource.mute;
        }

        public void SetAudioMuted(bool muted) {
            fxAudioSource.mute = muted;
        }

        public bool IsMusicMuted() {
            return musicAudioSource.mute;
        }

        public void SetMusicMuted(bool muted) {
            musicAudioSource.mute = muted;
        }
    }
}
