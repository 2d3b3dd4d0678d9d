/*
 * Hooks a UI button so that a click finds a Ship and reports a collision between it and a newly
 * created object whose DamageComponent carries 10000 damage. The ship is therefore destroyed
 * through whatever handles collision events on the system event bus.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PeldaNor
{
    public class DestroyPlayerShipButton : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField]
        private Button button;

        void Awake()
        {
            this.button.onClick.AddListener(OnButtonClicked);
        }

        private void OnButtonClicked()
        {
            //Kill Player Ship
            Ship playerShip = FindObjectOfType<Ship>();

            if (playerShip != null)
            {
                // The object exists only to be the damaging side of the collision event.
                GameObject damageGameObject = new GameObject();

                var damageComponent = damageGameObject.AddComponent<DamageComponent>();
                damageComponent.damage = 10000;

                // The collision point is fixed at the world origin, not at the ship.
                Context.SystemEventBus.CollisionEvent.Invoke(new CollisionEventData
                {
                    collisionPoint = Vector3.zero,
                    gameObjectA = damageGameObject,
                    gameObjectB = playerShip.gameObject
                });
            }

        }

    }
}
