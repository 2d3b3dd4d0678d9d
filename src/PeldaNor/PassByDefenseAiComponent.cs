/*
 * AiComponent carrying a PassByDefenseAiConfiguration; it adds no logic of its own.
 */
namespace PeldaNor {
    public class PassByDefenseAiComponent : AiComponent {
        public PassByDefenseAiConfiguration aiConfiguration;
    }
}
