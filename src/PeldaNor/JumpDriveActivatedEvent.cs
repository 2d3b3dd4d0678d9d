/*
 * Signals that the source JumpDrive was activated.
 */
namespace PeldaNor
{
    public class JumpDriveActivatedEvent : AbstractEvent<JumpDrive>
    {
        public JumpDriveActivatedEvent(JumpDrive source) : base(source)
        {
        }
    }
}
