/*
 * Opens one options dialog, created hidden under the parent Canvas at Awake, and pauses the game
 * by setting Time.timeScale to 0 while it is open.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    public class OptionsButton : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        Button button = default;

        [SerializeField]
        OptionsDialog optionsDialog = default;

        OptionsDialog optionsDialogInstance;

        void Awake() {
            button.onClick.AddListener(OnButtonClicked);
            optionsDialogInstance = Instantiate(optionsDialog, GetComponentInParent<Canvas>().transform, false);
            optionsDialogInstance.gameObject.SetActive(false);
            optionsDialogInstance.onDialogClosed.AddListener(OnOptionsDialogClosed);
        }

        void OnButtonClicked() {
            // Unpausing depends on the dialog raising onDialogClosed, whose handler sets the scale
            // back to 1.
            Time.timeScale = 0;
            optionsDialogInstance.Show();
        }

        void OnOptionsDialogClosed() {
            Time.timeScale = 1;
        }

    }
}
