using UnityEngine;
using DG.Tweening;

public class PlayerCam : MonoBehaviour
{
    [Header("Settings")]
    public float sensX = 400f;
    public float sensY = 400f;

    [Header("References")]
    public Transform orientation; // Drag "Orientation" here
    public Transform camHolder;   // Drag "CameraHolder" here
    public Transform playerBody;  // Drag "PlayerObj" here (Optional, but recommended)

    float xRotation;
    float yRotation;

    private void Start()
    {
        // Locks and hides the cursor for mouse-look; GameManager restores both when leaving for
        // the menu.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private void Update()
    {
        // Scaled by frame time; at 400 sensitivity and 60 fps one unit of raw delta turns about
        // 6.7 degrees.
        float mouseX = Input.GetAxisRaw("Mouse X") * Time.deltaTime * sensX;
        float mouseY = Input.GetAxisRaw("Mouse Y") * Time.deltaTime * sensY;

        yRotation += mouseX;

        // --- FULL VERTICAL MOVEMENT ---
        xRotation -= mouseY;
        // Clamped so pitch stops at straight up or down instead of flipping over.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);
        // ------------------------------

        // 1. Move the Camera Holder (Up/Down + Left/Right)
        if (camHolder != null)
        {
            camHolder.rotation = Quaternion.Euler(xRotation, yRotation, 0);
        }
        else
        {
            // Fallback if no holder assigned
            transform.rotation = Quaternion.Euler(xRotation, yRotation, 0);
        }

        // 2. Move the Orientation (The Pivot)
        // We set X to 0 so the movement direction doesn't catch the camera's pitch
        if (orientation != null)
        {
            orientation.rotation = Quaternion.Euler(0, yRotation, 0);
        }
        if (playerBody != null)
        {
            // We lock X and Z to 0 so the body doesn't tilt when moving forward/sideways
            // but allow Y (Yaw) to follow the mouse.
            playerBody.rotation = Quaternion.Euler(0, yRotation, 0);
        }
    }

    /// <summary>
    /// This object must carry a Camera; the field of view tweens there over 0.25 seconds.
    /// </summary>
    public void DoFov(float endValue)
    {
        GetComponent<Camera>().DOFieldOfView(endValue, 0.25f);
    }

    public void DoTilt(float zTilt)
    {
        transform.DOLocalRotate(new Vector3(0, 0, zTilt), 0.25f);
    }
}
