/*
 * Holds a character's health, damage, speed and defense, and runs a timed mask skill that boosts
 * them while it is active. ActivateMaskSkill starts a countdown from the mask's duration and tints
 * the renderer, Update counts it down, and DeactivateMaskSkill clears the flag and resets the
 * tint. GetSpeed, GetDamage and TakeDamage read the mask bonuses only while the skill is active.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
    [Header("Base Stats")]
    public float maxHealth = 100f;
    public float baseDamage = 10f;
    public float baseMoveSpeed = 5f;

    public float currentHealth;
    public float baseDefense;

    // Mask Skill State
    [Header("Current Mask")]
    public MaskData currentMask;
    public bool isSkillActive;
    public float skillTimer;

    void Start()
    {
        currentHealth = maxHealth;
    }

    void Update()
    {
        if (isSkillActive)
        {
            skillTimer -= Time.deltaTime;
            if (skillTimer <= 0f)
            {
                DeactivateMaskSkill();
            }
        }
    }

    public void ActivateMaskSkill()
    {
        if (currentMask == null)
        {
            return;
        }

        isSkillActive = true;
        skillTimer = currentMask.duration;
        GetComponent<Renderer>().material.color =
            currentMask.maskColor;
    }

    public void DeactivateMaskSkill()
    {
        isSkillActive = false;
        GetComponent<Renderer>().material.color = Color.white;
    }

    public float GetSpeed()
    {
        // A mask multiplier of 0.5 gives a factor of 1.5, so base speed 5 becomes 7.5.
        float bonus = isSkillActive
            ? (1f + currentMask.moveSpeedMultiplier)
            : 1f;

        return baseMoveSpeed * bonus;
    }

    public float GetDamage()
    {
        float bonus = isSkillActive
            ? (1f + currentMask.damageMultiplier)
            : 1f;

        return baseDamage * bonus;
    }

    public void TakeDamage(float amount)
    {
        float defense = isSkillActive
            ? currentMask.defenseMultiplier
            : 0f;

        // Defense is the fraction of damage blocked, clamped to 0–1: base 0.2 plus mask 0.5 blocks
        // 70%, so 100 damage becomes 30.
        float totalDefense = Mathf.Clamp01(baseDefense + defense);

        float finalDamage = amount * (1f - totalDefense);

        currentHealth -= finalDamage;
        Debug.Log(gameObject.name + " Took Damage: " + finalDamage);

        // Health at or below zero destroys the whole game object.
        if (currentHealth <= 0f)
        {
            Die();
        }
    }

    private void Die()
    {
        Destroy(gameObject);
    }
}
