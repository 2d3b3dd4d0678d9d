using PeldaNor;
using UnityEngine;
using Xunit;

namespace PeldaNor.Tests
{
    public class SystemTests : GameTest
    {
        [Fact]
        public void LifespanDestroysItsObjectOnceElapsed()
        {
            StartWorld(new LifespanSystem());
            var shot = new GameObject("Shot");
            shot.AddComponent<LifespanComponent>().lifespan = 1f;

            Run(0.8f);
            Assert.False(shot == null);
            Run(0.4f);
            Assert.True(shot == null);
        }

        [Fact]
        public void EnergyRechargesUpToItsMaximum()
        {
            StartWorld(new EnergyRechargeSystem());
            var energy = new GameObject("Ship").AddComponent<EnergyComponent>();
            energy.maxEnergy = 10;
            energy.rechargeAmount = 4;
            energy.rechargeFrequency = 0.5f;

            Run(0.4f);
            Assert.Equal(0, energy.currentEnergy);
            Run(0.2f);
            Assert.Equal(4, energy.currentEnergy);
            Run(2f);
            Assert.Equal(10, energy.currentEnergy);
        }
    }
}
