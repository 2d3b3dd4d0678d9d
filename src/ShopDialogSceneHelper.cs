/*
 * Shows the first ShopDialog in the scene when the scene starts.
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
