using UnityEngine;
using Xunit;

// One class, so the tests run one after another: the static flags and the engine's state are shared.
public class JobTests
{
    GameObject farmer, ball, ballOnDog, dog;

    public JobTests()
    {
        (farmer, ball, ballOnDog, dog) = Host.Scene();
        FarmerMovement.farmerHasBall = true;
        BallMovement.dogHasBall = false;
    }

    [Fact]
    public void DogMovesAlongAxisFacingItWithinBounds()
    {
        Input.SetAxis("Horizontal", 1);
        Host.Play(0.5f);
        Assert.Equal(10, dog.transform.position.x, 3);
        Assert.Equal(new Vector3(1, 0, 0), dog.transform.forward);
        Host.Play(1);
        Assert.Equal(15.5f, dog.transform.position.x);
    }

    [Fact]
    public void FarmerThrowsCopyAfterThreeSecondsThenFacesDog()
    {
        Host.Play(2.9f);
        Assert.True(Host.Thrown(farmer) == null);
        Host.Play(0.2f);
        var copy = Host.Thrown(farmer);
        var rb = copy.GetComponent<Rigidbody>();
        Assert.Equal(ball.transform.position, copy.transform.position);
        Assert.True(rb.useGravity);
        Assert.InRange(rb.velocity.magnitude, 5, 10);
        Assert.True(rb.velocity.y >= 0);
        Assert.False(ball.activeSelf);
        Assert.Equal((dog.transform.position - farmer.transform.position).normalized, farmer.transform.forward);
        Host.Play(3);
        Assert.True(copy == null);
    }

    [Fact]
    public void DogPicksUpBall()
    {
        Host.Play(3.1f);
        Host.Thrown(farmer).SendMessage("OnTriggerExit", dog.GetComponent<Collider>());
        Assert.False(Host.Thrown(farmer).activeSelf);
        Assert.True(ballOnDog.activeSelf);
        Assert.False(ballOnDog.GetComponent<Rigidbody>().useGravity);
        Assert.True(BallMovement.dogHasBall);
    }

    [Fact]
    public void FarmerTakesBallBack()
    {
        Host.Play(3.1f);
        Host.Thrown(farmer).SendMessage("OnTriggerExit", dog.GetComponent<Collider>());
        farmer.SendMessage("OnTriggerExit", ballOnDog.GetComponent<Collider>());
        Assert.False(ballOnDog.activeSelf);
        Assert.True(ball.activeSelf);
        Assert.True(FarmerMovement.farmerHasBall);
    }
}
