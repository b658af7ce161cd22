using UnityEngine;
using Xunit;

public class PropsTests : Scene
{
    [Fact]
    public void DoorRotateTurnsMinus80AboutYOnce()
    {
        GameObject door = Make("door");
        Add<DoorRotate>(door);
        Frames(0.1f);
        Vector3 facing = door.transform.forward;
        Assert.Equal(new Vector3((float)-System.Math.Sin(80 * Mathf.Deg2Rad), 0, (float)System.Math.Cos(80 * Mathf.Deg2Rad)), facing);
    }
}
