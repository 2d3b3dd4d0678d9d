/*
 * Event payload naming a turret and the angle it should turn toward.
 */
using System.ComponentModel;

namespace PeldaNor {
    public class TurretRotationTriggeredEventData {
        public TurretComponent turretComponent;
        [Description("Angle in degrees between -180 and 180")]
        public float targetAngle;
    }
}
