/*
 * Runs the walking, control-switching and companion rules through whole scenes. Each test stages
 * segments, blocks and pets, starts the host and feeds key presses, then checks where objects end
 * up.
 */
using UnityEngine;
using Xunit;

public class WalkTests : SceneTest
{
    [Fact]
    public void StackTurnsAndMovesOneCellUnlessAWallIsAhead()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var orange = Stage.Segment("Orange", At(0, 2, 0), 1);
        Ground(red, orange);
        // The wall spans y 0.5 to 2.5 at z 2, so it blocks the stack once it stands at z 1 facing
        // +z.
        Stage.Block("Wall", At(0, 1.5f, 2), At(1, 2, 1));
        Begin();

        Press(KeyCode.D);
        Press(KeyCode.W);
        // D then W leave the stack one cell along +x and one along +z, with both segments facing
        // forward again.
        Assert.Equal(At(1, 1, 1), red.transform.position);
        Assert.Equal(At(1, 2, 1), orange.transform.position);
        Assert.True(red.transform.rotation == Quaternion.identity && orange.transform.rotation == Quaternion.identity);

        Press(KeyCode.A);
        Press(KeyCode.W);
        // After A brings it back to x 0, W faces the wall at z 2, so orange stays at z 1.
        Assert.Equal(At(0, 2, 1), orange.transform.position);
    }

    [Fact]
    public void KeysAreIgnoredWhileAMoveRunsAndWithNoGroundAhead()
    {
        var red = Stage.Segment("Red", At(10, 1, 0), 0);
        Ground(red);
        Begin();

        // A second A pressed one frame into the first move adds no step: after settling, red has
        // moved one cell only.
        Input.PressKey(KeyCode.A);
        host.Frame();
        Input.PressKey(KeyCode.A);
        host.Settle();
        Assert.Equal(At(9, 1, 0), red.transform.position);

        Press(KeyCode.D);
        // D returns red to x 10. The next D would step to x 11, past the ground, so red only turns
        // to face +x.
        Press(KeyCode.D);
        Assert.Equal(At(10, 1, 0), red.transform.position);
        Assert.True(red.transform.rotation == Quaternion.LookRotation(Vector3.right));
    }

    [Fact]
    public void SwitchSkipsACoveredSegmentAndMovesReminderHudAndCamera()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var orange = Stage.Segment("Orange", At(3, 1, 0), 1);
        var yellow = Stage.Segment("Yellow", At(1, 2, 0), 2);
        Ground(red, orange, yellow);
        // The pillar lifts yellow to y 2 at x 1.
        Stage.Block("Pillar", At(1, 1, 0), Vector3.one);
        var ui = Stage.Interface();
        var pivot = Stage.CameraRig(red.transform.position).transform.parent;
        Begin(ui);
        Assert.Same(red.UIsprite, ui.controlSegSprite.sprite);

        Input.PressKey(KeyCode.Q);
        host.Frame();
        host.Frame();
        // Two frames into the switch, the pivot sits between red's x 0 and orange's x 3, so the
        // camera moves over time rather than jumping.
        Assert.InRange(pivot.position.x, 0.1f, 2.9f);
        host.Settle();
        Assert.Same(orange, Player.Instance.controlSeg);
        Assert.True(orange.controlReminder.activeSelf);
        Assert.False(red.controlReminder.activeSelf);
        Assert.Same(orange.UIsprite, ui.controlSegSprite.sprite);
        Assert.Equal(orange.transform.position, pivot.position);

        Press(KeyCode.Q);
        Press(KeyCode.A);
        // Yellow now stands on red and covers it, so the next two Q presses go to orange and
        // yellow and pass red by.
        Assert.Equal(At(0, 2, 0), yellow.transform.position);
        Press(KeyCode.Q);
        Assert.Same(orange, Player.Instance.controlSeg);
        Press(KeyCode.Q);
        Assert.Same(yellow, Player.Instance.controlSeg);
    }

    [Fact]
    public void CompanionClimbsOntoASegmentRidesAlongAndStepsDown()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var pet = Stage.Pet("Pet", At(-1, 1, 0));
        Ground(red, pet);
        Begin();

        // Q hands control from red to the pet, whose D step lands it on top of red.
        Press(KeyCode.Q);
        Press(KeyCode.D);
        Assert.Equal(At(0, 2, 0), pet.transform.position);

        Press(KeyCode.Q);
        Assert.Same(red, Player.Instance.controlSeg);
        Press(KeyCode.D);
        // Moving red carries the pet one cell along with it.
        Assert.Equal(At(1, 2, 0), pet.transform.position);

        Press(KeyCode.Q);
        Press(KeyCode.D);
        // From red's top, a D step drops the pet to the ground at x 2.
        Assert.Equal(At(2, 1, 0), pet.transform.position);
        Press(KeyCode.D);
        Assert.Equal(At(3, 1, 0), pet.transform.position);
    }

    [Fact]
    public void CompanionStopsAtAnotherCompanionATallWallAndAnEdge()
    {
        var pet = Stage.Pet("Pet", At(0, 1, 0));
        Ground(pet);
        // Stray is not part of the player's body, yet it still blocks the pet.
        Stage.Pet("Stray", At(1, 1, 0));
        Stage.Block("Wall", At(-1, 1.5f, 0), At(1, 2, 1));
        // Placed at z 10 after staging, the pet has no ground ahead when W would step to z 11.
        pet.transform.position = At(0, 1, 10);
        Begin();

        Press(KeyCode.W);
        Assert.Equal(At(0, 1, 10), pet.transform.position);
        pet.transform.position = At(0, 1, 0);
        Press(KeyCode.D);
        Assert.Equal(At(0, 1, 0), pet.transform.position);
        // The wall is two units tall, too high for the pet to climb, unlike a one-high segment.
        Press(KeyCode.A);
        Assert.Equal(At(0, 1, 0), pet.transform.position);
    }
}
