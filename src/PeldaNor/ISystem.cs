/*
 * System contract: registration hands over the SystemEventBus and ISystemClock, then come the
 * Start, Update and Stop hooks and notices of component registration.
 */
namespace PeldaNor {
    public interface ISystem {
        void OnSystemRegistered(SystemEventBus systemEventBus, ISystemClock systemClock);

        void OnSystemUnRegistered();

        void Start();

        void Update();

        void Stop();

        void OnComponentRegistered(SystemComponent component);

        void OnComponentUnregistered(SystemComponent component);
    }
}
