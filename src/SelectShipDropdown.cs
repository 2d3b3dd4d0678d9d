/*
 * Lets the user swap the player ship at runtime from a dropdown of configured ship prefabs. It
 * waits for the first player spawn event, fills the dropdown from ships, adopts the ship found in
 * the scene and its faction, and selects its entry. Only then does it listen for changes. Each
 * later selection destroys the current ship and spawns the chosen prefab as the player.
 */
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

public class SelectShipDropdown : MonoBehaviour
{
    [Header("Component")]
    [SerializeField] private Dropdown dropdown = null;

    [Header("Configuration")]
    [SerializeField] private Ship[] ships = null;

    private Ship instancedShip;
    private Faction faction;
    
    private void Start()
    {
        Context.SystemEventBus.PlayerSpawnedEvent.Subscribe(OnPlayerSpawned);
    }

    private void AddOption(Ship ship)
    {
        dropdown.AddOptions(new List<Dropdown.OptionData>
        {
            new Dropdown.OptionData(ship.gameObject.name)
        });
    }

    private Ship GetShipByName(string name)
    {
        Ship match = null;
        foreach (var ship in ships)
        {
            if (ship.gameObject.name.Equals(name))
            {
                match = ship;
                break;
            }
        }
        return match;
    }

    private int GetIndexByShip(Ship ship)
    {
        int index = 0;
        for (int i = 0; i < dropdown.options.Count; i++)
        {
            var option = dropdown.options[i];
            // StartsWith lets a scene instance named like X(Clone) match its prefab's option; with
            // no match the first entry, index 0, stays selected.
            if (ship.gameObject.name.StartsWith(option.text))
            {
                index = i;
                break;
            }
        }
        return index;
    }

    private void DestroyInstancedShip()
    {
        Destroy(instancedShip.gameObject);
    }

    private void InstantiateNewShip(Ship ship, Faction faction)
    {
        instancedShip = Instantiate(ship);
        var playerComponent = instancedShip.gameObject.AddComponent<PlayerComponent>();
        instancedShip.gameObject.AddComponent<FactionComponent>().faction = faction;
        Context.SystemEventBus.PlayerSpawnedEvent.Invoke(new PlayerSpawnedEventData
        {
            playerComponent = playerComponent
        });

    }
    
    private void OnValueChanged(int selectedIndex)
    {
        if (instancedShip != null)
        {
            DestroyInstancedShip();
        }
        InstantiateNewShip(GetShipByName(dropdown.options[selectedIndex].text), faction);
    }
    
    private void OnPlayerSpawned(PlayerSpawnedEventData eventData)
    {
        dropdown.ClearOptions();
        foreach (var ship in ships)
        {
            AddOption(ship);
        }
        instancedShip = FindObjectOfType<Ship>();
        faction = instancedShip.GetComponent<FactionComponent>().faction;
        // The value is set before the listener is added, so this initial selection does not
        // respawn the ship.
        dropdown.value = GetIndexByShip(instancedShip);
        dropdown.onValueChanged.AddListener(OnValueChanged);
        // Unsubscribing here also keeps this handler from reacting to the spawn events that
        // InstantiateNewShip raises itself.
        Context.SystemEventBus.PlayerSpawnedEvent.Unsubscribe(OnPlayerSpawned);
    }
}
