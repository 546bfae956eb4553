/*
 * Shakes the object by jittering its local position inside a sphere of radius strength each frame
 * for duration seconds, then restoring the position captured in Awake.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
    public float duration = 0.15f;
    public float strength = 0.2f;

    private Vector3 originalPos;
    private void Awake()
    {
        originalPos = transform.localPosition;
    }

    public void Shake()
    {
        // Stopping any running shake first keeps two coroutines from moving the object at once;
        // both restore the same Awake position.
        StopAllCoroutines();
        StartCoroutine(ShakeCoroutine());
    }

    private IEnumerator ShakeCoroutine()
    {
        float elapsed = 0f;

        while (elapsed < duration)
        {
            transform.localPosition =
                originalPos + Random.insideUnitSphere * strength;

            elapsed += Time.deltaTime;
            yield return null;
        }

        transform.localPosition = originalPos;
    }
}
