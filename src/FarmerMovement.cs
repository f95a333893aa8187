using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FarmerMovement : MonoBehaviour
{
    [SerializeField] private float rotationSpeed = 90f; // Degrees per second
    [SerializeField] private GameObject ballOnFarmer;
    [SerializeField] private GameObject ballOnDog;
    [SerializeField] private GameObject dog;
    [SerializeField] private float minThrowForce = 5f;
    [SerializeField] private float maxThrowForce = 10f;
    [SerializeField] private Transform ballPosition;
    [SerializeField] private float ballLifetime = 3f; // How long the ball will exist after being thrown

    private GameObject currentBall;

    // detect if farmerHasBall
    public static bool farmerHasBall = true;

    void Start()
    {
        // Overwrites the serialized dog reference with the first object tagged "Dog"; Update needs
        // it non-null once the ball has been thrown.
        dog = GameObject.FindGameObjectWithTag("Dog");

        Rigidbody ballOnFarmerRb = ballOnFarmer.GetComponent<Rigidbody>();
        if (ballOnFarmerRb != null)
        {
            ballOnFarmerRb.useGravity = false;
        }
    }


    void Update()
        {
        if (farmerHasBall==true)
        {
            // Continuously rotate the object around its Y axis
            transform.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);
            // This schedules another call on every frame while the farmer holds the ball;
            // ThrowBall skips calls while currentBall still exists.
            Invoke("ThrowBall", 3f); // Throw the ball after a 3-second delay
        }
        else
        {
            transform.LookAt(dog.transform);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "BallOnDog")
        {
            // ballOnFarmer becomes active
            ballOnDog.SetActive(false);
            ballOnFarmer.SetActive(true);
            // Static flag that Update reads to choose between spinning and facing the dog.
            farmerHasBall = true;

            Debug.Log("Ball is on the Farmer");
        }
    }




    void ThrowBall()
    {
        // currentBall compares as null once Destroy has run, which allows the next throw.
        if (currentBall == null)  // Check if there's no ball already being thrown
        {
            // Instantiate a new ball prefab at the ball position
            currentBall = Instantiate(ballOnFarmer, ballPosition.position, Quaternion.identity);
            Rigidbody currentBallRb = currentBall.GetComponent<Rigidbody>();

            // Apply a force to the instantiated ball
            if (currentBallRb != null)
            {
                // add gravity to new ball
                currentBallRb.useGravity = true;
                // The float overload includes both ends, so with the defaults the impulse is
                // between 5 and 10.
                float throwForce = Random.Range(minThrowForce, maxThrowForce);
                Vector3 randomThrowDirection = Random.onUnitSphere;  // Randomizes the direction
                // Mirrors any downward component upward and keeps x and z, so a y of -0.6 becomes
                // 0.6.
                randomThrowDirection.y = Mathf.Abs(randomThrowDirection.y);  // Ensures the ball doesn't go underground
                currentBallRb.AddForce(randomThrowDirection * throwForce, ForceMode.Impulse);
            }

            // Disable the original ball
            ballOnFarmer.SetActive(false);
            farmerHasBall = false;

            // Start a coroutine to destroy the ball after a delay
            StartCoroutine(DestroyBallAfterDelay(currentBall, ballLifetime));
        }
    }

    /// <summary>
    /// The wait counts scaled game time from the throw.
    /// </summary>
    private IEnumerator DestroyBallAfterDelay(GameObject ball, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(ball);  // Destroy the ball object after the specified delay
    }
}
