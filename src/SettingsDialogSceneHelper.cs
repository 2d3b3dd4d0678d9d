/*
 * On start, opens the first settings dialog found in the scene.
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
