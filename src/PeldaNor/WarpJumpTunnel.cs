/*
 * Animates a warp tunnel effect. It spins all the time; while a grow flag is set, it eases its
 * scale toward scaleTo and a shader _Alpha value toward 1, and otherwise it eases _Alpha back
 * toward 0. Start resets the look and schedules two delayed toggles of that flag. Both delays
 * count from Start, not from each other.
 */
using UnityEngine;

namespace PeldaNor {
    public class WarpJumpTunnel : MonoBehaviour {
        [Header("Configuration")]
        [SerializeField] private float startDelay;
        [SerializeField] private float fadeDelay;
        [SerializeField] private Vector3 scaleTo;
        [SerializeField] private float scaleSpeed;
        [SerializeField] private float colorSpeed;
        [SerializeField] private float colorFadeSpeed;
        [SerializeField] private float rotationSpeed;

        private float alpha;
        private int alphaId;
        private Transform transform;
        private MeshRenderer meshRenderer;
        private bool grow;

        private void Awake() {
            transform = GetComponent<Transform>();
            meshRenderer = GetComponent<MeshRenderer>();
            alphaId = Shader.PropertyToID("_Alpha");
        }

        public void Start() {
            grow = false;

            meshRenderer.material.SetFloat(alphaId, 0);
            transform.localScale = new Vector3(1, 1, 1);
            // With integer arguments, Random.Range excludes the upper bound, so the extra Z roll
            // is a whole number from -360 to 359 degrees.
            transform.localRotation *= Quaternion.Euler(0, 0, Random.Range(-360, 360));

            // Both coroutines start now and each flips grow once, so grow turns true at the
            // shorter delay and back to false at the longer one; equal delays leave it false.
            StartCoroutine(ToggleGrow(startDelay));
            StartCoroutine(ToggleGrow(fadeDelay));
        }

        private void Update() {
            transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);

            if (grow) {
                // Lerping by deltaTime times a speed moves a fixed share of the remaining gap each
                // frame, so the change slows near the target; with colorSpeed 3 at 60 fps, alpha
                // closes about 5% of its gap per frame.
                transform.localScale = Vector3.Lerp(transform.localScale, scaleTo, Time.deltaTime * scaleSpeed);
                alpha = Mathf.Lerp(alpha, 1, Time.deltaTime * colorSpeed);
                meshRenderer.material.SetFloat(alphaId, alpha);
            }
            else {
                alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * colorFadeSpeed);
                meshRenderer.material.SetFloat(alphaId, alpha);
            }
        }

        private System.Collections.IEnumerator ToggleGrow(float delay) {
            yield return new WaitForSeconds(delay);
            grow = !grow;
        }
    }
}
