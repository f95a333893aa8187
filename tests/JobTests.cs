/*
 * Xunit tests that rebuild the scene through Host.Scene for each test, reset the two static
 * possession flags, then drive frames and input and check positions, facings, active states and
 * flags. ThrowAndLeave plays past the first throw and fakes the given object's collider leaving
 * the thrown ball's trigger.
 */
using UnityEngine;
using Xunit;

// One class: the tests share static state, so they run one after another.
public class JobTests
{
    GameObject farmer, ball, ballOnDog, dog;

    public JobTests()
    {
        (farmer, ball, ballOnDog, dog) = Host.Scene();
        // These statics survive PlayMode.Clear, so each test sets them back here.
        FarmerMovement.farmerHasBall = true;
        BallMovement.dogHasBall = false;
    }

    void ThrowAndLeave(GameObject other)
    {
        Host.Play(3.1f);
        Host.Thrown(farmer).SendMessage("OnTriggerExit", other.GetComponent<Collider>());
    }

    [Fact]
    public void DogMovesFacingItsWayWithinBounds()
    {
        Input.axes["Horizontal"] = 1;
        Host.Play(0.5f);
        // Reaching 10 after 0.5 s means 20 units a second, so the next second would pass 15.5 and
        // the later assertion checks the x bound.
        Assert.Equal(10, dog.transform.position.x, 3);
        Assert.Equal(new Vector3(1, 0, 0), dog.transform.forward);
        Host.Play(1);
        Assert.Equal(15.5f, dog.transform.position.x);
    }

    [Fact]
    public void FarmerSpinsThrowsAndFacesDog()
    {
        Host.Play(1);
        // 90 degrees a second
        Assert.Equal(1, farmer.transform.forward.x, 3);
        Assert.False(ball.GetComponent<Rigidbody>().useGravity);
        Host.Play(1.9f);
        // Null at 2.9 s but set at 3.1 s brackets the throw time.
        Assert.Null(Host.Thrown(farmer));
        Host.Play(0.2f);
        var copy = Host.Thrown(farmer);
        var rb = copy.GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(0.5f, 1.5f, 10), copy.transform.position);
        Assert.True(rb.useGravity && rb.velocity.y >= 0 && !ball.activeSelf);
        Assert.InRange(rb.velocity.magnitude, 5, 10);
        // LookAt from the farmer at (0,0,10) to the dog, idle at the origin, gives (0,0,-10),
        // which normalizes to (0,0,-1).
        Assert.Equal(new Vector3(0, 0, -1), farmer.transform.forward);
        Host.Play(3);
        // The overloaded == treats a destroyed object as null, but Assert.Null would not, since
        // the object itself still exists.
        Assert.True(copy == null);
    }

    [Fact]
    public void DogPicksUpBall()
    {
        ThrowAndLeave(dog);
        Assert.False(Host.Thrown(farmer).activeSelf || ballOnDog.GetComponent<Rigidbody>().useGravity);
        Assert.True(ballOnDog.activeSelf && BallMovement.dogHasBall);
    }

    [Fact]
    public void FarmerTakesBallBackAndThrowsAgain()
    {
        ThrowAndLeave(dog);
        farmer.SendMessage("OnTriggerExit", ballOnDog.GetComponent<Collider>());
        Assert.False(ballOnDog.activeSelf);
        Assert.True(ball.activeSelf && FarmerMovement.farmerHasBall);
        Host.Play(3.1f);
        Assert.True(Host.Thrown(farmer) != null);
    }

    [Fact]
    public void OneThrowPerHold()
    {
        Host.Play(3.1f);
        var copy = Host.Thrown(farmer);
        Host.Play(7);
        Assert.Same(copy, Host.Thrown(farmer));
    }

    [Fact]
    public void DogStopsAtZBoundsAndStaysWithoutInput()
    {
        Input.axes["Vertical"] = 1;
        Host.Play(1);
        Assert.Equal(15.5f, dog.transform.position.z);
        Input.axes["Vertical"] = -1;
        Host.Play(1);
        // Zero input must leave both the position and the last facing unchanged.
        Input.axes["Vertical"] = 0;
        Host.Play(0.5f);
        Assert.Equal(new Vector3(0, 0, -0.5f), dog.transform.position);
        Assert.Equal(new Vector3(0, 0, -1), dog.transform.forward);
    }

    [Fact]
    public void OtherTagsLeavingChangeNothing()
    {
        // The original ball's collider leaving is not the dog, so the thrown copy stays active.
        ThrowAndLeave(ball);
        farmer.SendMessage("OnTriggerExit", dog.GetComponent<Collider>());
        Assert.True(Host.Thrown(farmer).activeSelf);
        Assert.False(ballOnDog.activeSelf || ball.activeSelf || BallMovement.dogHasBall || FarmerMovement.farmerHasBall);
    }
}
