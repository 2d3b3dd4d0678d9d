/*
 * Makes a UI button deal a fixed 10000 damage to the first Ship in the scene through its Health. A
 * new GameObject carrying Collision and DamageOnCollision components is passed as the damage
 * source. Nothing happens when no Ship exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class DestroyPlayerShipButton : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField]
        private Button button;

        private void Awake()
        {
            button.onClick.AddListener(OnButtonClicked);
        }

        private void OnButtonClicked()
        {
            Ship ship = FindObjectOfType<Ship>();
            if (ship != null)
            {
                GameObject damageGameObject = new GameObject();
                damageGameObject.AddComponent<Collision>();
                DamageOnCollision damageOnCollision = damageGameObject.AddComponent<DamageOnCollision>();
                damageOnCollision.damage = 10000;
                ship.GetComponent<Health>().Damage(10000, Vector3.zero, damageOnCollision);
            }
        }
    }
}
