namespace PeldaNor
{
    /// <summary>
    /// Supplies the current time as a normalized value.
    /// Abstracts the time source so systems read normalized time without depending on World
    /// directly.
    /// </summary>
    public interface ISystemClock
    {
        float GetNormalizedTime();
    }

    public class WorldSystemClock : ISystemClock
    {
        private readonly World world;

        public WorldSystemClock(World world)
        {
            this.world = world;
        }

        public float GetNormalizedTime()
        {
            return world.GetNormalizedTime();
        }
    }
}
