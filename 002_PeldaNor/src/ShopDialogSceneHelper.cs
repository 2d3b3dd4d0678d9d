/*
 * Opens the scene's ShopDialog in Start by calling Show without arguments.
 */
using PeldaNor;
using UnityEngine;

public class ShopDialogSceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<ShopDialog>().Show();
    }
}
