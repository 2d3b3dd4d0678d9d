/*
 * Makes a button click run the scene's icon generator, then logs once Generate returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotButton : MonoBehaviour
{
    [Header("Component")]
    [SerializeField] private Button button = null;

    private IconGenerator iconGenerator = null;

    private void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);
    }

    private void Start()
    {
        // Looked up in Start, so an IconGenerator must already be in the scene at that point.
        iconGenerator = FindObjectOfType<IconGenerator>();
    }

    private void OnButtonClicked()
    {
        iconGenerator.Generate();
        Debug.Log("Icon generated.");
    }
}
