using System.Collections.Generic;
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug dropdown that swaps the player ship for one of the configured prefabs.
/// </summary>
public class SelectShipDropdown : MonoBehaviour
{
    [Header("Component")]
    [SerializeField]
    private Dropdown dropdown;

    [Header("Configuration")]
    [SerializeField]
    private Ship[] ships;

    private Ship instancedShip;

    private Faction faction;

    private void Awake()
    {
        // Subscribing in Awake catches the first player spawn, which fills the options.
        Context.SystemEventBus.PlayerSpawnedEvent.Subscribe(OnPlayerSpawned);
    }
    
    private void Start()
    {
        // Covers a ship already in the scene before any spawn event arrives.
        instancedShip = FindObjectOfType<Ship>();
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
        Ship ship = null;
        foreach (Ship candidate in ships)
        {
            if (candidate.gameObject.name.Equals(name))
            {
                ship = candidate;
                break;
            }
        }
        return ship;
    }

    private int GetIndexByShip(Ship ship)
    {
        int index = 0;
        for (int i = 0; i < dropdown.options.Count; i++)
        {
            Dropdown.OptionData option = dropdown.options[i];
            // StartsWith, not Equals, because an instantiated ship's name can carry a suffix after
            // the prefab name; with no match the first option is used.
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

    private void OnValueChanged(int selectedIndex)
    {
        // The ship of the last swap is looked up now: at that swap it was not spawned yet, and the
        // ship before it was still being destroyed.
        if (instancedShip == null)
        {
            instancedShip = FindObjectOfType<Ship>();
        }
        if (instancedShip != null)
        {
            DestroyInstancedShip();
        }

        // A fresh default configuration with only the player ship set; assigning it to the game
        // mode spawns that ship, which the next swap looks up.
        CombatGameModeConfiguration configuration = default(CombatGameModeConfiguration);
        configuration.PlayerSpawn.playerShip = GetShipByName(dropdown.options[selectedIndex].text);
        FindObjectOfType<GameMode>().Configuration = configuration;

        instancedShip = null;
    }

    private void OnPlayerSpawned(PlayerSpawnedEventData eventData)
    {
        dropdown.ClearOptions();

        foreach (Ship ship in ships)
        {
            AddOption(ship);
        }

        instancedShip = eventData.playerComponent.GetComponent<Ship>();
        // Set before the listener is added, so choosing the spawned ship's entry does not fire a
        // swap.
        dropdown.value = GetIndexByShip(instancedShip);

        dropdown.onValueChanged.AddListener(OnValueChanged);

        // Unsubscribes after the first spawn so later spawns neither rebuild the options nor add
        // the listener twice.
        Context.SystemEventBus.PlayerSpawnedEvent.Unsubscribe(OnPlayerSpawned);
    }
}
