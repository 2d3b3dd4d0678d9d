using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene script to manually fire a weapon.
/// </summary>
public class FireWeaponButton : MonoBehaviour
{
#region INSPECTOR

    [Header("Component")]
    [SerializeField]
    private Button button;

#endregion

#region UNITY

    /// <summary>
    /// Runs in Awake, so the ship is set up before other Start methods run.
    /// </summary>
    private void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);

        //
        // Search for the SceneHelper game objects
        //
        var weapon = FindObjectOfType<RangedWeapon>();
        var ship = FindObjectOfType<Ship>();

        //
        // Configure ship components
        //
        ship.gameObject.AddComponent<PlayerComponent>();
        var faction = ship.gameObject.AddComponent<FactionComponent>();
        faction.faction = Context.EntityPrefabRepository.faction.player;

        //
        // Configure ship with a new weapon
        //
        ship.loadout.rangedWeapons[0] = weapon;
        UnitLogic.Initialize(ship);

        //
        // Destroy scene game objects
        //
        Destroy(weapon.gameObject);
    }

#endregion

#region PRIVATE_METHODS

    private void OnButtonClicked()
    {
        // Fires the first RangedWeapon found, which after setup should be the ship's own.
        WeaponLogic.TriggerRangedWeapon(Context.SystemEventBus, FindObjectOfType<RangedWeapon>());
    }

#endregion
}
