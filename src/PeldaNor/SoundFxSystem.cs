/*
 * Plays one-shot sound effects for gameplay events through a single configured audio source. Each
 * handler takes its clip from a SoundFxComponent on the object involved, or straight from the
 * weapon or jump drive, and passes it to PlaySound. Handlers are subscribed on registration and
 * removed on unregistration, so the two lists must match entry for entry.
 */
using UnityEngine;

namespace PeldaNor
{
	public class SoundFxSystem : System<SoundFxSystemConfiguration>
	{
		/// <summary>
		/// Read from the configuration once, at construction; every sound plays through this
		/// source.
		/// </summary>
		private readonly AudioSource audioSource;

		public SoundFxSystem(SoundFxSystemConfiguration configuration) : base(configuration)
		{
			audioSource = configuration.fxAudioSource;
		}
		
		protected override void OnSystemRegistered()
		{
			SystemEventBus.RangedWeaponFiredEvent.Subscribe(OnRangedWeaponFired);
			SystemEventBus.SpawnWeaponFiredEvent.Subscribe(OnSpawnWeaponFired);
			SystemEventBus.HealthDamagedEvent.Subscribe(OnHealthDamaged);
			SystemEventBus.SelfDestroyedOnDamageEvent.Subscribe(OnSelfDestroyedOnDamge);
			SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);
			SystemEventBus.InvulnerableHitEvent.Subscribe(OnInvulnerableHit);
			SystemEventBus.ReverseScalingWithLifespanEvent.Subscribe(OnReverseScalingWithLifespan);
			SystemEventBus.LifespanExpiredEvent.Subscribe(OnLifespanExpired);
			SystemEventBus.LootDropPickedUpEvent.Subscribe(OnLootDropPickedUp);
			SystemEventBus.JumpDriveActivatedEvent.Subscribe(OnJumpDriveActivated);
			SystemEventBus.SkillWeaponFiredEvent.Subscribe(OnBuffWeaponFired);
		}

		public override void OnSystemUnRegistered()
		{
			SystemEventBus.RangedWeaponFiredEvent.Unsubscribe(OnRangedWeaponFired);
			SystemEventBus.SpawnWeaponFiredEvent.Unsubscribe(OnSpawnWeaponFired);
			SystemEventBus.HealthDamagedEvent.Unsubscribe(OnHealthDamaged);
			SystemEventBus.SelfDestroyedOnDamageEvent.Unsubscribe(OnSelfDestroyedOnDamge);
			SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
			SystemEventBus.InvulnerableHitEvent.Unsubscribe(OnInvulnerableHit);
			SystemEventBus.ReverseScalingWithLifespanEvent.Unsubscribe(OnReverseScalingWithLifespan);
			SystemEventBus.LifespanExpiredEvent.Unsubscribe(OnLifespanExpired);
			SystemEventBus.LootDropPickedUpEvent.Unsubscribe(OnLootDropPickedUp);
			SystemEventBus.JumpDriveActivatedEvent.Unsubscribe(OnJumpDriveActivated);
			SystemEventBus.SkillWeaponFiredEvent.Unsubscribe(OnBuffWeaponFired);
		}

		private void OnRangedWeaponFired(RangedWeaponFiredEventData eventData)
		{
			// For ranged weapons the clip comes from the projectile's SoundFxComponent, not from
			// the weapon.
			SoundFxComponent soundFxComponent = eventData.weaponComponent.projectile.GetComponent<SoundFxComponent>();
			if(soundFxComponent != null)
			{
				PlaySound(soundFxComponent.createdAudio);
			}
		}

		private void OnSpawnWeaponFired(SpawnWeaponFiredEventData eventData)
		{
			// Spawn weapons read the clip from the archetype that is spawned.
			SoundFxComponent soundFxComponent = eventData.weaponComponent.archetype.GetComponent<SoundFxComponent>();
			if (soundFxComponent != null)
			{
				PlaySound(soundFxComponent.createdAudio);
			}
		}

		private void OnHealthDamaged(HealthDamagedEventData eventData)
		{
			SoundFxComponent soundFxComponent = eventData.healthComponent.GetComponent<SoundFxComponent>();
			if (soundFxComponent != null)
			{
				PlaySound(soundFxComponent.damagedAudio);
			}
		}

		private void OnSelfDestroyedOnDamge(SelfDestroyedOnDamageEventData eventData)
		{
		}

		private void OnHealthDead(HealthDeadEventData eventData)
		{
			SoundFxComponent soundFxComponent = eventData.healthComponent.GetComponent<SoundFxComponent>();
			if (soundFxComponent != null)
			{
				PlaySound(soundFxComponent.destroyedAudio);
			}
		}

		private void OnInvulnerableHit(InvulnerableHitEventData eventData)
		{
			SoundFxComponent soundFxComponent = eventData.invulnerabilityComponent.GetComponent<SoundFxComponent>();
			if (soundFxComponent != null)
			{
				// Hits absorbed by invulnerability reuse the damaged clip.
				PlaySound(soundFxComponent.damagedAudio);
			}
		}

		private void OnReverseScalingWithLifespan(ReverseScalingWithLifespanEventData eventData)
		{
			SoundFxComponent soundFxComponent = eventData.scaleOverTimeComponent.GetComponent<SoundFxComponent>();
			// Both reverse scaling and lifespan expiry play the expired clip. The
			// expiredAudioPlayed flag, shared by the two handlers, stops an object that shrinks
			// back and then expires from playing the clip twice.
			if (soundFxComponent != null && !soundFxComponent.expiredAudioPlayed)
			{
				PlaySound(soundFxComponent.expiredAudio);
				soundFxComponent.expiredAudioPlayed = true;
			}
		}

		private void OnLifespanExpired(LifespanExpiredEventData eventData)
		{
			SoundFxComponent soundFxComponent = eventData.lifespanComponent.GetComponent<SoundFxComponent>();
			if (soundFxComponent != null && !soundFxComponent.expiredAudioPlayed)
			{
				PlaySound(soundFxComponent.expiredAudio);
				soundFxComponent.expiredAudioPlayed = true;
			}
		}

		private void OnLootDropPickedUp(LootDropPickedUpEventData eventData)
		{
			SoundFxComponent soundFxComponent = eventData.rewardComponent.GetComponent<SoundFxComponent>();
			if(soundFxComponent != null)
			{
				// A picked-up drop plays its destroyed clip, since the pickup destroys the drop.
				PlaySound(soundFxComponent.destroyedAudio);
			}
		}

		private void OnJumpDriveActivated(JumpDriveActivatedEventData eventData)
		{
			// Jump drive activation plays at volume scale 5; every other sound uses the default of
			// 1.
			PlaySound(eventData.jumpDriveComponent.activatedAudio, 5f);
		}

		private void OnBuffWeaponFired(SkillWeaponFiredEventData eventData)
		{
			// Skill weapons carry their own fired clip, so no SoundFxComponent lookup is made.
			PlaySound(eventData.weaponComponent.firedAudio);
		}

		void PlaySound(AudioClip audioClip, float volume = 1f)
		{
			// Nothing plays when the source is missing or muted, or when the clip is null.
			// PlayOneShot lets clips overlap on the one source instead of cutting each other off.
			if(audioSource != null && !audioSource.mute && audioClip != null)
			{
				audioSource.PlayOneShot(audioClip, volume);
			}
		}
	}
}
