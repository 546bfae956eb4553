/*
 * Tracks an enemy's health for IDamageable hits: each hit subtracts the amount, spawns a damage
 * popup at the hit point when a prefab is set, and at zero or below fires onDeath and destroys the
 * object.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour, IDamageable
{
    [Header("Health")]
    public float maxHealth = 100f;
    private float currentHealth;

    [Header("UI")]
    public GameObject damagePopupPrefab;

    public System.Action onDeath;

    void Awake()
    {
        currentHealth = maxHealth;
    }

    public void TakeDamage(float amount, Vector3 hitPoint)
    {
        // Already dying: Destroy waits for the frame's end
        if (currentHealth <= 0f) return;

        // The amount is subtracted as given, with no defense applied.
        currentHealth -= amount;

        if (damagePopupPrefab != null)
        {
            GameObject popup = Instantiate(
                damagePopupPrefab,
                hitPoint,
                Quaternion.identity
            );

            popup.GetComponent<DamagePopup>().Setup(amount);
        }

        if (currentHealth <= 0f)
        {
            Die();
        }
    }

    private void Die()
    {
        // Notify GameManager
        onDeath?.Invoke();
        Destroy(gameObject);
    }
}
