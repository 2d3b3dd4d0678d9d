/*
 * Subscribes to the registration dialog's register event and logs the username, the alias and the
 * password masked as asterisks.
 */
using PeldaNor;
using UnityEngine;

public class UserRegistrationDialogSceneHelper : MonoBehaviour
{

  private void Start()
  {
    FindObjectOfType<UserRegistrationDialog>().onRegisterSelected += OnRegisterSelected;
  }

  private void OnRegisterSelected(UserRegistrationDialog.InputData inputData)
  {
    Debug.Log("Username: " + inputData.username);
    // A null password is treated as empty, giving no asterisks.
    Debug.Log("Password: " + new string('*', (inputData.password ?? string.Empty).Length));
    Debug.Log("Alias: " + inputData.alias);
  }
}
