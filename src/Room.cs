/*
 * Holds a room's bounds and its outward-facing wall connectors, and returns one connector chosen
 * at random by index.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
    [Header("Room Info")]
    public int roomID;
    public bool isEndRoom;

    [Header("References")]
    public BoxCollider bounds;
    public Transform[] connectors; // Doorways at the walls, facing out

    public Transform GetRandomConnector()
    {
        return connectors[Random.Range(0, connectors.Length)];
    }
}
