/*
 * Runs whole engine frames to check three camera scripts: CameraShake moves the local position and
 * later restores it exactly, MoveCamera copies its target's world position, and PlayerCam turns
 * the player and orientation from mouse input, clamps pitch and tweens field of view and roll.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void ShakeMovesTheCameraThenPutsItBack()
    {
        GameObject cam = new GameObject("Camera");
        cam.transform.localPosition = new Vector3(1f, 2f, 3f);
        cam.AddComponent<CameraShake>().Shake();
        Assert.NotEqual(new Vector3(1f, 2f, 3f), cam.transform.localPosition);
        Frames(20);
        Assert.Equal(new Vector3(1f, 2f, 3f), cam.transform.localPosition);
    }

    [Fact]
    public void MoveCameraFollowsItsTarget()
    {
        GameObject target = new GameObject("Target");
        MoveCamera holder = new GameObject("Holder").AddComponent<MoveCamera>();
        holder.cameraPosition = target.transform;
        target.transform.position = new Vector3(4f, 1f, -2f);
        // A single frame is enough for the holder to land exactly on the target, with no lag or
        // smoothing.
        Engine.Frame();
        Assert.Equal(new Vector3(4f, 1f, -2f), holder.transform.position);
    }

    [Fact]
    public void PlayerCamTurnsWithTheMouseHoldsPitchAndTweens()
    {
        GameObject player = Level.Player(Vector3.zero);
        PlayerCam look = Object.FindObjectOfType<PlayerCam>();
        Input.SetMouse(13.5f, 0f); // 13.5 * 400 / 60 = 90 degrees in one frame
        Engine.Frame();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.Equal(1f, player.transform.forward.x, 3);
        Assert.Equal(1f, look.orientation.forward.x, 3);

        Input.SetMouse(0f, -50f);
        Frames(10);
        // At -50 per frame for ten frames, pitch is pushed far beyond straight down, so forward.y
        // of exactly -1 shows it is held at 90 degrees while yaw stays where it was.
        Assert.Equal(-1f, look.camHolder.forward.y, 3);
        Assert.Equal(1f, look.orientation.forward.x, 3);

        Input.SetMouse(0f, 0f);
        look.DoFov(90f);
        look.DoTilt(30f);
        Frames(8);
        // After eight frames the tween is only partway, so the field of view lies strictly between
        // its starting 60 and the requested 90.
        Assert.InRange(look.GetComponent<Camera>().fieldOfView, 61f, 89f);
        Frames(7);
        Assert.Equal(90f, look.GetComponent<Camera>().fieldOfView, 3);
        // A 30 degree roll lifts the camera's right axis by sin 30 = 0.5.
        Assert.Equal(0.5f, (look.transform.localRotation * Vector3.right).y, 3);
    }
}
