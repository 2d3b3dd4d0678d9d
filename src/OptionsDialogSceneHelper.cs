using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test the options dialog.
/// </summary>
public class OptionsDialogSceneHelper : MonoBehaviour
{
#region UNITY

    private void Start()
    {
        // Needs an OptionsDialog in the scene.
        FindObjectOfType<OptionsDialog>().Show();
    }

#endregion
}
