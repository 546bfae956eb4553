/*
 * Floating damage number: Setup writes the amount rounded to a whole number and schedules
 * destruction after lifeTime, while Update moves it upward and turns it to share the camera's
 * facing.
 */
using UnityEngine;
using TMPro;

public class DamagePopup : MonoBehaviour
{
    [SerializeField]
    private TextMeshPro text;
    public float floatSpeed = 1.5f;
    public float lifeTime = 1f;

    private Transform cam;

    private void Awake()
    {
        if (text == null)
        {
            text = GetComponentInChildren<TextMeshPro>();
        }

        Camera mainCam = Camera.main;

        if (mainCam == null)
        {
            // Falls back to any camera when none is tagged main; with no camera at all the popup
            // never rotates.
            mainCam = FindObjectOfType<Camera>();
        }

        if (mainCam != null)
        {
            cam = mainCam.transform;
        }
    }

    public void Setup(float damage)
    {
        text.text = damage.ToString("0");
        Destroy(gameObject, lifeTime);
    }

    private void Update()
    {
        // movement
        transform.position += Vector3.up * floatSpeed * Time.deltaTime;

        // always face camera
        if (cam != null)
        {
            transform.forward = cam.forward;
        }
    }
}
