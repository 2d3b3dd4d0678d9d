/*
 * Each click of the wired button spawns a copy of the missile prefab, moves it back, gives it a
 * forward speed, points it at the configured target and tags it with the player faction.
 */
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene script to manually fire a missile.
/// </summary>
public class FireMissileButton : MonoBehaviour
{
#region INSPECTOR

    [Header("Component")] [SerializeField] private Button button;
    [Header("Configuration")] [SerializeField] private GameObject target;
    [SerializeField] private Missile missile;

#endregion

#region UNITY

    private void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);
    }

#endregion

#region PRIVATE_METHODS

    private void OnButtonClicked()
    {
        // Instantiate missile prefab
        var clone = Instantiate(missile);
        // Translate works in the clone's local space by default, so this places it three units
        // back along its own z axis.
        clone.transform.Translate(0, 0, -3);

        // Set velocity
        clone.movementComponent.linearVelocity.z = 1.5f;

        // Set target
        clone.GetComponent<RotateToComponent>().targetEntity = target;

        // Set faction
        var faction = clone.gameObject.AddComponent<FactionComponent>();
        faction.faction = Context.EntityPrefabRepository.faction.player;
    }

#endregion
}
