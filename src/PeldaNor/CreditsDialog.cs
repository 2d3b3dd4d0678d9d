/*
 * Credits panel that is shown by activating its GameObject and hidden again either through Hide or
 * by the back button, whose listener is attached once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
  public class CreditsDialog : MonoBehaviour
  {
    [Header("Component")]
    [SerializeField] Button backButton;

    #region MonoBehaviour Override

    void Awake()
    {
      backButton.onClick.AddListener(OnBackButtonClicked);
    }

    #endregion

    public void Show()
    {
      this.gameObject.SetActive(true);
    }

    public void Hide()
    {
      this.gameObject.SetActive(false);
    }

    #region UI Events

    private void OnBackButtonClicked()
    {
      Hide();
    }

    #endregion
  }
}
