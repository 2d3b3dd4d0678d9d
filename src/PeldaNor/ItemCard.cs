/*
 * Fills a UI card from an ICard source, where each part decides whether its own panel is shown. A
 * null or empty title hides the name panel, otherwise it is shown upper-cased; a null sprite hides
 * the icon panel; a null or empty description list hides the description panel. Show needs a
 * non-null card, since every setter calls its methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class ItemCard : MonoBehaviour
    {
        /// <summary>
        /// Panel and label references come from the Inspector; each panel is toggled as a whole and
        /// its child element filled.
        /// </summary>
        [Header("Component")]
        [SerializeField] private RectTransform namePanel = null;
        [SerializeField] private Text nameLabel = null;
        [SerializeField] private RectTransform iconPanel = null;
        [SerializeField] private Image iconImage = null;
        [SerializeField] private RectTransform descriptionPanel = null;
        [SerializeField] private Text descriptionLabel = null;

        public void Show(ICard card)
        {
            SetName(card);
            SetIcon(card);
            SetDescription(card);
        }

        private void SetName(ICard card)
        {
            if (!string.IsNullOrEmpty(card.CardTitle()))
            {
                namePanel.gameObject.SetActive(true);
                nameLabel.text = card.CardTitle().ToUpper();
            }
            else
            {
                namePanel.gameObject.SetActive(false);
            }
        }

        private void SetIcon(ICard card)
        {
            if (card.CardIcon() != null)
            {
                iconPanel.gameObject.SetActive(true);
                iconImage.sprite = card.CardIcon();
            }
            else
            {
                iconPanel.gameObject.SetActive(false);
            }
        }

        private void SetDescription(ICard card)
        {
            if (card.CardDescription() != null && card.CardDescription().Count > 0)
            {
                descriptionPanel.gameObject.SetActive(true);
                // Each entry becomes its own line, e.g. ["Fast", "Armored"] shows as "Fast" above
                // "Armored".
                descriptionLabel.text = string.Join("\n", card.CardDescription());
            }
            else
            {
                descriptionPanel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Content source for ItemCard; a null or empty return value hides the matching panel.
    /// </summary>
    public interface ICard
    {
        string CardTitle();
        Sprite CardIcon();
        List<string> CardDescription();
    }
}
