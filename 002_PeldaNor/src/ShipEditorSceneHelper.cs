/*
 * In Start, marks the first Ship in the scene as the player's by adding a PlayerComponent and a
 * FactionComponent set to the player faction.
 */
using PeldaNor;
using UnityEngine;

public class ShipEditorSceneHelper : MonoBehaviour
{
    private void Start()
    {
        Ship ship = FindObjectOfType<Ship>();
        ship.gameObject.AddComponent<PlayerComponent>();
        ship.gameObject.AddComponent<FactionComponent>().faction = Context.EntityPrefabRepository.faction.player;
    }
}
