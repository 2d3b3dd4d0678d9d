/*
 * Empty marker component; its presence alone, registered through SystemComponent, marks the
 * object.
 */
namespace PeldaNor {
    public class DestroyTargetGoalComponent : SystemComponent {
    }
}
