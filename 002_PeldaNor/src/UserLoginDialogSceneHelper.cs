/*
 * Shows the scene's UserLoginDialog with OnLogin as the first callback and null as the second.
 */
using PeldaNor;
using UnityEngine;

public class UserLoginDialogSceneHelper : MonoBehaviour
{
    private void Start()
    {
        UserLoginDialog dialog = FindObjectOfType<UserLoginDialog>();
        dialog.Show(OnLogin, null);
    }

    private void OnLogin(UserLoginDialog.InputData inputData)
    {
        Debug.Log($"Username: {inputData.username}");
        // Logs one asterisk per password character, or none for a null password, so the password
        // text is never logged.
        Debug.Log($"Password: {new string('*', inputData.password?.Length ?? 0)}");
    }
}
