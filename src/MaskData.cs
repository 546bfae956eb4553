/*
 * Defines an asset, created from the Dungeon menu, that holds a mask's name, sprite, stat
 * multipliers, burn flag, tint colour and skill duration and cooldown.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Mask", menuName = "Dungeon/Mask Data")]
public class MaskData : ScriptableObject
{
    [Header("Identity")]
    public string maskName;
    public Sprite maskSprite;

    [Header("Buffs (0 = Normal, 1 = +100%)")]
    public float moveSpeedMultiplier;
    public float attackSpeedMultiplier;
    public float damageMultiplier;
    public float defenseMultiplier;

    [Header("Special Effects")]
    public bool inflictBurn;   // e.g. Fire Mask
    public Color maskColor = Color.white;

    [Header("Skill Stats")]
    public float duration = 5f;        // Active time
    public float cooldown = 10f;       // Cooldown time
}
