/*
 * An AiComponent that carries an AttackRunAiConfiguration, set in the inspector.
 */
namespace PeldaNor {
    public class AttackRunAiComponent : AiComponent {
        public AttackRunAiConfiguration aiConfiguration;
    }
}
