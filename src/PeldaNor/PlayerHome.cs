/*
 * Runs the home scene. It creates and updates the World like the other scene scripts, and shows a
 * display copy of the player's current ship. The copy is rebuilt whenever PlayerShipUpdatedEvent
 * fires. Each copy is placed, turned 180 degrees about y, scaled up, initialized, and has its
 * thrusters disabled.
 */
using UnityEngine;

namespace PeldaNor {
  public class PlayerHome : MonoBehaviour {
    private Ship playerShip;
    
    private void Awake() {
      Context.World = new World(Context.SystemEventBus);
      Context.GameEventBus.PlayerShipUpdatedEvent.Subscribe(OnPlayerShipUpdated);
    }

    private void OnDestroy() {
      Context.GameEventBus.PlayerShipUpdatedEvent.Unsubscribe(OnPlayerShipUpdated);
      Context.World.Destroy();
      Context.World = null;
    }

    private void Start() {
      Context.World.Start(SceneGameMode.Default(Context.AudioPrefabRepository.sciFiOpenLooping));
      InstantiatePlayerShip();
    }

    private void Update() {
      Context.World.Update();
    }

    /// <summary>
    /// Destroys any earlier copy first, so repeated updates never leave two ships. Both the prefab
    /// and the loadout come from the current progression.
    /// </summary>
    private void InstantiatePlayerShip() {
      if (playerShip != null) {
        Destroy(playerShip.gameObject);
      }
      playerShip = Instantiate(Context.MissionService.GetPlayerShip(Context.PlayerService.Session().GetPlayerProgression()));
      playerShip.loadout = Context.MissionService.GetPlayerShipLoadout(Context.PlayerService.Session().GetPlayerProgression());
      playerShip.transform.position = new Vector3(-0.1f, -0.15f, -0.3f);
      playerShip.transform.rotation = Quaternion.Euler(0, 180, 0);
      playerShip.transform.localScale = new Vector3(1.65f, 1.65f, 1.65f);
      UnitLogic.Initialize(playerShip);
      UnitLogic.DisableThrusters(playerShip);
    }

    private void OnPlayerShipUpdated(PlayerShipUpdatedEventData eventData) {
      InstantiatePlayerShip();
    }
  }
}
