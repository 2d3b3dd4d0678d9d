/*
 * Holds an integer score value; the component itself has no logic.
 */
namespace PeldaNor {
    public class ScoreComponent : SystemComponent {
        public int score;
    }
}
