using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
}
