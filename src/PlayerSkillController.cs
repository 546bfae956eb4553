/*
 * Declares only the three-value MaskType enum, with no fields or behaviour.
 */
using UnityEngine;

public class PlayerSkillController : MonoBehaviour
{
    public enum MaskType
    {
        HowlMask,
        GroundSlamMask,
        PoisonMask
    }
}
