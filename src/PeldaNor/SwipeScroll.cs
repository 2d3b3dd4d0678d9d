using UnityEngine;
using UnityEngine.EventSystems;

namespace PeldaNor {
}
