/*
 * Shows one of three mask icons for the active skill mask and drains it while the skill cools
 * down. SetMask hides all three icons, picks the one for the given mask and resets it to full and
 * opaque. UpdateCooldown then sets the fill and fade on that icon. Any other mask value leaves
 * every icon hidden and makes later cooldown updates do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaskUI : MonoBehaviour
{
    [Header("Mask Images")]
    public Image howlMask;
    public Image slamMask;
    public Image poisonMask;

    private Image currentMask;

    private void Awake()
    {
        DisableAll();
    }

    public void SetMask(PlayerSkillController.MaskType mask)
    {
        DisableAll();

        switch (mask)
        {
            case PlayerSkillController.MaskType.HowlMask:
                currentMask = howlMask;
                break;

            case PlayerSkillController.MaskType.GroundSlamMask:
                currentMask = slamMask;
                break;

            case PlayerSkillController.MaskType.PoisonMask:
                currentMask = poisonMask;
                break;

            default:
                currentMask = null;
                return;
        }

        currentMask.gameObject.SetActive(true);

        // Reset visual state (READY)
        currentMask.fillAmount = 1f;
        SetAlpha(1f);
    }

    public void UpdateCooldown(float normalized)
    {
        if (currentMask == null) return;

        // At 0.5 the icon is half filled with alpha 0.65, and at 0 it has alpha 0.3.
        currentMask.fillAmount = normalized;

        // Fade slightly while cooling down
        SetAlpha(Mathf.Lerp(0.3f, 1f, normalized));
    }

    private void SetAlpha(float a)
    {
        Color c = currentMask.color;
        c.a = a;
        currentMask.color = c;
    }

    private void DisableAll()
    {
        howlMask.gameObject.SetActive(false);
        slamMask.gameObject.SetActive(false);
        poisonMask.gameObject.SetActive(false);
    }
}
