/*
 * Checks small UI and prop scripts by running frames and then reading transforms, Image fill,
 * recorded GUI draws, joystick state and rigidbody forces. Widget gives the UI scripts a
 * RectTransform and an Image, and the other tests build their objects by hand.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Loading widgets, spinners, crosshairs, the keyboard joystick and the props.
public class WidgetTests : Scene
{
    static GameObject Widget()
    {
        // Both components are added so that a script put on the widget has an Image to drive.
        GameObject widget = Make("widget");
        widget.AddComponent<RectTransform>();
        widget.AddComponent<Image>();
        return widget;
    }

    [Fact]
    public void TheColourfulLoaderFillsAtItsSpeedAndRestartsEmpty()
    {
        GameObject widget = Widget();
        // At speed 0.5 the loader fills half per second: 0.5 at 1 s, capped at 1 by 2.02 s, and
        // empty again one frame later.
        widget.AddComponent<loadingcolorful>().speed = 0.5f;
        Frames(1f);
        Assert.Equal(0.5f, widget.GetComponent<Image>().fillAmount, 3);
        Frames(1.02f);
        Assert.Equal(1f, widget.GetComponent<Image>().fillAmount);
        Frames(0.02f);
        Assert.Equal(0f, widget.GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void SpinnersTurnOppositeWaysAndSimpleRotateInFifthsOfATurn()
    {
        GameObject clockwise = Widget();
        clockwise.AddComponent<SimpleLoading>();
        GameObject counter = Widget();
        counter.AddComponent<rotatetotate>();
        GameObject stepped = Widget();
        stepped.AddComponent<simplerotate>().rotateSpeed = 1f;
        // After 0.2 s SimpleLoading has turned 40 degrees with its up leaning to +x, and
        // rotatetotate has turned the same amount the other way. simplerotate has not moved yet.
        Frames(0.2f);
        Assert.Equal(new Vector3((float)System.Math.Sin(40 * Mathf.Deg2Rad), (float)System.Math.Cos(40 * Mathf.Deg2Rad), 0), clockwise.transform.up);
        Assert.Equal(new Vector3(-clockwise.transform.up.x, clockwise.transform.up.y, 0), counter.transform.up);
        Assert.Equal(Vector3.up, stepped.transform.up);
        // At 1.2 s, simplerotate with rotateSpeed 1 shows a 72 degree step, one fifth of a turn.
        Frames(1f);
        Assert.Equal(new Vector3((float)System.Math.Sin(72 * Mathf.Deg2Rad), (float)System.Math.Cos(72 * Mathf.Deg2Rad), 0), stepped.transform.up);
    }

    [Fact]
    public void CrosshairsDrawTheirTextureWhereTheAimIs()
    {
        Texture2D texture = new Texture2D(32, 32);
        GameObject camera = Make("camera");
        // Both crosshairs share one 32 by 32 texture. Crosshair draws it at 64 and Crosshair1 at
        // 32, in the order they were added, and GUI.color is white afterwards.
        camera.AddComponent<Crosshair>().CrosshairImg = texture;
        camera.AddComponent<Crosshair1>().CrosshairImg = texture;
        Frames(0.02f);
        Assert.Equal(2, GUI.drawn.Count);
        Rect big = GUI.drawn[0].Key;
        Rect small = GUI.drawn[1].Key;
        Assert.Equal("915.2 335.0 64.0 64.0", string.Format("{0:F1} {1:F1} {2:F1} {3:F1}", big.x, big.y, big.width, big.height));
        Assert.Equal("1001.6 178.4 32.0 32.0", string.Format("{0:F1} {1:F1} {2:F1} {3:F1}", small.x, small.y, small.width, small.height));
        Assert.Equal(Color.white, GUI.color);
    }

    [Fact]
    public void ACrosshairWithoutATextureDrawsNothing()
    {
        // No texture is set, so no draw call is recorded.
        Make("camera").AddComponent<Crosshair>();
        Frames(0.02f);
        Assert.Empty(GUI.drawn);
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsPlayer, true)]
    [InlineData(RuntimePlatform.Android, false)]
    public void OnTheWindowsPlayerTheKeyboardDrivesTheHiddenJoystick(RuntimePlatform platform, bool driven)
    {
        // Platform and axes are set before the first frame. On the Windows player the joystick is
        // hidden and takes the Horizontal and Vertical values; on Android it stays visible with a
        // zero axis.
        Application.platform = platform;
        Input.axes["Horizontal"] = 1f;
        Input.axes["Vertical"] = -0.5f;
        GameObject pad = Make("pad");
        EasyJoystick joystick = pad.AddComponent<EasyJoystick>();
        pad.AddComponent<ManualControl>().Joystick = joystick;
        Frames(0.02f);
        Assert.Equal(!driven, joystick.visible);
        Assert.Equal(driven ? 1f : 0f, joystick.axis.x);
        Assert.Equal(driven ? -0.5f : 0f, joystick.axis.y);
    }

    [Fact]
    public void TheDoorTurnsMinus80DegreesAboutYOnce()
    {
        GameObject door = Make("door");
        door.AddComponent<DoorRotate>();
        // After 0.1 s the door faces -80 degrees about y, with its forward leaning to -x.
        Frames(0.1f);
        Assert.Equal(new Vector3(-(float)System.Math.Sin(80 * Mathf.Deg2Rad), 0, (float)System.Math.Cos(80 * Mathf.Deg2Rad)), door.transform.forward);
    }

    [Fact]
    public void BumpingThingsPushesThemAlongTheHerosFacing()
    {
        GameObject hero = Make("hero");
        // Turning 90 degrees about y points the hero along +x, and the bump pushes the "things"
        // box with one force of 100 along that facing.
        hero.transform.rotation = Quaternion.Euler(0, 90, 0);
        hero.AddComponent<mainscenehero>();
        GameObject box = Make("box", "things");
        box.AddComponent<Rigidbody>();
        // The hit is delivered as a message, the way the engine reports a CharacterController
        // collision.
        hero.SendMessage("OnControllerColliderHit", new ControllerColliderHit(box.AddComponent<BoxCollider>()));
        Assert.Equal(new Vector3(100, 0, 0), Assert.Single(box.GetComponent<Rigidbody>().forces));
    }
}
