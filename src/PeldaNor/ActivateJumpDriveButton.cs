/*
 * Hooks a UI button so that a click finds a Ship in the scene and publishes a jump-drive-triggered
 * event carrying that ship's JumpDriveComponent on the shared system event bus.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PeldaNor
{
    public class ActivateJumpDriveButton : MonoBehaviour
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
            // FindObjectOfType returns one active Ship or null; when no ship exists, the click
            // publishes nothing.
            var ship = FindObjectOfType<Ship>();

            if (ship != null)
            {
                var newJumpDriveTriggeredEventData = new JumpDriveTriggeredEventData
                {
                    jumpDriveComponent = ship.GetComponent <JumpDriveComponent>()
                };

                Context.SystemEventBus.JumpDriveTriggeredEvent.Invoke(newJumpDriveTriggeredEventData);
            }

        }

    }
}
