/*
 * Code entry panel. The validate button passes the typed text to the code service and closes the
 * panel only when that service accepts the code, while the back button always closes it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
  public class EnterCodeDialog : MonoBehaviour
  {
    [Header("Component")]
    [SerializeField] InputField codeValue;
    [SerializeField] Button validateButton;
    [SerializeField] Button backButton;

    private Mission mission;

    #region MonoBehaviour Override

    void Awake()
    {
      validateButton.onClick.AddListener(OnValidateButtonClicked);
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

    private void OnValidateButtonClicked()
    {
      // A rejected code leaves the dialog open, so the player can edit the text and try again.
      if (Context.CodeService.EnterCode(codeValue.text))
        Hide();
    }

    private void OnBackButtonClicked()
    {
      Hide();
    }

    #endregion
  }
}
