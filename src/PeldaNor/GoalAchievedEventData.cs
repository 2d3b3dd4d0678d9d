/*
 * Empty payload; raising the event is itself the signal.
 */
namespace PeldaNor
{
    public class GoalAchievedEventData
    {
    }
}
