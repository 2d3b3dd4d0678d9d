/*
 * Scene component whose public fields are assigned in the Unity inspector, giving code one place
 * to reach UI prefabs and sprites: the controller, dialogs, markers, panels, notification widgets
 * and icon sets. The Header attributes only group the fields in the inspector. Icons live in
 * nested serializable classes, one per upgrade category; InMemoryShipUpgradeRepository, for
 * example, reads its ship icons from shipUpgrade.
 */
namespace PeldaNor
{
    using System;
    using UnityEngine;

    public class UiPrefabRepository : MonoBehaviour
    {
        [Header("Controller")] 
        public NotificationUiController notificationUiController;
        
        [Header("Dialog")]
        public ConfirmDialog confirmDialog;
        public CreditsDialog creditsDialog;
        public EnterCodeDialog enterCodeDialog;
        public LeaderboardDialog leaderboardDialog;
        public PremiumShopDialog premiumShopDialog;
        public SettingsDialog settingsDialog;
        public SelectMissionDialog selectMissionDialog;
        public ShipStatisticsDialog shipStatisticsDialog;
        public ShopDialog shopDialog;
        public UserLoginDialog userLoginDialog;
        public UserRegistrationDialog userRegistrationDialog;

        /// <summary>
        /// Inside this class the names UnitUpgrade, TurretUpgrade, SpawnWeaponUpgrade,
        /// SkillWeaponUpgrade and ShipUpgrade refer to the nested icon classes below. The gameplay
        /// classes with the same names must be fully qualified here.
        /// </summary>
        [Header("Icon")]
        public UnitUpgrade unitUpgrade;
        public TurretUpgrade turretUpgrade;
        public SpawnWeaponUpgrade spawnWeaponUpgrade;
        public SkillWeaponUpgrade skillWeaponUpgrade;
        public ShipUpgrade shipUpgrade;

        [Header("Marker")]
        public RectTransform targetMarker;
        public ArrowMarker arrowMarker;

        [Header("Panel")]
        public UpgradeShipPanel upgradeShipPanel;
        public UpgradeShipLoadoutPanel upgradeShipLoadoutPanel;
        public UpgradeUnitPanel upgradeUnitPanel;
        public SellUpgradePanel sellUpgradePanel;

        [Header("Widget")]
        public TextNotificationWidget textNotificationWidget;
        public HudNotificationWidget hudNotificationWidget;
        public HelpNotificationWidget helpNotificationWidget;
        public HelpNotificationWidget leftArrowHelpNotificationWidget;
        public HelpNotificationWidget rightArrowHelpNotificationWidget;

        /// <summary>
        /// [Serializable] lets Unity serialize these plain classes' public fields and show them in
        /// the inspector; without it the icon groups would not appear there.
        /// </summary>
        [Serializable]
        public class UnitUpgrade
        {
            public Sprite energyAmount;
            public Sprite energyRecharge;
            public Sprite healthAmount;
            public Sprite turretRotation;
            public Sprite spawnWeaponLifespan;
            public Sprite armorAmount;
            public Sprite rangedWeaponDamage;
        }

        [Serializable]
        public class TurretUpgrade
        {
            public Sprite lightPlasmaBolt;
            public Sprite mediumPlasmaBolt;
            public Sprite heavyPlasmaBolt;
            public Sprite autoCannon;
            public Sprite phaser;
            public Sprite dualPhaser;
            public Sprite rocket;
        }

        [Serializable]
        public class SpawnWeaponUpgrade
        {
            public Sprite barrierShield;
        }

        [Serializable]
        public class SkillWeaponUpgrade
        {
            public Sprite emergencyRepair;
            public Sprite overloadReactor;
        }

        [Serializable]
        public class ShipUpgrade
        {
            public Sprite rhino;
            public Sprite wyrm;
            public Sprite echion;
            public Sprite predator;
        }
    }
}
