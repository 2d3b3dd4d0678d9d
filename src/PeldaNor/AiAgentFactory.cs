/*
 * Maps an AI component to a matching agent. CreateAiAgent tests the component's runtime type in a
 * fixed order and passes it to a private builder, which copies that component's aiConfiguration
 * values into the agent's constructor. Only the four listed component types produce an agent. Any
 * other type, or null, falls through every check and returns null, so callers must handle a null
 * result. The factory holds no state.
 */
using UnityEngine;

namespace PeldaNor
{
    public static class AiAgentFactory
    {
        public static AiAgent CreateAiAgent(AiComponent aiComponent)
        {
            AiAgent aiAgent = null;

            // Each 'is' test also matches subclasses, and the first matching branch wins, so the
            // order of these checks decides which builder a derived type reaches.
            if (aiComponent is AttackRunAiComponent)
            {
                aiAgent = CreateAttackRunAiAgent((AttackRunAiComponent) aiComponent);
            }
            else if (aiComponent is PassByDefenseAiComponent)
            {
                aiAgent = CreatePassByDefenseAiAgent((PassByDefenseAiComponent) aiComponent);
            }
            else if (aiComponent is PassByRunAiComponent)
            {
                aiAgent = CreatePassByRunAiAgent((PassByRunAiComponent) aiComponent);
            }
            else if (aiComponent is SideAttackSwitchAiComponent)
            {
                aiAgent = CreateSideAttackSwitchAiAgent((SideAttackSwitchAiComponent) aiComponent);
            }

            return aiAgent;
        }

        private static AiAgent CreateAttackRunAiAgent(AttackRunAiComponent aiComponent)
        {
            // The six values are passed by position, so their order here must follow the order of
            // the AttackRunAiAgent constructor's parameters.
            return new AttackRunAiAgent(
                    aiComponent.aiConfiguration.distanceToAttack,
                    aiComponent.aiConfiguration.angleToRotate,
                    aiComponent.aiConfiguration.roundsToFire,
                    aiComponent.aiConfiguration.attackLinearVelocity,
                    aiComponent.aiConfiguration.escapeLinearVelocity,
                    aiComponent.aiConfiguration.angularVelocity);
        }

        private static AiAgent CreatePassByDefenseAiAgent(PassByDefenseAiComponent aiComponent)
        {
            // This builder also passes its values by position and follows the constructor's
            // parameter order.
            return new PassByDefenseAiAgent(
                    aiComponent.aiConfiguration.linearVelocity,
                    aiComponent.aiConfiguration.timeToAttack,
                    aiComponent.aiConfiguration.attackDuration,
                    aiComponent.aiConfiguration.shotsPerBurst,
                    aiComponent.aiConfiguration.waitBetweenBursts);
        }

        private static AiAgent CreatePassByRunAiAgent(PassByRunAiComponent aiComponent)
        {
            return new PassByRunAiAgent(aiComponent.aiConfiguration.linearVelocity);
        }

        private static AiAgent CreateSideAttackSwitchAiAgent(SideAttackSwitchAiComponent aiComponent)
        {
            return new SideAttackSwitchAiAgent(
                    aiComponent.aiConfiguration.linearSpeed,
                    aiComponent.aiConfiguration.attackDuration,
                    aiComponent.aiConfiguration.useShield);
        }
    }
}
