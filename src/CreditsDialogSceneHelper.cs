using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test the credits dialog.
/// </summary>
public class CreditsDialogSceneHelper : MonoBehaviour
{
#region UNITY

    private void Start()
    {
        // Needs a CreditsDialog in the scene.
        FindObjectOfType<CreditsDialog>().Show();
    }

#endregion
}
