/*
 * Exercises CharacterStats and EnemyHealth directly. The mask skill changes colour, speed, damage
 * and defence only for its duration, and lethal damage destroys the object on the next frame. Each
 * EnemyHealth hit spawns a rising damage popup that later removes itself.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class HealthTests : SceneTest
{
    [Fact]
    public void MaskSkillBuffsWhileActiveAndDeathDestroys()
    {
        GameObject go = new GameObject("Fighter");
        Renderer body = go.AddComponent<Renderer>();
        CharacterStats stats = go.AddComponent<CharacterStats>();
        stats.baseDefense = 0.2f;
        // Without a mask the skill does not start.
        stats.ActivateMaskSkill();
        Assert.False(stats.isSkillActive);

        stats.currentMask = Mask();
        Engine.Frame();
        stats.ActivateMaskSkill();
        Assert.Equal(Color.red, body.material.color);
        Assert.Equal(7.5f, stats.GetSpeed(), 3);
        Assert.Equal(20f, stats.GetDamage(), 3);
        stats.TakeDamage(10f);
        // While the skill is active the same 10 damage costs only 5.
        Assert.Equal(95f, stats.currentHealth, 3);

        Frames(61);
        Assert.False(stats.isSkillActive);
        Assert.Equal(Color.white, body.material.color);
        Assert.Equal(5f, stats.GetSpeed());
        // Once the skill expires, only base defence 0.2 applies: 10 * (1 - 0.2) = 8, so health
        // falls from 95 to 87.
        stats.TakeDamage(10f);
        Assert.Equal(87f, stats.currentHealth, 3);

        stats.TakeDamage(200f);
        Engine.Frame();
        // Destruction takes effect at the frame, after which the reference compares equal to null.
        Assert.True(stats == null);
    }

    [Fact]
    public void EnemyHealthShowsFloatingPopupsAndDiesAtZero()
    {
        EnemyHealth dummy = Level.Dummy(Vector3.zero);
        bool died = false;
        dummy.onDeath += () => died = true;
        dummy.TakeDamage(12.75f, Vector3.up);
        DamagePopup popup = Object.FindObjectOfType<DamagePopup>();
        // The damage of 12.75 is shown rounded to 13.
        Assert.Equal("13", popup.GetComponentInChildren<TextMeshPro>().text);
        Engine.Frame();
        Assert.True(popup.transform.position.y > 1f);
        Frames(60);
        Assert.True(popup == null);
        Assert.False(died);

        // Together 12.75 + 87.25 = 100, which brings the dummy to zero; onDeath fires during the
        // call, and the object is gone after the next frame.
        dummy.TakeDamage(87.25f, Vector3.up);
        Assert.True(died);
        Engine.Frame();
        Assert.True(dummy == null);
    }
}
