/*
 * On Start, moves the camera to a fixed pose chosen by upgrade type, then spawns the configured
 * upgrade object under the container.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeIconSceneHelper : MonoBehaviour {
	public enum UpgradeType {
		Ship,
		Turret,
		Barrier
	}

	[Header("Component")]
	[SerializeField] private Camera mainCamera;
	[SerializeField] private Transform container;
	[Header("Configuration")]
	[SerializeField] private GameObject upgrade;
	[SerializeField] private UpgradeType upgradeType;

	private void Start() {
		switch (upgradeType) {
			case UpgradeType.Ship:
				SetShipCameraTransform();
				break;
			// Barrier has no case of its own, so it shares the turret camera pose.
			default:
				SetTurretCameraTransform();
				break;
		}

		// Passing false keeps the prefab's local transform relative to the container instead of
		// its world pose.
		Instantiate(upgrade, container, false);
	}

	private void SetShipCameraTransform() {
		mainCamera.transform.position = new Vector3(5.096f, 4.09f, -4.861f);
		mainCamera.transform.rotation = Quaternion.Euler(37.112f, -45.356f, 0);
	}

	private void SetTurretCameraTransform() {
		// The rotation matches the ship pose, and only the position differs, closer to the origin.
		mainCamera.transform.position = new Vector3(1.45f, 1.35f, -1.5f);
		mainCamera.transform.rotation = Quaternion.Euler(37.112f, -45.356f, 0);
	}
}
