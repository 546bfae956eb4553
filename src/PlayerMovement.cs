using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [Header("Movement")]
    public float moveSpeed = 7f;
    public float jumpForce = 6f;
    public KeyCode jumpKey = KeyCode.Space;

    [Header("Ground Check")]
    public float groundCheckDistance = 1.2f;
    public LayerMask groundLayer;

    [Header("References")]
    public Transform orientation; // Drag "Orientation" here

    public MovementState state;
    public enum MovementState
    {
        walking,
        air
    }

    private Rigidbody rb;
    private bool grounded;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        // A short ray down from the pivot finds the ground below the feet.
        grounded = Physics.Raycast(transform.position, Vector3.down, groundCheckDistance, groundLayer);
        state = grounded ? MovementState.walking : MovementState.air;

        // Walks along the orientation PlayerCam turns; vertical speed is left to gravity.
        Vector3 moveDirection = orientation.forward * Input.GetAxisRaw("Vertical")
            + orientation.right * Input.GetAxisRaw("Horizontal");
        Vector3 walk = moveDirection.normalized * moveSpeed;
        rb.linearVelocity = new Vector3(walk.x, rb.linearVelocity.y, walk.z);

        if (Input.GetKeyDown(jumpKey) && grounded)
        {
            rb.AddForce(Vector3.up * jumpForce, ForceMode.VelocityChange);
        }
    }
}
