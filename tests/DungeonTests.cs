/*
 * Builds dungeons from a fixed random seed through Level.Dungeon and engine frames, then checks
 * the spawned rooms: each later room shares a connector point with an earlier room, no two rooms
 * overlap, the end room comes last, and an end room that cannot fit anywhere takes the last room's
 * place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonTests : SceneTest
{
    /// <summary>
    /// Finds the earlier room with a connector within 0.01 of one of this room's connectors, taking
    /// that room as the parent; the result is null when none touches.
    /// </summary>
    static Room Parent(Room room, Room[] earlier) => earlier.FirstOrDefault(e =>
        e.connectors.Any(a => room.connectors.Any(b => Vector3.Distance(a.position, b.position) < 0.01f)));

    [Fact]
    public void GrowsJoinedRoomsThatDoNotOverlapAndEndsWithTheEndRoom()
    {
        // With the seed fixed, the room choices repeat from run to run, and the counts and names
        // asserted below depend on that layout.
        UnityEngine.Random.InitState(3);
        DungeonGenerator generator = Level.Dungeon(6, null);
        Frames(60);
        Room[] rooms = generator.spawnedRooms.ToArray();
        Assert.Equal(6, rooms.Length);
        Assert.Equal("Start Room", rooms[0].name);
        Assert.Equal("End Room", rooms[5].name);
        Assert.True(rooms[5].isEndRoom);
        for (int i = 1; i < rooms.Length; i++)
        {
            Room parent = Parent(rooms[i], rooms.Take(i).ToArray());
            Assert.NotNull(parent);
            // Except for the end room, a room never joins a room with the same roomID.
            if (i < 5) Assert.NotEqual(parent.roomID, rooms[i].roomID);
            for (int j = 0; j < i; j++)
            {
                Bounds a = rooms[i].bounds.bounds;
                // Shrinking the box by 0.01 on each side lets rooms that only meet at a shared
                // wall pass, while any real overlap still fails.
                a.extents -= Vector3.one * 0.01f;
                Assert.False(a.Intersects(rooms[j].bounds.bounds), rooms[i].name + " overlaps " + rooms[j].name);
            }
        }
    }

    [Fact]
    public void EndRoomThatFitsNowhereReplacesTheLastRoom()
    {
        UnityEngine.Random.InitState(3);
        Room huge = Level.RoomPrefab("Huge End", 100f, 100f);
        foreach (Transform c in huge.connectors) c.localPosition = Vector3.zero; // joined at its middle, it covers its neighbour
        DungeonGenerator generator = Level.Dungeon(6, huge);
        Vector3 position = Vector3.zero, forward = Vector3.zero;
        // The pose of the last non-end room is recorded on every frame, so after the swap the
        // emergency end room can be shown to stand exactly where that room stood.
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            Room last = generator.spawnedRooms.Last();
            if (!last.isEndRoom) (position, forward) = (last.transform.position, last.transform.forward);
        }
        Room end = generator.spawnedRooms.Last();
        Assert.Equal(5, generator.spawnedRooms.Count); // the start room and four, as before the swap
        Assert.Equal("End Room (Emergency)", end.name);
        Assert.True(Vector3.Distance(position, end.transform.position) < 1e-3f);
        Assert.True(Vector3.Distance(forward, end.transform.forward) < 1e-3f);
    }

    [Fact]
    public void RoomsJoinAnUpsideDownConnectorFacingIt()
    {
        UnityEngine.Random.InitState(3);
        DungeonGenerator generator = Level.Dungeon(3, null);
        // Turning each start connector 180 degrees about its own forward axis leaves it upside
        // down while it still faces outward.
        foreach (Transform c in generator.startRoomPrefab.connectors) c.Rotate(Vector3.forward, 180f, Space.Self);
        foreach (Room prefab in generator.roomPrefabs) prefab.connectors = new[] { prefab.connectors[1] }; // one, on a side wall
        Frames(20);
        Transform joined = generator.spawnedRooms[1].connectors[0];
        Assert.Contains(generator.spawnedRooms[0].connectors, c =>
            Vector3.Distance(c.position, joined.position) < 0.01f && Vector3.Dot(c.forward, joined.forward) < -0.999f);
    }
}
