/*
 * Builds a dungeon at runtime by chaining room prefabs through their connector transforms. A
 * coroutine places a start room, then repeatedly picks a random open connector, tries up to five
 * random prefabs aligned to it, and keeps the first whose shrunken bounding box overlaps no other
 * room. pendingConnectors holds the open connectors and spawnedRooms the placed rooms. Generation
 * stops short of maxRooms, when connectors run out or after 1000 iterations; an end room is then
 * attached to an open connector or, failing that, swapped in for the last placed room.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DungeonGenerator : MonoBehaviour
{
    [Header("Settings")]
    public int maxRooms = 10;
    public Room startRoomPrefab;
    public Room endRoomPrefab;
    public Room[] roomPrefabs;
    public LayerMask roomLayer;

    [Header("Runtime")]
    public List<Room> spawnedRooms = new List<Room>();
    /// <summary>
    /// Connectors still open for attachment; each is removed once a room attaches to it or all five
    /// attempts on it fail.
    /// </summary>
    private List<Transform> pendingConnectors = new List<Transform>();

    void Start()
    {
        StartCoroutine(GenerateDungeonCoroutine());
    }

    IEnumerator GenerateDungeonCoroutine()
    {
        spawnedRooms.Clear();
        pendingConnectors.Clear();
        foreach (Transform child in transform)
            Destroy(child.gameObject);

        // Spawn Start Room
        Room startRoom = Instantiate(startRoomPrefab, Vector3.zero, Quaternion.identity, transform);
        startRoom.name = "Start Room";
        // ID -1 matches no prefab index, so any prefab may attach to the start room.
        startRoom.roomID = -1;
        spawnedRooms.Add(startRoom);

        foreach (Transform c in startRoom.connectors)
            pendingConnectors.Add(c);

        // Wait 1 frame for Start Room physics to settle
        yield return null;

        int iterations = 0;

        // GENERATION LOOP
        while (spawnedRooms.Count < maxRooms - 1 && iterations < 1000)
        {
            iterations++;
            if (pendingConnectors.Count == 0) break;

            int randIndex = Random.Range(0, pendingConnectors.Count);
            Transform targetConnector = pendingConnectors[randIndex];
            // A room attached here must use a different prefab than the connector's own room,
            // unless only one prefab exists.
            int forbiddenID = targetConnector.GetComponentInParent<Room>().roomID;

            bool roomPlaced = false;

            for (int attempt = 0; attempt < 5; attempt++)
            {
                Room prefabToSpawn = GetRandomRoomExcluding(forbiddenID);
                Room newRoom = Instantiate(prefabToSpawn, transform);
                // The room's ID is its prefab index, which later attachments use for the exclusion
                // rule.
                newRoom.roomID = GetPrefabIndex(prefabToSpawn);

                Transform sourceConnector = newRoom.GetRandomConnector();

                AlignRoom(newRoom, sourceConnector, targetConnector);

                // Colliders only see the moved transform after syncing, so the overlap test below
                // would otherwise use the stale pose.
                Physics.SyncTransforms();

                if (!CheckCollision(newRoom))
                {
                    roomPlaced = true;

                    newRoom.name = $"Room {spawnedRooms.Count} (Type {newRoom.roomID})";

                    spawnedRooms.Add(newRoom);
                    pendingConnectors.Remove(targetConnector);

                    foreach (Transform c in newRoom.connectors)
                    {
                        if (c != sourceConnector)
                            pendingConnectors.Add(c);
                    }
                    break;
                }
                else
                {
                    // DestroyImmediate removes the failed room now so its colliders cannot block
                    // the next attempt within the same frame.
                    DestroyImmediate(newRoom.gameObject);
                }
            }
            if (!roomPlaced)
            {
                // A connector that failed five attempts is dropped and never retried.
                pendingConnectors.Remove(targetConnector);
            }

            yield return null;
        }

        // Phase 3: Force End Room
        yield return StartCoroutine(ForcePlaceEndRoom());
    }

    IEnumerator ForcePlaceEndRoom()
    {
        bool placed = false;
        // Tries open connectors from the newest back, yielding a frame after each failed try.
        for (int i = pendingConnectors.Count - 1; i >= 0; i--)
        {
            if (TrySpawnEndRoom(pendingConnectors[i]))
            {
                placed = true;
                break;
            }
            yield return null;
        }
        // When no connector fits, the last placed room is replaced by the end room at the same
        // pose; an overlap afterwards is only logged. The count check keeps the start room from
        // being replaced.
        if (!placed && spawnedRooms.Count > 1)
        {
            Debug.LogWarning("Ruang sempit! Mengganti ruangan terakhir dengan End Room.");

            Room roomToRemove = spawnedRooms[spawnedRooms.Count - 1];

            Vector3 spawnPos = roomToRemove.transform.position;
            Quaternion spawnRot = roomToRemove.transform.rotation;

            spawnedRooms.Remove(roomToRemove);
            DestroyImmediate(roomToRemove.gameObject);

            Room endRoom = Instantiate(endRoomPrefab, spawnPos, spawnRot, transform);
            endRoom.name = "End Room (Emergency)";
            endRoom.isEndRoom = true;
            spawnedRooms.Add(endRoom);

            if (CheckCollision(endRoom))
            {
                Debug.LogError("Dungeon sangat sempit, End Room sedikit overlap.");
            }
        }
    }

    bool TrySpawnEndRoom(Transform targetConnector)
    {
        Room room = Instantiate(endRoomPrefab, transform);
        Transform src = room.GetRandomConnector();
        AlignRoom(room, src, targetConnector);

        Physics.SyncTransforms();
        if (!CheckCollision(room))
        {
            room.name = "End Room";
            room.isEndRoom = true;
            spawnedRooms.Add(room);
            return true;
        }
        DestroyImmediate(room.gameObject);
        return false;
    }

    Room GetRandomRoomExcluding(int forbiddenID)
    {
        List<Room> validRooms = new List<Room>();

        for (int i = 0; i < roomPrefabs.Length; i++)
        {
            if (i != forbiddenID) { validRooms.Add(roomPrefabs[i]); }
        }

        if (validRooms.Count > 0)
        {
            return validRooms[Random.Range(0, validRooms.Count)];
        }
        // With a single prefab that is also forbidden, the list is empty and prefab 0 is returned
        // anyway.
        return roomPrefabs[0];
    }

    int GetPrefabIndex(Room prefab)
    {
        for (int i = 0; i < roomPrefabs.Length; i++)
        {
            if (roomPrefabs[i] == prefab)
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Rotates the room so its source connector faces opposite the target, flips it 180 degrees if
    /// upside down, then moves it so the two connectors share one position.
    /// </summary>
    void AlignRoom(Room room, Transform source, Transform target)
    {
        // Align Forward Vectors
        Quaternion rotationCorrection = Quaternion.FromToRotation(source.forward, -target.forward);
        room.transform.rotation = rotationCorrection * room.transform.rotation;

        // Project the room's up onto the connector plane and compare it with the target's up.
        // If they point in opposite directions, the room is upside down relative to the connector.
        if (Vector3.Dot(Vector3.ProjectOnPlane(room.transform.up, target.forward), target.up) < 0f)
        {
            // Rotate 180 degrees around the connectors' shared forward axis
            room.transform.Rotate(source.forward, 180f, Space.World);
        }

        // Align Position (Overlap)
        Vector3 localOffset = source.position - room.transform.position;
        // The offset is measured after rotating, so subtracting it from the target puts the source
        // connector exactly on the target.
        room.transform.position = target.position - localOffset;
    }

    bool CheckCollision(Room room)
    {
        BoxCollider b = room.bounds;
        Vector3 center = room.transform.TransformPoint(b.center);
        // Half-extents of 0.45 instead of 0.5 shrink the box to 90% of the room, so rooms that
        // only touch along shared walls are not reported.
        Vector3 extents = Vector3.Scale(b.size, room.transform.lossyScale) * 0.45f;
        Collider[] hits = Physics.OverlapBox(center, extents, room.transform.rotation, roomLayer, QueryTriggerInteraction.Ignore);

        foreach (var hit in hits)
        {
            // ignore own room
            if (!hit.transform.IsChildOf(room.transform))
            {
                // Any hit collider outside this room's own hierarchy counts as an overlap.
                return true;
            }
        }
        return false;
    }
}
