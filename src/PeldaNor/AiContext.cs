namespace PeldaNor {
    /// <summary>
    /// What an agent works with: the bus, its own AI component and the player (null when no player
    /// was registered at the agent's start).
    /// </summary>
    public class AiContext {
        public SystemEventBus systemEventBus;
        public AiComponent aiComponent;
        public PlayerComponent playerComponent;
    }
}
