/*
 * Destroys its own GameObject a configured number of seconds after it wakes, using a coroutine
 * started in Awake.
 */
using System.Collections;
using UnityEngine;

public class DestroyAfter : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField] private float time = 1.0f;

    private void Awake()
    {
        StartCoroutine(DestroySelf());
    }

    private IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}
