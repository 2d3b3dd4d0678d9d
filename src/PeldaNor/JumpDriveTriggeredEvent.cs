/*
 * Signals that the source JumpDrive was triggered.
 */
namespace PeldaNor
{
    public class JumpDriveTriggeredEvent : AbstractEvent<JumpDrive>
    {
        public JumpDriveTriggeredEvent(JumpDrive source) : base(source)
        {
        }
    }
}
