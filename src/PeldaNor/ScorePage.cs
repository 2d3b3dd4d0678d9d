using UnityEngine;
using GameSparks.Core;

namespace PeldaNor {
}
