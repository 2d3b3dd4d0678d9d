/*
 * Opens the scene's SettingsDialog in Start by calling Show without arguments.
 */
using PeldaNor;
using UnityEngine;

public class SettingsDialogSceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<SettingsDialog>().Show();
    }
}
