using System;
using UnityEngine;

namespace PeldaNor {
    /// <summary>
    /// Base of the data components that systems work on. A component joins the running World when
    /// it comes alive (Start, after whoever spawned it has set its fields) and leaves it when it is
    /// destroyed.
    /// </summary>
    public abstract class SystemComponent : MonoBehaviour {
        public static event Action<SystemComponent> ComponentRegistered;
        public static event Action<SystemComponent> ComponentUnregistered;

        public SystemEventBus SystemEventBus { get; set; }

        protected virtual void Start() {
            ComponentRegistered?.Invoke(this);
        }

        protected virtual void OnDestroy() {
            ComponentUnregistered?.Invoke(this);
        }
    }
}
