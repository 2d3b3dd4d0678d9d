/*
 * Subscribes to the scene's UserRegistrationDialog register event and logs the submitted username,
 * a masked password and the alias.
 */
using PeldaNor;
using UnityEngine;

public class UserRegistrationDialogSceneHelper : MonoBehaviour
{
    private void Start()
    {
        UserRegistrationDialog dialog = FindObjectOfType<UserRegistrationDialog>();
        dialog.onRegisterSelected += OnRegisterSelected;
    }

    private void OnRegisterSelected(UserRegistrationDialog.InputData inputData)
    {
        Debug.Log($"Username: {inputData.username}");
        // A null password logs as zero asterisks.
        Debug.Log($"Password: {new string('*', inputData.password?.Length ?? 0)}");
        Debug.Log($"Alias: {inputData.alias}");
    }
}
