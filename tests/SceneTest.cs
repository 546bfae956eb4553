using UnityEngine;
using Xunit;

// The stand-in's scene is one for the whole process, as the engine's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest() => Engine.Reset();

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    // Holds the keys for one frame, then lets them go.
    protected static void Press(params KeyCode[] keys)
    {
        Input.SetKeys(keys);
        Engine.Frame();
        Input.SetKeys();
    }

    protected static void Floor()
    {
        GameObject floor = new GameObject("Floor") { layer = Level.GroundLayer };
        floor.transform.position = new Vector3(0f, -0.25f, 0f);
        floor.AddComponent<BoxCollider>().size = new Vector3(100f, 0.5f, 100f);
    }

    protected static MaskData Mask()
    {
        MaskData mask = ScriptableObject.CreateInstance<MaskData>();
        mask.maskColor = Color.red;
        mask.moveSpeedMultiplier = 0.5f;
        mask.damageMultiplier = 1f;
        mask.defenseMultiplier = 0.3f;
        mask.duration = 1f;
        return mask;
    }
}
