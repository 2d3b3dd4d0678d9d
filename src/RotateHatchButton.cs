/*
 * Each button click starts the rotation animation on the first HatchRotation found in the scene.
 */
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene script to test hatch rotation animation.
/// </summary>
public class RotateHatchButton : MonoBehaviour
{
#region INSPECTOR

    [Header("Component")]
    [SerializeField]
    private Button button;

#endregion

#region UNITY

    private void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);
    }

#endregion

#region PRIVATE_METHODS

    private void OnButtonClicked()
    {
        // Looked up on every click rather than cached.
        FindObjectOfType<HatchRotation>().StartRotation();
    }

#endregion
}
