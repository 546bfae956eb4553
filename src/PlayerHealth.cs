/*
 * Adds no behaviour or state of its own; Level.Player attaches it to the player.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
}
