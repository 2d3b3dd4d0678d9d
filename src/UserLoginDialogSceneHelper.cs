/*
 * Shows the login dialog with a handler that logs the username and prints one asterisk per
 * password character.
 */
using PeldaNor;
using UnityEngine;

public class UserLoginDialogSceneHelper : MonoBehaviour
{

  private void Start()
  {
    FindObjectOfType<UserLoginDialog>().Show(OnLogin, null);
  }

  private void OnLogin(UserLoginDialog.InputData inputData)
  {
    Debug.Log("Username: " + inputData.username);
    // A null password is treated as empty.
    Debug.Log("Password: " + new string('*', (inputData.password ?? string.Empty).Length));
  }
}
