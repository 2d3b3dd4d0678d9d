/*
 * Signals that the source JumpDrive has fired.
 */
namespace PeldaNor
{
    public class JumpDriveFiredEvent : AbstractEvent<JumpDrive>
    {
        public JumpDriveFiredEvent(JumpDrive source) : base(source)
        {
        }
    }
}
