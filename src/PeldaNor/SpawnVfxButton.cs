/*
 * Each click instantiates the configured vfx prefab at the world origin with no rotation. This
 * code keeps no reference to the copies it creates.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class SpawnVfxButton : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField] private Button button;
        [Header("Configuration")]
        [SerializeField] private GameObject vfx;

        void Awake()
        {
            button.onClick.AddListener(OnButtonClicked);
        }

        void OnButtonClicked()
        {
            Instantiate(vfx, new Vector3(0,0,0), Quaternion.Euler(0,0,0));
        }
    }
}
