using UnityEngine;
using UnityEngine.Monetization;

namespace PeldaNor {
}
