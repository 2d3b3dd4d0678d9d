using UnityEngine;

namespace PeldaNor {
}
