using UnityEngine;
using System.Collections.Generic;

public class PlayerCombat : MonoBehaviour
{
    [Header("Weapon Stats")]
    public float attackRange = 3f;
    public float attackAngle = 90f;
    public int rayCount = 10;
    public float damage = 10f;
    public LayerMask enemyLayer;

    [Header("Debug")]
    public bool showDebugLines = true;

    void Update()
    {
        // Left-to-Right Slash
        if (Input.GetKeyDown(KeyCode.E))
        {
            PerformSlash(true);
        }
        // Right-to-Left Slash
        if (Input.GetKeyDown(KeyCode.R))
        {
            PerformSlash(false);
        }
    }

    void PerformSlash(bool isLeftToRight)
    {
        // This list prevents hitting a "Multi-Collider" enemy multiple times with one swing
        List<GameObject> hitEnemies = new List<GameObject>();

        // Determine the starting angle based on direction
        // Left-to-Right: Start at Left (-angle), End at Right (+angle)
        // Right-to-Left: Start at Right (+angle), End at Left (-angle)
        float startAngle = isLeftToRight ? -attackAngle / 2 : attackAngle / 2;
        float endAngle = isLeftToRight ? attackAngle / 2 : -attackAngle / 2;

        // The inclusive bound casts rayCount + 1 rays covering both edges; e.g. 90 degrees with 10
        // rays steps 9 degrees from -45 to 45. rayCount must be positive.
        for (int i = 0; i <= rayCount; i++)
        {
            // Calculate the angle for this specific ray
            float t = (float)i / rayCount; // Percentage through the arc (0 to 1)
            float currentAngle = Mathf.Lerp(startAngle, endAngle, t);

            // Calculate the direction vector
            // We use 'transform.forward' as the center and rotate it around the Y (up) axis
            Vector3 direction = Quaternion.AngleAxis(currentAngle, Vector3.up) * transform.forward;

            // --- SHOOT THE RAY ---
            RaycastHit hit;
            // Only enemyLayer is tested, so walls on other layers never block a slash; the first
            // enemy collider along each ray is taken.
            if (Physics.Raycast(transform.position, direction, out hit, attackRange, enemyLayer))
            {
                GameObject target = hit.collider.gameObject;

                // If we haven't hit this specific enemy with THIS swing yet
                if (!hitEnemies.Contains(target))
                {
                    hitEnemies.Add(target);
                    ApplyDamage(target);

                    if (showDebugLines)
                        Debug.DrawLine(transform.position, hit.point, Color.green, 0.5f);
                }
            }
            else
            {
                if (showDebugLines)
                    Debug.DrawRay(transform.position, direction * attackRange, Color.red, 0.5f);
            }
        }
    }

    /// <summary>
    /// Looks only on the hit collider's own GameObject; parents are not searched, and targets
    /// without CharacterStats take nothing.
    /// </summary>
    void ApplyDamage(GameObject target)
    {
        // Check if it's a Dummy or Enemy
        CharacterStats stats = target.GetComponent<CharacterStats>();
        if (stats != null)
        {
            stats.TakeDamage(damage);
        }
    }
}
