/*
 * A contract for anything that takes an amount of damage at a hit point.
 */
using UnityEngine;

public interface IDamageable
{
    void TakeDamage(float amount, Vector3 hitPoint);
}
