/*
 * Event type carrying SpawnWeaponFailedEventData that adds no members to its generic base.
 */
namespace PeldaNor {
	public class SpawnWeaponFailedEvent : SystemEvent<SpawnWeaponFailedEventData> {
	}
}
