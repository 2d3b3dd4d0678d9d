/*
 * Global access point with one public static field for each game service, loader, repository and
 * event bus, which any code can read or reassign; this class creates none of them, so each field
 * keeps its default until it is assigned.
 */
namespace PeldaNor {
    public static class Context {
        public static UpgradeService UpgradeService;
        public static UserService UserService;
        public static ScoreService ScoreService;
        public static MissionService MissionService;
        public static PlayerService PlayerService;
        public static ShopService ShopService;
        public static PremiumService PremiumService;
        public static GameEventBus GameEventBus;
        public static CodeService CodeService;

        public static SceneLoader SceneLoader;
        public static DialogLoader DialogLoader;

        public static AdManager AdManager;
        public static EntityPrefabRepository EntityPrefabRepository;
        public static UiPrefabRepository UiPrefabRepository;
        public static AudioPrefabRepository AudioPrefabRepository;

        /// <summary>
        /// Kept separate from GameEventBus; ISystem.OnSystemRegistered takes a SystemEventBus
        /// parameter.
        /// </summary>
        public static SystemEventBus SystemEventBus;
        public static World World;
    }
}
