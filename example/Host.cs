/*
 * Builds a scene of a hand marker, two tagged balls, a dog and a farmer, then plays it frame by
 * frame and logs where the thrown ball and the dog end up. Serialized fields are written by
 * reflection as the editor would. Input comes from Input.axes, set between Play calls, and trigger
 * exits are faked with SendMessage, so the order of the steps in Main decides what each log shows.
 * Thrown reads FarmerMovement's currentBall field, which is null until a ball is stored there.
 */
using System.Reflection;
using UnityEngine;

// Plays the host's part: lays out the scene, plays frames, holds axes, says when a trigger is left.
public static class Host
{
    public static void Main()
    {
        var (farmer, ball, ballOnDog, dog) = Scene();
        Play(3.1f);
        PrintThrow(farmer);
        Input.axes["Vertical"] = 1;
        Play(0.5f);
        Debug.Log($"Dog at {dog.transform.position}, facing {dog.transform.forward}");
        // Fakes the dog's collider leaving the thrown ball's trigger.
        Thrown(farmer).SendMessage("OnTriggerExit", dog.GetComponent<Collider>());
        Play(0.1f);
        Debug.Log($"Farmer facing {farmer.transform.forward}");
        Input.axes["Vertical"] = -1;
        Play(0.5f);
        farmer.SendMessage("OnTriggerExit", ballOnDog.GetComponent<Collider>());
        Play(3.1f);
        PrintThrow(farmer);
    }

    static void PrintThrow(GameObject farmer) =>
        Debug.Log($"Thrown ball at {Thrown(farmer).transform.position}, velocity {Thrown(farmer).GetComponent<Rigidbody>().velocity}");

    // A fresh scene, with the serialized fields set as the editor would.
    public static (GameObject farmer, GameObject ball, GameObject ballOnDog, GameObject dog) Scene()
    {
        // Clears the static world first, so objects, pending invokes and Start flags from an
        // earlier scene do not carry over.
        PlayMode.Clear();
        var hand = new GameObject("BallPosition");
        hand.transform.position = new Vector3(0.5f, 1.5f, 10);
        var ball = Ball("Ball");
        var ballOnDog = Ball("BallOnDog");
        Set(ball.AddComponent<BallMovement>(), "ballOnDog", ballOnDog);
        var dog = new GameObject("Dog") { tag = "Dog" };
        dog.AddComponent<PlayerMovement>();
        dog.AddComponent<Collider>();
        var farmer = new GameObject("Farmer");
        farmer.transform.position = new Vector3(0, 0, 10);
        var movement = farmer.AddComponent<FarmerMovement>();
        Set(movement, "ballOnFarmer", ball);
        Set(movement, "ballOnDog", ballOnDog);
        Set(movement, "ballPosition", hand.transform);
        return (farmer, ball, ballOnDog, dog);
    }

    static GameObject Ball(string name)
    {
        var ball = new GameObject(name) { tag = name };
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        return ball;
    }

    // Plays frames at 50 a second.
    public static void Play(float seconds)
    {
        // Starting t half a step in gives the nearest whole frame count, and it leaves a margin
        // against float drift in t; for example, 3.1 s runs 155 frames of 0.02 s.
        for (float t = 0.01f; t < seconds; t += 0.02f)
        {
            PlayMode.Frame(0.02f);
        }
    }

    // The farmer's last thrown ball.
    public static GameObject Thrown(GameObject farmer) =>
        (GameObject)typeof(FarmerMovement).GetField("currentBall", Fields).GetValue(farmer.GetComponent<FarmerMovement>());

    static void Set(object script, string name, object value) => script.GetType().GetField(name, Fields).SetValue(script, value);

    /// <summary>
    /// NonPublic lets Set and Thrown reach private fields.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
}
