/*
 * In Awake, makes the first Ship the player's, puts the scene's Turret into loadout slot 0,
 * initializes the ship and then destroys the Turret's own GameObject.
 */
using PeldaNor;
using UnityEngine;

public class TurretEditorSceneHelper : MonoBehaviour
{
    private void Awake()
    {
        Turret turret = FindObjectOfType<Turret>();
        Ship ship = FindObjectOfType<Ship>();
        ship.gameObject.AddComponent<PlayerComponent>();
        ship.gameObject.AddComponent<FactionComponent>().faction = Context.EntityPrefabRepository.faction.player;

        ship.loadout.turrets[0] = turret;
        UnitLogic.Initialize(ship);

        Destroy(turret.gameObject);
    }
}
