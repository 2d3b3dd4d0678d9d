/*
 * On start, finds the scene's confirm dialog and shows a fixed question, logging "Confirm" or
 * "Cancel" depending on which callback the dialog invokes.
 */
using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test confirm dialogs.
/// </summary>
public class ConfirmDialogSceneHelper : MonoBehaviour
{
#region UNITY

    private void Start()
    {
        FindObjectOfType<ConfirmDialog>().Show("Are you sure?", OnCofirm, OnCancel);
    }

#endregion

#region PRIVATE_METHODS

    private void OnCofirm()
    {
        Debug.Log("Confirm");
    }

    private void OnCancel()
    {
        Debug.Log("Cancel");
    }

#endregion
}
