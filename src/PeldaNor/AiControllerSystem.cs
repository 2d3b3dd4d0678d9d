/*
 * Tracks registered AI and player components and drives one agent per AI component. When an AI
 * component registers, an agent is built by the factory, given a context holding the event bus,
 * its component and the first registered player (or null), and then started. Unregistering stops
 * and then destroys it, and each Update forwards to every agent. The player is captured only at AI
 * registration, so an AI registered before any player keeps a null player in its context.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class AiControllerSystem : SimpleSystem
    {
        private readonly HashSet<AiComponent> aiComponents;
        private readonly List<PlayerComponent> playerComponents;

        public AiControllerSystem()
        {
            aiComponents = new HashSet<AiComponent>();
            playerComponents = new List<PlayerComponent>();
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            ProcessComponents(
                () => InitializeAi(AddComponent(component, aiComponents)),
                () => AddComponent(component, playerComponents));
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            ProcessComponents(
                () => DestroyAi(RemoveComponent(component, aiComponents)),
                () => RemoveComponent(component, playerComponents));
        }

        private AiComponent InitializeAi(AiComponent aiComponent)
        {
            // Only a non-null result from AddComponent gets an agent; a null result is passed
            // through untouched.
            if (aiComponent != null)
            {   
                aiComponent.aiAgent = AiAgentFactory.CreateAiAgent(aiComponent);
                // Initialize comes before Start because the agents read Context (component,
                // player, bus) inside Start.
                aiComponent.aiAgent.Initialize(new AiContext
                {
                    systemEventBus = SystemEventBus,
                    aiComponent = aiComponent,
                    playerComponent = playerComponents.Count > 0 ? playerComponents[0] : null
                });

                aiComponent.aiAgent.Start();
            }

            return aiComponent;
        }

        private AiComponent DestroyAi(AiComponent aiComponent)
        {
            // Stop runs before Destroy so agents can unsubscribe from the event bus first.
            if (aiComponent != null && aiComponent.aiAgent != null)
            {
                aiComponent.aiAgent.Stop();
                aiComponent.aiAgent.Destroy();
            }
            
            return aiComponent;
        }

        public override void Update()
        {
            // Expects every AI component in the set to have received an agent when it registered.
            foreach (AiComponent aiComponent in aiComponents)
            {
                aiComponent.aiAgent.Update();
            }
        }
    }
}
