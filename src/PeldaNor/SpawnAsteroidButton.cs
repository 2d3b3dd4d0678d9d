/*
 * Each click spawns the configured asteroid prefab at spawnPosition with no rotation, tags it with
 * the environment faction and gives it spawnVelocity.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class SpawnAsteroidButton : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField] private Button button;
        [Header("Configuration")]
        [SerializeField] private Asteroid asteroid;
        [SerializeField] private Vector3 spawnPosition = new Vector3(-5,0,0);
        [SerializeField] private Vector3 spawnVelocity = new Vector3(0,0,0);

        void Awake()
        {
            button.onClick.AddListener(OnButtonClicked);
        }

        void OnButtonClicked()
        {
            Asteroid asterod = Instantiate(asteroid, spawnPosition, Quaternion.Euler(0,0,0));
            // A new FactionComponent is added to each spawned asteroid and set to the environment
            // faction.
            asterod.gameObject.AddComponent<FactionComponent>().faction = Context.EntityPrefabRepository.faction.environment;

            // The velocity is set on the movement component after spawning and is (0,0,0) by
            // default.
            asterod.GetMovementComponent().linearVelocity = spawnVelocity;
        }
    }
}
