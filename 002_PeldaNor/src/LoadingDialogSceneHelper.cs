using System.Collections;
using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test loading dialog.
/// </summary>
public class LoadingDialogSceneHelper : MonoBehaviour
{
#region INSPECTOR

    [Header("Configuration")]
    [Range(0.0f, 1.0f)]
    [SerializeField]
    private float amount = 0.01f;
    /// <summary>
    /// Seconds between steps; the defaults give about 100 steps of roughly 0.033 seconds for a full
    /// bar.
    /// </summary>
    [SerializeField] private float frequency = 0.033f;

#endregion

#region FIELDS

    private LoadingDialog loadingDialog;

#endregion

#region UNITY

    private void Start()
    {
        loadingDialog = FindObjectOfType<LoadingDialog>();
        // The loop never ends and stops only when this object is disabled or destroyed.
        StartCoroutine(UpdateProgress());
    }

#endregion

#region PRIVATE_METHODS

    private IEnumerator UpdateProgress()
    {
        while (true)
        {
            yield return new WaitForSeconds(frequency);

            // Simulate progress bar by incrementing itself
            var progress = loadingDialog.GetProgress();

            // Start over between a full cycle
            if (progress >= 1.0f)
            {
                progress = 0.0f;
            }

            // Increment progress bar
            progress += amount;

            // Set new value
            loadingDialog.SetProgress(progress);
        }
        // ReSharper disable once IteratorNeverReturns
    }

#endregion
}
