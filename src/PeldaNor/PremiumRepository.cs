using UnityEngine;
using UnityEngine.Purchasing;

namespace PeldaNor {
}
