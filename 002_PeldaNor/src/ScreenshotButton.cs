/*
 * A button click asks the scene's icon generator to generate an icon.
 */
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Temporal script to generate icon.
/// </summary>
public class ScreenshotButton : MonoBehaviour
{
#region INSPECTOR

    [Header("Component")]
    [SerializeField]
    private Button button;

#endregion

#region FIELDS

    private IconGenerator iconGenerator;

#endregion

#region UNITY

    private void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);
    }

    private void Start()
    {
        // The generator is found once here and reused on every click, so it must already be in the
        // scene when Start runs.
        iconGenerator = FindObjectOfType<IconGenerator>();
    }

#endregion

#region PRIVATE_METHODS

    private void OnButtonClicked()
    {
        iconGenerator.Generate();
    }

#endregion
}
