/*
 * AiComponent carrying a PassByRunAiConfiguration; it adds no logic of its own.
 */
namespace PeldaNor {
    public class PassByRunAiComponent : AiComponent {
        public PassByRunAiConfiguration aiConfiguration;
    }
}
