using UnityEngine;
using System.Collections.Generic;

public class PlayerGroundSlam : MonoBehaviour
{
    [Header("Settings")]
    public KeyCode slamKey = KeyCode.F;
    public float slamForce = 30f;

    public float damageRadius = 5f;
    public float damage = 50f;

    [Header("Visuals")]
    public int rayCount = 20; // How many debug lines to show
    public bool showDebugLines = true;

    [Header("Layers")]
    public LayerMask enemyLayer; // Assign "ISprayable" or "Default" here in Inspector
    public LayerMask groundLayer;

    private bool isSlamming;
    private Rigidbody rb;
    private PlayerMovement pm;
    private PlayerHealth playerHealth;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        pm = GetComponent<PlayerMovement>();
        playerHealth = GetComponent<PlayerHealth>();
    }

    void Update()
    {
        if (Input.GetKeyDown(slamKey) && !isSlamming &&
            pm != null && pm.state == PlayerMovement.MovementState.air)
            StartSlam();

        if (isSlamming)
        {
            ShowSlamVisuals();
            // The slam, and disabled movement, last until this 1-unit ray below the pivot meets
            // groundLayer.
            if (Physics.Raycast(transform.position, Vector3.down, 1f, groundLayer))
                PerformExplosion();
        }
    }

    void StartSlam()
    {
        isSlamming = true;

        // Movement stays off for the whole dive and is re-enabled only in PerformExplosion.
        if (pm != null)
            pm.enabled = false;

        // Horizontal drift is dropped and vertical speed kept; VelocityChange ignores mass, so a
        // fall of -2 becomes -32 with slamForce 30.
        rb.linearVelocity = new Vector3(0, rb.linearVelocity.y, 0);
        rb.AddForce(Vector3.down * slamForce, ForceMode.VelocityChange);
    }

    void PerformExplosion()
    {
        // Cleared before damage so the next frame's ground check cannot trigger a second
        // explosion.
        isSlamming = false;
        if (pm != null)
            pm.enabled = true;

        // 1. Find all colliders in radius on the "Enemy" layer
        // Note: Make sure your DummyEnemy has a Collider (Box or Capsule)
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, damageRadius, enemyLayer);
        // An enemy with several colliders is damaged once
        List<IDamageable> hitEnemies = new List<IDamageable>();

        foreach (Collider col in hitColliders)
        {
            // 2. Try to get the IDamageable interface (Best practice for Enemy)
            IDamageable damageable = col.GetComponent<IDamageable>();

            if (damageable != null && !hitEnemies.Contains(damageable))
            {
                hitEnemies.Add(damageable);
                // We pass transform.position as the 'hitPoint' for the explosion
                damageable.TakeDamage(damage, transform.position);
            }
        }

        // This counts colliders found, including any without IDamageable.
        Debug.Log("Ground Slam Hit: " + hitColliders.Length + " enemies");
    }

    void ShowSlamVisuals()
    {
        if (!showDebugLines) return;

        // Draw rings to represent the 360 degree check
        float angleStep = 360f / rayCount;
        for (int i = 0; i < rayCount; i++)
        {
            float angle = i * angleStep;
            // Convert Angle to Direction
            float x = Mathf.Sin(angle * Mathf.Deg2Rad) * damageRadius;
            float z = Mathf.Cos(angle * Mathf.Deg2Rad) * damageRadius;

            Vector3 dir = new Vector3(x, 0, z);

            // Draw visual line from player to the edge of the damage radius
            RaycastHit hit;
            if (Physics.Raycast(transform.position + dir + Vector3.up * 5, Vector3.down, out hit, 50f, groundLayer))
            {
                Debug.DrawLine(transform.position, hit.point, Color.red);
                Debug.DrawRay(hit.point, Vector3.up * 0.5f, Color.yellow); // Visualize the "Pulse" point
            }
        }
    }
}
