/*
 * Renders an upgrade prefab from a preset camera angle and saves the result as a 1024-square PNG.
 * Start instantiates the prefab under the container and places the camera according to the upgrade
 * type. Generate then renders that camera into a temporary render texture, copies the pixels into
 * a readable texture and writes the file. Generate relies on Start having already placed the
 * camera.
 */
using System.IO;
using PeldaNor;
using UnityEngine;

public class IconGenerator : MonoBehaviour
{
    public enum UpgradeType
    {
        Ship,
        Turret,
        Barrier
    }

    [Header("Component")] 
    [SerializeField] private Camera mainCamera = null;
    [SerializeField] private Transform container = null;
    
    [Header("Configuration")]
    [SerializeField] private GameObject upgrade = null;
    [SerializeField] private UpgradeType upgradeType = default;
    
    private GameObject instancedUpgrade = null;

    private void Start()
    {
        instancedUpgrade = Instantiate(upgrade, container, false);

        // Only Ship gets its own framing; Turret and Barrier both fall to the closer turret
        // placement.
        switch (upgradeType)
        {
            case UpgradeType.Ship:
                SetShipCameraTransform();
                break;
            default:
                SetTurretCameraTransform();
                break;
        }
    }

    public void Generate()
    {
        int resWidth = 1024;
        int resHeight = 1024;
        
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        mainCamera.targetTexture = rt;
        
        Texture2D texture = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        
        mainCamera.Render();
        // ReadPixels reads from the active render texture, so rt must be active for the read and
        // is cleared afterwards.
        RenderTexture.active = rt;
        texture.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        mainCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        
        byte[] bytes = texture.EncodeToPNG();
        Destroy(texture);
        // The name is lower-cased, so a prefab named Wyrm is written as upgrade_wyrm.png, relative
        // to the working directory.
        File.WriteAllBytes("upgrade_" + upgrade.name.ToLower() + ".png", bytes);
    }

    private void SetShipCameraTransform()
    {
        Ship ship = instancedUpgrade.GetComponent<Ship>();
        if (ship != null)
        {
            UnitLogic.DisableThrusters(ship);
        }
        mainCamera.transform.position = new Vector3(5.096f, 4.090f, -4.861f);
        mainCamera.transform.rotation = Quaternion.Euler(37.112f, -45.356f, 0);
    }

    private void SetTurretCameraTransform()
    {
        mainCamera.transform.position = new Vector3(1.450f, 1.350f, -1.500f);
        mainCamera.transform.rotation = Quaternion.Euler(37.112f, -45.356f, 0);
    }
}
