using UnityEngine;

namespace PeldaNor
{
    /// <summary>
    /// Payload naming the firing weapon and its exit point; BarrelRecoilSystem reads the weapon.
    /// </summary>
    public class RangedWeaponFiredEventData
    {
        public RangedWeaponComponent weaponComponent;
        public Vector3 exitPoint;
    }
}
