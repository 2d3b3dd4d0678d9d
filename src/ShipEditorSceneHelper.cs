/*
 * On start, makes the first ship found in the scene the player's by adding a player component and
 * a player faction component.
 */
using PeldaNor;
using UnityEngine;

public class ShipEditorSceneHelper : MonoBehaviour
{
    private void Start()
    {
        var ship = FindObjectOfType<Ship>();
        ship.gameObject.AddComponent<PlayerComponent>();
        ship.gameObject.AddComponent<FactionComponent>().faction = Context.EntityPrefabRepository.faction.player;
    }
}
