using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test barriers.
/// </summary>
public class BarrierTestSceneHelper : MonoBehaviour
{
#region UNITY

    private void Start()
    {
        // Gives the first barrier found a player faction, so faction-based logic has something to
        // work on during the test.
        var faction = FindObjectOfType<Barrier>().gameObject.AddComponent<FactionComponent>();
        faction.faction = Context.EntityPrefabRepository.faction.player;
    }

#endregion
}
