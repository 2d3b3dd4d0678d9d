/*
 * Fieldless marker component whose presence, once registered, marks the object.
 */
namespace PeldaNor {
    public class GatherResourceGoalComponent : SystemComponent {
    }
}
