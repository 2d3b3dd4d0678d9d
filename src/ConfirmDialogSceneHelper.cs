/*
 * On start, opens the scene's confirm dialog with a fixed question and logs which of its two
 * callbacks fires.
 */
using PeldaNor;
using UnityEngine;

public class ConfirmDialogSceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<ConfirmDialog>().Show("Are you sure?", OnCofirm, OnCancel);
    }

    private void OnCofirm()
    {
        Debug.Log("Confirm");
    }
    
    private void OnCancel()
    {
        Debug.Log("Cancel");
    }
}
