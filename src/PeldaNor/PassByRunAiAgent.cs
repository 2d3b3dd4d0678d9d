/*
 * Sets the ship's forward z speed once at start and then does nothing, so the ship keeps that
 * speed; it subscribes to no events, so Stop has nothing to undo.
 */
namespace PeldaNor
{
    // Just move straight down.
    public class PassByRunAiAgent : AiAgent
    {
        private readonly float linearVelocity;
        
        public PassByRunAiAgent() : this(0.85f)
        {
        }
        
        public PassByRunAiAgent(float linearVelocity)
        {
            this.linearVelocity = linearVelocity;
        }
        
        public override void Start()
        {
            Run();
        }

        public override void Update()
        {
        }

        public override void Stop()
        {
        }
        
        private void Run()
        {
            Context.aiComponent.GetComponent<MovementComponent>().linearVelocity.z = linearVelocity;
        }
    }
}
