/*
 * Moves a component's local scale toward a target over time, and can shrink it back before its
 * lifespan runs out. Registration records the current scale and the start time. Each Update starts
 * any component that is due, announcing reverse passes on the event bus, then eases the scale one
 * frame at a time. A finished pass either schedules a reverse pass or removes the component.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
	public class ScaleOverTimeSystem : SimpleSystem
	{
		readonly HashSet<ScaleOverTimeComponent> scaleOverTimeComponents;

		public ScaleOverTimeSystem()
		{
			scaleOverTimeComponents = new HashSet<ScaleOverTimeComponent>();
		}

		public override void OnComponentRegistered(SystemComponent component)
		{
			if (typeof(ScaleOverTimeComponent).IsInstanceOfType(component))
			{
				var scaleOverTimeComponent = (ScaleOverTimeComponent) component;
				scaleOverTimeComponent.originalScale = new Vector3(
					scaleOverTimeComponent.transform.localScale.x,
					scaleOverTimeComponent.transform.localScale.y, 
					scaleOverTimeComponent.transform.localScale.z);
				scaleOverTimeComponent.startTime = Clock.GetNormalizedTime();
				scaleOverTimeComponents.Add(scaleOverTimeComponent);
			}
		}

		public override void OnComponentUnregistered(SystemComponent component)
		{
			RemoveComponent(component, scaleOverTimeComponents);
		}

		public override void Update()
		{
			foreach (var scaleOverTimeComponent in scaleOverTimeComponents)
			{
				float currentTime = Clock.GetNormalizedTime();

				if (IsTimeToStartScaling(scaleOverTimeComponent, currentTime))
				{
					StartScaling(scaleOverTimeComponent);
				}

				if(scaleOverTimeComponent.scaling)
				{
					ScaleComponent(scaleOverTimeComponent, currentTime);
				}
			}
		}
		
		private bool IsTimeToStartScaling(ScaleOverTimeComponent scaleOverTimeComponent, float currentTime)
		{
			return !scaleOverTimeComponent.scaling && currentTime >= scaleOverTimeComponent.startTime;
		}

		private void StartScaling(ScaleOverTimeComponent scaleOverTimeComponent)
		{
			scaleOverTimeComponent.scaling = true;
			if(scaleOverTimeComponent.reverseScaling)
			{
				SystemEventBus.ReverseScalingWithLifespanEvent.Invoke(new ReverseScalingWithLifespanEventData
				{
					scaleOverTimeComponent = scaleOverTimeComponent
				});
			}
		}

		private void ScaleComponent(ScaleOverTimeComponent scaleOverTimeComponent, float currentTime)
		{
			float timeLeft = ComponentLogic.GetTimeLeft(scaleOverTimeComponent, currentTime);
			// Step is the share of the remaining gap covered this frame, so the scale lands on the
			// target as time runs out. For example, with 0.2 left and a 0.02 frame, step is 0.1.
			// Once the time is past, step is 1 and the scale snaps to the target.
			float step = timeLeft < 0 ? 1.0f : Mathf.Min(1.0f, Time.deltaTime / timeLeft);
			var newScale = Vector3.Lerp(scaleOverTimeComponent.gameObject.transform.localScale, scaleOverTimeComponent.targetScale, step);
			scaleOverTimeComponent.gameObject.transform.localScale = newScale;

			// A finished forward pass with reverseScaleWithLifespan set is rescheduled as a
			// reverse pass back to the original scale. A finished reverse pass, or a pass without
			// that flag, destroys the component.
			if(step > 0.99f)
			{
				scaleOverTimeComponent.scaling = false;
				if (scaleOverTimeComponent.reverseScaleWithLifespan && !scaleOverTimeComponent.reverseScaling)
				{
					LifespanComponent lifespanComponent = scaleOverTimeComponent.GetComponent<LifespanComponent>();
					if (lifespanComponent != null)
					{
						// The reverse pass starts scaleDuration before the lifespan ends. For
						// example, at time 10 with 3 left and a duration of 0.4, it starts at
						// 12.6. If less than scaleDuration is left, nothing is scheduled and the
						// component stays.
						float startTime = currentTime + ComponentLogic.GetTimeLeft(lifespanComponent, currentTime) - scaleOverTimeComponent.scaleDuration;
						if (startTime > currentTime)
						{
							scaleOverTimeComponent.reverseScaling = true;
							scaleOverTimeComponent.startTime = startTime;
							scaleOverTimeComponent.targetScale = scaleOverTimeComponent.originalScale;
							return;
						}
					}
				}
				else
				{
					Object.Destroy(scaleOverTimeComponent);
				}
			}
		}
	}
}
