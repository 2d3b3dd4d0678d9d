/*
 * On start, wraps the Inspector's title, icon and description lines in a minimal card item and
 * shows it on the scene's item card, so card layout can be tried with any content.
 */
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test item cards.
/// </summary>
public class ItemCardSceneHelper : MonoBehaviour
{
#region PRIVATE_TYPES

    /// <summary>
    /// Implements ICard by returning its three properties as stored, with no defaults; a null
    /// description stays null.
    /// </summary>
    private class TestItem : ICard
    {
        public string Name { get; set; }

        public Sprite Icon { get; set; }

        public List<string> Description { get; set; }

        public string CardTitle()
        {
            return Name;
        }

        public Sprite CardIcon()
        {
            return Icon;
        }

        public List<string> CardDescription()
        {
            return Description;
        }
    }

#endregion

#region INSPECTOR

    [Header("Configuration")] [SerializeField]
    private string title;
    [SerializeField] private Sprite icon;
    [SerializeField] private List<string> description;

#endregion

#region UNITY

    private void Start()
    {
        // Create test item
        var item = new TestItem
                   {
                       Name = title,
                       Icon = icon,
                       Description = description
                   };

        // Find item card
        var card = FindObjectOfType<ItemCard>();

        // Show item
        card.Show(item);
    }

#endregion
}
