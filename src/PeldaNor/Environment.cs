/*
 * Builds the scene environment under one root object from the configuration. Each time a
 * configuration is assigned, the previous root is replaced, and the root is destroyed together
 * with this component. A configured skycube also swaps the skybox for flat ambient light in the
 * skycube's colour.
 */
using System;

using UnityEngine;
using UnityEngine.Rendering;

namespace PeldaNor
{
    public class EnvironmentConfiguration : SystemConfiguration
    {
        public Skycube skycube;
        public GameObject[] other;
    }

    public class Environment : AbstractSystem<EnvironmentConfiguration>
    {
        private const string GAME_OBJECT_ENVIRONMENT = "Environment";
        private GameObject environmentRoot;

        private void OnDestroy()
        {
            ClearEnvironment();
        }

        protected override void OnConfigurationSet()
        {
            CreateEnvironment();
        }

        public void ClearEnvironment()
        {
            if (environmentRoot != null)
            {
                // Unity destroys the object at the end of the frame, so during recreation the old
                // root briefly coexists with the new one.
                Destroy(environmentRoot);
            }
        }

        private void CreateEnvironment()
        {
            ClearEnvironment();

            environmentRoot = new GameObject(GAME_OBJECT_ENVIRONMENT);

            if (Configuration.skycube != null)
            {
                Instantiate(Configuration.skycube, environmentRoot.transform);

                // Removing the skybox and switching to flat ambient makes the skycube's
                // ambientColor the only ambient light source.
                RenderSettings.skybox = null;
                RenderSettings.ambientMode = AmbientMode.Flat;
                RenderSettings.ambientLight = Configuration.skycube.ambientColor;

            }

            foreach (GameObject other in Configuration.other)
            {
                Instantiate(other, environmentRoot.transform);
            }
        }
    }
}
