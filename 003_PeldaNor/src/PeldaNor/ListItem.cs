using UnityEngine;


namespace PeldaNor {	
}
