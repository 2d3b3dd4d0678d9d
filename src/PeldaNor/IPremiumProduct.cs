/*
 * A purchasable product with an id, a Unity IAP ProductType and an Apply action.
 */
using UnityEngine.Purchasing;

namespace PeldaNor {
    public interface IPremiumProduct {
        string Id { get; }

        ProductType ProductType { get; }

        void Apply();
    }
}
