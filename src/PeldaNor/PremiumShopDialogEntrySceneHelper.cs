using UnityEngine;

namespace PeldaNor
{
    public class PremiumShopDialogEntrySceneHelper : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            // Fills the first entry found with fixed sample values; throws if none exists.
            FindObjectOfType<PremiumShopDialogEntry>().SetValue("a123","Title","Description","€ 2.25");
        }
    }
}
