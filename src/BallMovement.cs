/*
 * Swaps this ball for the ballOnDog object when something tagged "Dog" leaves this object's
 * trigger: it hides this ball, shows ballOnDog, sets the static dogHasBall flag and turns off
 * ballOnDog's gravity. Start hides ballOnDog so that only one ball shows at first.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour
{
    [SerializeField] public GameObject ballOnDog;
    [SerializeField] private GameObject dog;

    // ball is there
    public static bool dogHasBall = false;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Game running...");
        ballOnDog.SetActive(false);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Dog")
        {
            // ballOnDog becomes active
            this.gameObject.SetActive(false);
            ballOnDog.SetActive(true);
            dogHasBall = true;

            // Physics
            Rigidbody ballOnDogRb = ballOnDog.GetComponent<Rigidbody>();
            // Without a Rigidbody on ballOnDog, the swap only changes which ball is visible.
            if (ballOnDogRb != null)
            {
                ballOnDogRb.useGravity = false;
            }
            Debug.Log("Ball is on the Dog");
        }
    }
}
