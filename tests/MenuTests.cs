/*
 * Covers the title menu, the pause panel with its item cells, the camera rig, walls that fade
 * between camera and block, and two parts that animate on their own. Scenes are driven by key
 * presses and named host commands such as "hover start", "drag 10 5" or "hold up 60". The tests
 * then read transforms, colours, material values and Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void TitleStartFadesItThenGivesControlAndExitQuits()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var player = Ground(red);
        // Control is off and the HUD hidden, so the first D press is expected to leave red in
        // place until start is clicked.
        player.canControl = false;
        var ui = Stage.Interface();
        var hud = ui.controlSegSprite.gameObject;
        hud.SetActive(false);
        var title = Stage.Title(hud);
        // Child 1 of the title is the start button, whose scale and image colour are checked.
        var start = title.transform.GetChild(1);
        bool quit = false;
        // The exit click is observed through this flag.
        Application.quitting += () => quit = true;
        Begin(ui);

        Press(KeyCode.D);
        Assert.Equal(At(0, 1, 0), red.transform.position);
        host.Run("hover start");
        Assert.Equal(Vector3.one * 1.2f, start.localScale);
        host.Run("leave start");
        Assert.Equal(Vector3.one, start.localScale);
        host.Run("click exit");
        Assert.True(quit);

        var image = start.GetComponent<Image>();
        host.Run("click start");
        Assert.Equal(0, image.color.a);
        Assert.True(player.canControl && hud.activeSelf && title == null);
    }

    [Fact]
    public void EscapePausesAndShowsCellsThenResumes()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var player = Ground(red);
        var ui = Stage.Interface();
        var iso = Stage.Items("one", "two");
        // Only entry 1 is marked found, so cell 0 is expected to show the placeholder text and
        // cell 1 its own text on a white image.
        iso.collections[1].isFound = true;
        var esc = Stage.Cells(ui, iso);
        Begin(ui);

        // Escape sets timeScale to 0, which makes deltaTime 0, and moves the panel to the origin.
        // A second Escape restores 1 and parks the panel at y 1000.
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, ui.EscPanel.position);
        host.Run("click cell0");
        Assert.Equal("？？？", esc.description.text);
        host.Run("click cell1");
        Assert.Equal("two", esc.description.text);
        Assert.Equal(Color.white.ToString(), esc.grids[1].img.color.ToString());
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(At(0, 1000, 0), ui.EscPanel.position);

        // With control off, Escape is expected to leave time running.
        player.canControl = false;
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraFollowsTurnsWhileDraggedAndSnapsBack()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        Ground(red);
        var camera = Stage.CameraRig(red.transform.position).transform;
        Begin();

        Press(KeyCode.D);
        Assert.Equal(At(1, 1, 0), camera.parent.position);
        host.Run("drag 10 5");
        Assert.Equal(At(-10, 20, 0), camera.localEulerAngles);
        // The second drag, 50 in y, only takes pitch from -10 to -30, so pitch is expected to stop
        // there. Release snaps back to (45,0,0).
        host.Run("drag 0 50");
        Assert.Equal(At(-30, 20, 0), camera.localEulerAngles);
        host.Run("release");
        Assert.Equal(At(45, 0, 0), camera.localEulerAngles);
    }

    [Fact]
    public void WallBetweenCameraAndBlockFadesUntilAnotherIsHit()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var orange = Stage.Segment("Orange", At(1, 1, 0), 1);
        Ground(red, orange);
        var first = Stage.Block("First", At(0, 2, -2), At(1, 3, 1)).GetComponent<Renderer>().material;
        var second = Stage.Block("Second", At(1, 2, -2), At(1, 3, 1)).GetComponent<Renderer>().material;
        Stage.CameraRig(red.transform.position);
        Begin();
        Assert.Equal(0.5f, first.color.a);

        Press(KeyCode.Q);
        Assert.Equal(1, first.color.a);
        Assert.Equal(0.5f, second.color.a);
        // Moving orange from x 1 to x 2 takes it out from behind the second block, whose alpha is
        // then expected back at 1.
        Press(KeyCode.D);
        Assert.Equal(1, second.color.a);
    }

    [Fact]
    public void SwingFollowsASineOfElapsedTime()
    {
        var swing = Stage.Thing("Swing", Vector3.zero).AddComponent<QiuQian>();
        Begin();

        host.Wait(1);
        // The expected elapsed time is 61 frames of 1/60 s, one frame beyond the waited second,
        // and it is compared to three decimals.
        Assert.Equal(20 * Mathf.Sin(2 * 61 / 60f), swing.transform.localEulerAngles.x, 3);
    }

    [Fact]
    public void WheelSpinsUnderTorqueAndShowsClampedMotion()
    {
        var wheel = Stage.Thing("Wheel", Vector3.zero);
        var body = wheel.AddComponent<Rigidbody>();
        var spin = wheel.AddComponent<ExampleWheelController>();
        spin.acceleration = 10;
        var blur = spin.motionVectorRenderer = wheel.AddComponent<Renderer>();
        int motion = Shader.PropertyToID("_MotionAmount");
        Begin();

        // Expected numbers with acceleration 10: the motion amount is 0.1 after the first hold. It
        // is capped at 0.25 once angular velocity x reaches -100, and holding down flips its sign
        // to -0.25.
        host.Run("hold up 60");
        Assert.Equal(0.1f, blur.material.GetFloat(motion), 3);
        host.Run("hold up 600");
        Assert.Equal(-100, body.angularVelocity.x, 3);
        Assert.Equal(0.25f, blur.material.GetFloat(motion));
        host.Run("hold down 1200");
        Assert.Equal(-0.25f, blur.material.GetFloat(motion));
    }
}
