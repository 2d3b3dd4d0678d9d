/*
 * Runs single game systems in a World started by StartWorld, with no scene loaded. The lifespan
 * test ticks the World through a SceneRoot behaviour's Update on every frame, and the energy test
 * ticks it through Run.
 */
using PeldaNor;
using UnityEngine;
using Xunit;

namespace PeldaNor.Tests
{
    public class SystemTests : GameTest
    {
        /// <summary>Ticks the World in its Update, as the scene roots do.</summary>
        private class SceneRoot : MonoBehaviour
        {
            private void Update() => Context.World.Update();
        }

        [Fact]
        public void LifespanDestroysItsObjectOnceElapsed()
        {
            StartWorld(new LifespanSystem());
            new GameObject("SceneRoot").AddComponent<SceneRoot>();
            var shot = new GameObject("Shot");
            shot.AddComponent<LifespanComponent>().lifespan = 1f;
            int expired = 0;
            Context.SystemEventBus.LifespanExpiredEvent.Subscribe(e => expired++);

            Wait(0.8f);
            // Unity's == counts a destroyed object as null: at 0.8 s the 1 s lifespan has not run
            // out, and at 1.2 s the object is gone.
            Assert.False(shot == null);
            Wait(0.4f);
            Assert.True(shot == null);
            Assert.Equal(1, expired);
        }

        [Fact]
        public void EnergyRechargesUpToItsMaximum()
        {
            StartWorld(new EnergyRechargeSystem());
            var energy = new GameObject("Ship").AddComponent<EnergyComponent>();
            energy.maxEnergy = 10;
            energy.rechargeAmount = 4;
            energy.rechargeFrequency = 0.5f;

            // Recharge adds 4 every 0.5 s from 0: none by 0.4 s and 4 by 0.6 s. By 2.6 s five
            // recharges would give 20, which is capped at maxEnergy 10.
            Run(0.4f);
            Assert.Equal(0, energy.currentEnergy);
            Run(0.2f);
            Assert.Equal(4, energy.currentEnergy);
            Run(2f);
            Assert.Equal(10, energy.currentEnergy);
        }
    }
}
