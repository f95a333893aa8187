using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 20f;
    private float leftBoundary;
    private float rightBoundary;
    private float topBoundary;
    private float bottomBoundary;

    // Start is called before the first frame update
    void Start()
    {
        // The player stays within x from -15.5 to 15.5 and z from -0.5 to 15.5.
        leftBoundary = -15.5f;
        rightBoundary = 15.5f;
        topBoundary = 15.5f;
        bottomBoundary = -0.5f;
    }

    // Update is called once per frame

    void Update()
    {
        // move player left-right using keys left and right
        float horizontalInput = Input.GetAxis("Horizontal");
        // forwards-backwards using w and s
        float verticalInput = Input.GetAxis("Vertical");
        // Scaling by deltaTime gives 20 units per second at any frame rate; with full diagonal
        // input the speed is about 28.
        Vector3 movement = new Vector3(horizontalInput, 0, verticalInput) * moveSpeed * Time.deltaTime;
        transform.Translate(movement, Space.World);

        // Rotate player to face forward-backward movement 
        if (movement != Vector3.zero)
        {
            // A zero vector gives no direction, so the facing only changes while the player is
            // moving.
            transform.forward = movement;  // Only update the facing direction when there is movement
        }

        // Clamp the player's position based on boundaries 
        Vector3 position = transform.position;
        // Clamping after Translate pulls the player back in the same frame it crosses a limit.
        position.x = Mathf.Clamp(position.x, leftBoundary, rightBoundary);
        position.z = Mathf.Clamp(position.z, bottomBoundary, topBoundary);
        transform.position = position;
    }
}
