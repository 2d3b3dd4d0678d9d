/*
 * Sits on a clickable collider's GameObject and holds the ClickableComponent it was set up for, so
 * a hit on that collider can be mapped back to the component.
 */
using UnityEngine;

namespace PeldaNor
{
    public class ClickableSync : MonoBehaviour
    {
        private ClickableComponent clickableComponent;

        public void Initialize(ClickableComponent clickableComponent)
        {
            this.clickableComponent = clickableComponent;
        }

        public ClickableComponent GetClickableComponent()
        {
            return clickableComponent;
        }
    }
}
