/*
 * AiComponent carrying a SideAttackSwitchAiConfiguration; it adds no logic of its own.
 */
namespace PeldaNor {
    public class SideAttackSwitchAiComponent : AiComponent {
        public SideAttackSwitchAiConfiguration aiConfiguration;
    }
}
