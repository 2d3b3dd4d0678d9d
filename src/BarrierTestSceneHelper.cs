/*
 * On start, gives the first Barrier found in the scene a faction component set to the player
 * faction.
 */
using PeldaNor;
using UnityEngine;

public class BarrierTestSceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<Barrier>().gameObject.AddComponent<FactionComponent>().faction = Context.EntityPrefabRepository.faction.player;
    }
}
