/*
 * Drives an enemy toward the player with a NavMeshAgent. Start finds the object tagged Player and
 * writes per-type speed, health, damage, range and scale into the CharacterStats on the same
 * object. Each frame, melee types chase until within attack range and then stop, turn and attack,
 * while the ranged type also retreats when closer than half its range. Being within range also
 * activates the mask skill when it is not already running.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    [Header("Settings")]
    public EnemyType enemyType;

    public Transform playerTarget;
    public NavMeshAgent agent;
    public CharacterStats myStats;

    public float attackRange = 2f;
    public float attackCooldown = 1.5f;
    public float lastAttackTime;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        myStats = GetComponent<CharacterStats>();

        // runtime pull
        GameObject player =
            GameObject.FindGameObjectWithTag("Player");

        if (player != null)
        {
            playerTarget = player.transform;
        }

        SetupType();
    }

    void SetupType()
    {
        // Normal keeps the prefab's base damage; Ranged keeps both base damage and scale.
        switch (enemyType)
        {
            case EnemyType.Normal:
                myStats.baseMoveSpeed = 4f;
                myStats.maxHealth = 50f;
                attackRange = 1.5f;
                transform.localScale = Vector3.one;
                break;

            case EnemyType.Heavy:
                myStats.baseMoveSpeed = 2f;
                myStats.maxHealth = 150f;
                myStats.baseDamage = 20f;
                attackRange = 2f;
                transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                break;

            case EnemyType.Ranged:
                myStats.baseMoveSpeed = 3f;
                myStats.maxHealth = 40f;
                attackRange = 8f;
                break;
        }

        // Agent speed is set once here from base speed; mask bonuses from GetSpeed are not applied
        // to it.
        agent.speed = myStats.baseMoveSpeed;
        // CharacterStats.Start may already have filled health from the old maxHealth
        myStats.currentHealth = myStats.maxHealth;
    }

    void Update()
    {
        if (!agent.isOnNavMesh)
            return;

        if (playerTarget == null) return;

        float distance = Vector3.Distance(
            transform.position,
            playerTarget.position
        );

        // While the skill runs, isSkillActive stays true until its timer expires, so it is not
        // restarted each frame.
        if (distance < attackRange && !myStats.isSkillActive)
        {
            myStats.ActivateMaskSkill();
        }

        // RANGED LOGIC
        if (enemyType == EnemyType.Ranged)
        {
            // With attackRange 8: beyond 8 it approaches, under 4 it backs away, and from 4 to 8
            // it stops and attacks.
            if (distance > attackRange)
            {
                agent.SetDestination(playerTarget.position);
            }
            // Too close → keep distance
            else if (distance < attackRange * 0.5f)
            {
                Vector3 dir = transform.position - playerTarget.position;
                // The retreat point pushes out by the full player-to-enemy vector, so at 3 units
                // away it aims 3 units further from the player.
                Vector3 retreat = transform.position + dir;
                agent.SetDestination(retreat);
            }
            // Perfect range → stop & "shoot"
            else
            {
                agent.ResetPath();
                FaceTarget();
                TryAttack();
            }
        }

        // MELEE LOGIC
        else
        {
            if (distance > attackRange)
            {
                // chase
                agent.SetDestination(playerTarget.position);
            }
            else
            {
                agent.ResetPath();
                FaceTarget();
                TryAttack();
            }
        }
    }

    void FaceTarget()
    {
        Vector3 dir =
            (playerTarget.position - transform.position).normalized;

        // Zeroing the vertical part keeps the enemy upright when the player is higher or lower.
        Quaternion lookRot =
            Quaternion.LookRotation(
                new Vector3(dir.x, 0, dir.z)
            );

        // Slerping by deltaTime times 5 covers a fraction of the remaining angle each frame, so
        // turning eases in instead of snapping.
        transform.rotation = Quaternion.Slerp(
            transform.rotation,
            lookRot,
            Time.deltaTime * 5f
        );
    }

    void TryAttack()
    {
        // An attack registers at most once per attackCooldown seconds by stamping lastAttackTime.
        if (Time.time > lastAttackTime + attackCooldown)
        {
            lastAttackTime = Time.time;
        }
    }
}
