using UnityEngine;

public class Door : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false); // Hides the door by default
    }

    /// <summary>
    /// Locked shows the door to block passage; unlocked deactivates it again.
    /// </summary>
    public void SetLocked(bool locked)
    {
        gameObject.SetActive(locked);
    }
}
