/*
 * Displays the string LocalizationUtils.LocalizeOrKey returns for a key, upper-cased, on one
 * serialized Text label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    public class ArrowMarker : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        Text textLabel = default;

        public void Show(string textKey) {
            textLabel.text = LocalizationUtils.LocalizeOrKey(textKey).ToUpper();
        }

    }
}
