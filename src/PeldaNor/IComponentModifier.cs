/*
 * Something that changes a given GameObject when Apply is called.
 */
using UnityEngine;

namespace PeldaNor {
    public interface IComponentModifier {
        void Apply(GameObject gameObject);
    }
}
