/*
 * Draws shield hit ripples by writing up to six recent hit points into indexed shader properties
 * and fading each one out. OnDamage forwards to OnHit, which stores the hit in mesh-local space in
 * a ring buffer, with its strength in w. OnHit drops hits that arrive within ReactSpeed seconds of
 * the last accepted one. Update advances that timer and fades every active slot toward zero,
 * pushing the values to the material. Start creates the buffers and the material instance, so it
 * has to run before any hit.
 */
using UnityEngine;

namespace PeldaNor
{
    public class ShieldController : CustomDamageEffect
    {
        [Header("Configuration")]
        [SerializeField]
        private MeshFilter shieldMesh;
        [SerializeField]
        private Renderer shieldRenderer;
        [SerializeField]
        private Archetype owner;

        [Header("Shield Settings")]
        [SerializeField]
        private float DecaySpeed = 2f;
        [SerializeField]
        private float ReactSpeed = 0.1f;

        private int interpolators = 6;
        [SerializeField]
        private bool FixNonUniformScale;

        Material material;

        /// <summary>
        /// Property IDs for _Pos_0 through _Pos_5, one per slot in shaderProps.
        /// </summary>
        private int[] shaderPropsID;
        private Vector4 [] shaderProps;
        private int curProp;
        private float curTime;
        
        private void Start()
        {
            material = shieldRenderer.material;

            shaderPropsID = new int[interpolators];

            for (int i = 0; i < interpolators; i ++)
            {
                shaderPropsID[i] = Shader.PropertyToID("_Pos_" + i.ToString());
            }
            shaderProps = new Vector4[interpolators];
        }
        /// <summary>
        /// Example with ReactSpeed 0.1: after an accepted hit resets curTime, a hit 0.05 s later is
        /// dropped and one at 0.12 s fills the next slot. The seventh accepted hit wraps to slot 0
        /// and overwrites the oldest. curTime starts at zero, so hits in the first 0.1 s are also
        /// dropped.
        /// </summary>
        public void OnHit(Vector3 hitPoint, float hitAlpha = 1f)
        {
            if (curTime >= ReactSpeed)
            {
                // Storing the point in the shield mesh's local space keeps the ripple fixed on the
                // shield as it moves.
                Vector4 pPos = shieldMesh.transform.InverseTransformPoint(hitPoint);
                pPos.w = Mathf.Clamp(hitAlpha, 0f, 1f);
                shaderProps[curProp] = pPos;
                // When enabled and the scale is non-uniform, the local point is multiplied per
                // axis by this object's lossyScale.
                if (FixNonUniformScale)
                {
                    if (!Mathf.Approximately(transform.lossyScale.x, transform.lossyScale.y) ||
                        !Mathf.Approximately(transform.lossyScale.y, transform.lossyScale.z) ||
                        !Mathf.Approximately(transform.lossyScale.y, transform.lossyScale.z))
                    {
                        shaderProps[curProp].x *= transform.lossyScale.x;
                        shaderProps[curProp].y *= transform.lossyScale.y;
                        shaderProps[curProp].z *= transform.lossyScale.z;
                    }
                }
                curTime = 0f;
                curProp++;
                if (curProp == interpolators)
                {
                    curProp = 0;
                }
            }
        }

        /// <summary>
        /// Zero slots are skipped, so the material is written only while a hit is fading. OnHit
        /// writes only the array, so a new hit reaches the material on the next frame. Lerping
        /// toward a slightly negative target lets w reach exactly zero after clamping. Example:
        /// DecaySpeed 2 at 60 fps moves w about 3.3% of the remaining way each frame.
        /// </summary>
        private void FadeMask()
        {
            for (int i = 0; i < interpolators; i++)
            {
                if (shaderProps[i].w > 0f)
                {
                    shaderProps[i].w = Mathf.Lerp(shaderProps[i].w, -0.0001f, Time.deltaTime * DecaySpeed);
                    shaderProps[i].w = Mathf.Clamp(shaderProps[i].w, 0f, 1f);
                    material.SetVector(shaderPropsID[i], shaderProps[i]);
                }
            }
        }

        void Update()
        {
            curTime += Time.deltaTime;
            FadeMask();
        }

        /// <summary>
        /// The damage amount is ignored, so every accepted hit shows at full strength.
        /// </summary>
        public override void OnDamage(Vector3 collisionPoint, int damage)
        {
            OnHit(collisionPoint);
        }
    }
}
