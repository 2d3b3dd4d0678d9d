/*
 * Wires a UI button so each click finds the first Ship in the scene and calls Trigger on its
 * JumpDrive component. With no Ship present the click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class ActivateJumpDriveButton : MonoBehaviour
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
                ship.GetComponent<JumpDrive>().Trigger();
            }
        }
    }
}
