/*
 * Start creates a root GameObject named "Environment" and instantiates the optional skycube and
 * each prefab in `other` under it. When a skycube is present, the skybox is cleared and ambient
 * light switches to flat, using the skycube's ambient color. Stop destroys the root and every
 * child instantiated under it.
 */
using UnityEngine;

namespace PeldaNor
{
    public class EnvironmentVisualFxSystemConfiguration : ISystemConfiguration
    {
        public Skycube skycube;
        public GameObject[] other;
    }

    public class EnvironmentVisualFxSystem : System<EnvironmentVisualFxSystemConfiguration>
    {
        /// <summary>
        /// Null until Start runs, so calling Stop before Start does nothing.
        /// </summary>
        private GameObject environmentRoot;

        public EnvironmentVisualFxSystem(EnvironmentVisualFxSystemConfiguration configuration) : base(configuration)
        {
            environmentRoot = null;
        }

        public override void Start()
        {
            environmentRoot = new GameObject("Environment");
            if (Configuration.skycube != null)
            {
                Object.Instantiate(Configuration.skycube, environmentRoot.transform);
                RenderSettings.skybox = null;
                RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
                RenderSettings.ambientLight = Configuration.skycube.ambientColor;
            }
            
            foreach (GameObject gameObject in Configuration.other) {
                Object.Instantiate(gameObject, environmentRoot.transform);
            }
        }

        public override void Stop()
		{
            if (environmentRoot != null)
            {
                Object.Destroy(environmentRoot);
            }
        }
    }
}
