/*
 * When a ClickableComponent is registered, its collider is made a trigger, moved to physics layer
 * 15 and given a ClickableSync that points back to the component. Components of any other type are
 * ignored.
 */
using UnityEngine;

namespace PeldaNor
{
    public class ClickableSystem : SimpleSystem
    {
        private static readonly int LAYER_CLICKABLE = 15;

        public override void OnComponentRegistered(SystemComponent component)
        {
            if (component is ClickableComponent clickableComponent)
            {
                InitializeClickableComponent(clickableComponent);
            }
        }

        private void InitializeClickableComponent(ClickableComponent clickableComponent)
        {
            clickableComponent.clickableCollider.isTrigger = true;
            clickableComponent.clickableCollider.gameObject.layer = LAYER_CLICKABLE;
            ClickableSync clickableSync = clickableComponent.clickableCollider.gameObject.AddComponent<ClickableSync>();
            clickableSync.Initialize(clickableComponent);
        }
    }
}
