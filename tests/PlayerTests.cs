/*
 * Each test starts with a floor, a player standing at height 0.9 and two settling frames, then
 * feeds keys and mouse through Input. The tests check walking along the turned orientation,
 * jumping and landing, the two slashes each hitting only an enemy in front and once, and the
 * ground slam, which works only from the air.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    readonly GameObject player;
    readonly PlayerMovement movement;

    public PlayerTests()
    {
        Floor();
        player = Level.Player(new Vector3(0f, 0.9f, 0f));
        movement = player.GetComponent<PlayerMovement>();
        Frames(2);
    }

    /// <summary>
    /// Adds one box collider per x offset, so a single CharacterStats can own several colliders on
    /// the enemy layer.
    /// </summary>
    static CharacterStats Target(Vector3 position, params float[] colliderXs)
    {
        GameObject target = new GameObject("Target") { layer = Level.EnemyLayer };
        target.transform.position = position;
        foreach (float x in colliderXs) target.AddComponent<BoxCollider>().center = new Vector3(x, 0f, 0f);
        return target.AddComponent<CharacterStats>();
    }

    [Fact]
    public void WalksAlongItsOrientationAndJumps()
    {
        Input.SetMouse(13.5f, 0f); // a quarter turn to the right
        Engine.Frame();
        Input.SetMouse(0f, 0f);
        Input.SetKeys(KeyCode.W);
        Frames(30);
        // After the quarter turn, W walks along +x: 30 frames cover 3 to 3.6 units while z stays
        // at 0.
        Assert.InRange(player.transform.position.x, 3f, 3.6f);
        Assert.Equal(0f, player.transform.position.z, 3);
        Assert.Equal(PlayerMovement.MovementState.walking, movement.state);

        Press(KeyCode.Space);
        Frames(10);
        Assert.Equal(PlayerMovement.MovementState.air, movement.state);
        Frames(80);
        Assert.Equal(PlayerMovement.MovementState.walking, movement.state);
        // The player lands back at 0.9, standing on the floor, whose top is at y = 0.
        Assert.Equal(0.9f, player.transform.position.y, 3);
    }

    [Fact]
    public void EachSlashHitsAnEnemyInTheArcOnce()
    {
        CharacterStats inArc = Target(new Vector3(0f, 0.9f, 2f), -0.5f, 0.5f);
        CharacterStats beyond = Target(new Vector3(0f, 0.9f, 4f), 0f);
        CharacterStats aside = Target(new Vector3(-2f, 0.9f, -1f), 0f);
        Input.SetKeys(KeyCode.E); // held for three frames, one slash
        Frames(3);
        Press();
        // The E slash costs 10 only once, even though the target has two colliders; the R slash
        // then takes another 10.
        Assert.Equal(90f, inArc.currentHealth);
        Press(KeyCode.R);
        Assert.Equal(80f, inArc.currentHealth);
        // The target 4 ahead is beyond reach and the one behind and to the left is outside the
        // arc, so both stay untouched.
        Assert.Equal(100f, beyond.currentHealth);
        Assert.Equal(100f, aside.currentHealth);
    }

    [Fact]
    public void SlamDivesFromTheAirAndHurtsWhatIsNear()
    {
        EnemyHealth near = Level.Dummy(new Vector3(3f, 0.9f, 0f));
        near.gameObject.AddComponent<BoxCollider>(); // a second collider, still one hit
        EnemyHealth far = Level.Dummy(new Vector3(8f, 0.9f, 0f));
        Press(KeyCode.F);
        Frames(5);
        // On the ground, F does nothing, so no popup appears.
        Assert.Null(Object.FindObjectOfType<DamagePopup>());

        Press(KeyCode.Space);
        Frames(15);
        Press(KeyCode.F);
        // Movement is switched off during the dive and comes back once the player has landed.
        Assert.False(movement.enabled);
        Frames(20);
        Assert.True(movement.enabled);
        Assert.Equal(0.9f, player.transform.position.y, 3);
        DamagePopup popup = Object.FindObjectOfType<DamagePopup>();
        // The near dummy takes a single 50 hit despite its two colliders.
        Assert.Equal("50", popup.GetComponentInChildren<TMPro.TextMeshPro>().text);
        // DestroyImmediate removes the popup at once, without waiting for a frame.
        Object.DestroyImmediate(popup.gameObject);
        Assert.Null(Object.FindObjectOfType<DamagePopup>());
    }
}
