using TMPro;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Builds the level in code, as the engine's scene would hold it. Objects whose scripts read their
/// fields in Awake are built inactive and switched on once their fields are set.
/// </summary>
public static class Level
{
    public const int GroundLayer = 6, RoomLayer = 7, EnemyLayer = 8;

    public static GameObject Child(Transform parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent, false);
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>A room prefab: bounds on the room layer, a floor on the ground layer with its top at
    /// the pivot, and a connector at the middle of each wall, facing out.</summary>
    public static Room RoomPrefab(string name, float width, float depth)
    {
        GameObject root = Engine.Prefab(name);
        root.layer = RoomLayer;
        Room room = root.AddComponent<Room>();
        room.bounds = root.AddComponent<BoxCollider>();
        room.bounds.center = new Vector3(0f, 2f, 0f);
        room.bounds.size = new Vector3(width, 4f, depth);
        GameObject floor = Child(root.transform, "Floor", new Vector3(0f, -0.25f, 0f));
        floor.layer = GroundLayer;
        floor.AddComponent<BoxCollider>().size = new Vector3(width, 0.5f, depth);
        room.connectors = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            Quaternion facing = Quaternion.Euler(0f, i * 90f, 0f);
            room.connectors[i] = Child(root.transform, "Connector " + i, facing * new Vector3(0f, 0f, i % 2 == 0 ? depth / 2f : width / 2f)).transform;
            room.connectors[i].localRotation = facing;
        }
        return room;
    }

    public static DungeonGenerator Dungeon(int maxRooms, Room endRoomPrefab)
    {
        DungeonGenerator generator = new GameObject("Dungeon").AddComponent<DungeonGenerator>();
        generator.maxRooms = maxRooms;
        generator.roomLayer = 1 << RoomLayer;
        generator.startRoomPrefab = RoomPrefab("Start", 10f, 10f);
        generator.endRoomPrefab = endRoomPrefab ?? RoomPrefab("End", 8f, 8f);
        generator.roomPrefabs = new[] { RoomPrefab("Hall", 6f, 16f), RoomPrefab("Square", 12f, 12f), RoomPrefab("Small", 8f, 8f) };
        return generator;
    }

    /// <summary>The player with its camera rig; its box is 1.8 high, so it rests with its pivot 0.9 over the floor.</summary>
    public static GameObject Player(Vector3 position)
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.SetActive(false);
        player.transform.position = position;
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1.8f, 0.8f);
        // Only its turn is read, so it stands apart: under the turning player it would turn twice.
        Transform orientation = new GameObject("Orientation").transform;
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.orientation = orientation;
        movement.groundLayer = 1 << GroundLayer;
        player.AddComponent<PlayerCombat>().enemyLayer = 1 << EnemyLayer;
        PlayerGroundSlam slam = player.AddComponent<PlayerGroundSlam>();
        slam.enemyLayer = 1 << EnemyLayer;
        slam.groundLayer = 1 << GroundLayer;
        player.AddComponent<PlayerHealth>();

        GameObject holder = new GameObject("CameraHolder");
        holder.AddComponent<MoveCamera>().cameraPosition = Child(player.transform, "CameraPos", new Vector3(0f, 0.6f, 0f)).transform;
        GameObject cam = Child(holder.transform, "Camera", Vector3.zero);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        PlayerCam look = cam.AddComponent<PlayerCam>();
        look.orientation = orientation;
        look.camHolder = holder.transform;
        look.playerBody = player.transform;
        cam.AddComponent<CameraShake>();
        player.SetActive(true);
        return player;
    }

    public static CharacterStats Enemy(EnemyType type, Vector3 position)
    {
        GameObject enemy = new GameObject(type + " Enemy") { layer = EnemyLayer };
        enemy.transform.position = position;
        CharacterStats stats = enemy.AddComponent<CharacterStats>();
        enemy.AddComponent<EnemyAI>().enemyType = type;
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Renderer>();
        enemy.AddComponent<BoxCollider>().size = new Vector3(1f, 1.8f, 1f);
        return stats;
    }

    public static EnemyHealth Dummy(Vector3 position)
    {
        GameObject popup = Engine.Prefab("Damage Popup");
        popup.AddComponent<DamagePopup>();
        Child(popup.transform, "Text", Vector3.zero).AddComponent<TextMeshPro>();
        GameObject dummy = new GameObject("Dummy") { layer = EnemyLayer };
        dummy.transform.position = position;
        dummy.AddComponent<BoxCollider>().size = new Vector3(1f, 1.8f, 1f);
        EnemyHealth health = dummy.AddComponent<EnemyHealth>();
        health.damagePopupPrefab = popup;
        return health;
    }

    public static PauseMenu Pause()
    {
        GameObject menuUI = new GameObject("Pause Menu UI");
        menuUI.SetActive(false);
        PauseMenu menu = new GameObject("Pause Menu").AddComponent<PauseMenu>();
        menu.pauseMenuUI = menuUI;
        return menu;
    }
}
