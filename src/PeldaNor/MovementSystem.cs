/*
 * Moves and turns each registered movement component every frame by its linear and angular
 * velocities multiplied by Time.deltaTime, so both velocities are per second.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class MovementSystem : SimpleSystem
    {
        private readonly HashSet<MovementComponent> movementComponents;

        public MovementSystem()
        {
            movementComponents = new HashSet<MovementComponent>();
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            AddComponent(component, movementComponents);
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent(component, movementComponents);
        }

        public override void Update()
        {
            foreach (MovementComponent movementComponent in movementComponents)
            {
                Translate(movementComponent);
                Rotate(movementComponent);
            }
        }

        private void Translate(MovementComponent movementComponent)
        {
            // With ignoreForwardVector set, the velocity is added in world space; otherwise
            // Transform.Translate applies it in the object's local space, so the movement follows
            // the object's facing.
            if (movementComponent.ignoreForwardVector)
            {
                movementComponent.transform.position += movementComponent.linearVelocity * Time.deltaTime;
            }
            else
            {
                movementComponent.transform.Translate(movementComponent.linearVelocity * Time.deltaTime);
            }
        }

        private void Rotate(MovementComponent movementComponent)
        {
            // Rotation runs after translation, so this frame's move uses the facing from before
            // this frame's turn. Angular velocity is in Euler degrees per second.
            movementComponent.transform.Rotate(movementComponent.angularVelocity * Time.deltaTime);
        }
    }
}
