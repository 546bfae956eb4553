/*
 * Each test begins with a floor and a player near the origin, then spawns enemies through
 * Level.Enemy and runs frames to check the stats set for each type, melee chasing and attack
 * timing, ranged spacing, and the mask skill starting near the player.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests : SceneTest
{
    public EnemyTests()
    {
        Floor();
        Level.Player(new Vector3(0f, 0.9f, 0f));
    }

    /// <summary>
    /// Each row gives the type, agent speed, starting health, base damage, attack range and uniform
    /// scale.
    /// </summary>
    [Theory]
    [InlineData(EnemyType.Normal, 4f, 50f, 10f, 1.5f, 1f)]
    [InlineData(EnemyType.Heavy, 2f, 150f, 20f, 2f, 1.5f)]
    [InlineData(EnemyType.Ranged, 3f, 40f, 10f, 8f, 1f)]
    public void TypeSetsItsStats(EnemyType type, float speed, float health, float damage, float range, float scale)
    {
        CharacterStats stats = Level.Enemy(type, new Vector3(0f, 0.9f, 30f));
        Engine.Frame();
        Assert.Equal(speed, stats.GetComponent<NavMeshAgent>().speed);
        Assert.Equal(health, stats.currentHealth);
        Assert.Equal(damage, stats.baseDamage);
        Assert.Equal(range, stats.GetComponent<EnemyAI>().attackRange);
        Assert.Equal(scale, stats.transform.localScale.x);
    }

    [Fact]
    public void MeleeChasesStopsInRangeFacesAndAttacksOnCooldown()
    {
        EnemyAI ai = Level.Enemy(EnemyType.Normal, new Vector3(0f, 0.9f, 10f)).GetComponent<EnemyAI>();
        Frames(30);
        // Starting 10 away, the enemy is still closing in after 30 frames; this band checks its
        // progress toward the player at the origin.
        Assert.InRange(ai.transform.position.z, 7.5f, 8.5f);
        float lastStamp = 0f;
        for (int i = 0; i < 300; i++)
        {
            Engine.Frame();
            if (ai.lastAttackTime == lastStamp) continue;
            // Each new attack stamp must come at least attackCooldown after the previous one; the
            // first stamp is exempt because lastStamp starts at 0.
            Assert.True(lastStamp == 0f || ai.lastAttackTime - lastStamp >= ai.attackCooldown);
            lastStamp = ai.lastAttackTime;
        }
        Assert.NotEqual(0f, lastStamp);
        // A distance of 1.4 to 1.5 sits just inside the 1.5 attack range, so the enemy stops once
        // it is in range instead of walking into the player.
        Assert.InRange(ai.transform.position.z, 1.4f, 1.5f);
        // Facing the player at the origin from positive z means forward points along -z.
        Assert.Equal(-1f, ai.transform.forward.z, 2);
    }

    [Fact]
    public void RangedClosesInBacksAwayAndStandsBetween()
    {
        EnemyAI ai = Level.Enemy(EnemyType.Ranged, new Vector3(0f, 0.9f, 12f)).GetComponent<EnemyAI>();
        Frames(120);
        // The ranged enemy stops just inside its 8 range and stays there for the next 30 frames.
        Assert.InRange(ai.transform.position.z, 7.9f, 8f);
        Frames(30);
        Assert.InRange(ai.transform.position.z, 7.9f, 8f);
        // When moved in close, the enemy backs off and settles about 4 away.
        ai.transform.position = new Vector3(0f, 0.9f, 2f);
        Frames(60);
        Assert.InRange(ai.transform.position.z, 3.9f, 4.1f);
    }

    [Fact]
    public void MaskSkillActivatesInRange()
    {
        CharacterStats stats = Level.Enemy(EnemyType.Normal, new Vector3(0f, 0.9f, 1f));
        // The enemy is 1 away from the player, which is within its 1.5 range, so the skill fires
        // within two frames.
        stats.currentMask = Mask();
        Frames(2);
        Assert.True(stats.isSkillActive);
        Assert.Equal(Color.red, stats.GetComponent<Renderer>().material.color);
    }
}
