/*
 * Shows one product row in the premium shop: its name, price and a freshly built description
 * label. When its buy button is clicked it raises onPremiumProductSelected with the stored product
 * id. The owning dialog fills the row through SetValue and locks or unlocks it through CanBuy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class PremiumShopDialogEntry : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField]
        private Text nameLabel;
        [SerializeField]
        private RectTransform descriptionPanel;
        [SerializeField]
        private Button buyButton;
        [SerializeField]
        private Text buyButtonLabel;
        [Header("Configuration")]
        [SerializeField]
        private Text descriptionLabel;
        [SerializeField]
        private Sprite enabledButtonSprite;
        [SerializeField]
        private Sprite disabledButtonSprite;

        private string productId;

        /// <summary>
        /// Starts with an empty delegate, so raising it with no subscribers does nothing instead of
        /// throwing.
        /// </summary>
        public event Action<string> onPremiumProductSelected = delegate { };

        private void Awake()
        {
            buyButton.onClick.AddListener(OnBuyButtonClicked);
        }

        /// <summary>
        /// Every call re-enables buying. A caller that needs a locked button must call
        /// CanBuy(false) after this.
        /// </summary>
        public void SetValue(string productId, string title, string description, string price)
        {
            this.productId = productId;
            nameLabel.text = title;
            buyButtonLabel.text = price;

            SetDescription(description);
            CanBuy(true);
        }

        public void CanBuy(bool canBuy)
        {
            if (canBuy)
            {
                buyButton.image.sprite = enabledButtonSprite;
                buyButton.interactable = true;
            }
            else
            {
                buyButton.image.sprite = disabledButtonSprite;
                buyButton.interactable = false;
            }
        }

        /// <summary>
        /// Clears the panel's children and instantiates a new copy of the descriptionLabel
        /// template, so repeated SetValue calls do not stack labels.
        /// </summary>
        private void SetDescription(string description)
        {
            GameUtils.ClearChildren(descriptionPanel.gameObject);

            Text instancedDescriptionLabel = Instantiate(descriptionLabel, descriptionPanel.transform, false);
            instancedDescriptionLabel.text = description;
        }

        private void OnBuyButtonClicked()
        {
            // Sends whatever id the last SetValue stored.
            onPremiumProductSelected(productId);
        }
    }
}
