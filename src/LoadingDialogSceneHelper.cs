/*
 * Animates the scene's loading dialog by raising its progress by amount every frequency seconds,
 * wrapping round after it reaches 1.
 */
using System.Collections;
using PeldaNor;
using UnityEngine;

public class LoadingDialogSceneHelper : MonoBehaviour
{
    [Header("Configuration")]
    [Range(0, 1)]
    [SerializeField] private float amount = 0.01f;
    [SerializeField] private float frequency = 0.033f;
    
    private LoadingDialog loadingDialog = null;

    private void Start()
    {
        loadingDialog = FindObjectOfType<LoadingDialog>();
        StartCoroutine(UpdateProgress());
    }

    private IEnumerator UpdateProgress()
    {
        while (true)
        {
            yield return new WaitForSeconds(frequency);
            float progress = loadingDialog.GetProgress();
            // The wrap happens before adding, so once progress is at or above 1 it restarts at
            // amount, for example 0.01, and the bar loops forever.
            if (progress >= 1)
            {
                progress = 0;
            }
            progress += amount;
            loadingDialog.SetProgress(progress);
        }
    }
}
