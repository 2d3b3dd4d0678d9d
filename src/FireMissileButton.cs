/*
 * On each click, spawns a copy of the configured missile, moves it back three units on z, and
 * gives it forward speed, a rotate-to target and the player faction.
 */
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

public class FireMissileButton : MonoBehaviour
{
    [Header("Component")]
    [SerializeField] private Button button = null;

    [Header("Configuration")]
    [SerializeField] private GameObject target = null;
    [SerializeField] private Missile missile = null;

    private void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        var clone = Instantiate(missile);
        // Translate without a space argument moves the clone in its own local space.
        clone.transform.Translate(0, 0, -3.0f);
        clone.movementComponent.linearVelocity.z = 1.5f;
        clone.GetComponent<RotateToComponent>().targetEntity = target;
        clone.gameObject.AddComponent<FactionComponent>().faction = Context.EntityPrefabRepository.faction.player;
    }
}
