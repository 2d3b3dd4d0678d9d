/*
 * Makes the scene's Ship a player ship armed with the scene's Turret, initializes it, and then
 * destroys the turret's object.
 */
using PeldaNor;
using UnityEngine;

public class TurretEditorSceneHelper : MonoBehaviour
{

  private void Awake()
  {
    Turret turret = FindObjectOfType<Turret>();
    Ship player = FindObjectOfType<Ship>();

    player.gameObject.AddComponent<PlayerComponent>();
    player.gameObject.AddComponent<FactionComponent>().faction = Context.EntityPrefabRepository.faction.player;

    player.loadout.turrets[0] = turret;

    UnitLogic.Initialize(player);

    // The turret is destroyed only after Initialize has run with it in turrets[0].
    Destroy(turret.gameObject);
  }

}
