/*
 * Covers what carries or drops a stack: bubbles and elevators that lift it, waterfalls that let it
 * fall, and bubbles made with E. Tests stage segments, move them with keys and host time, and
 * check segment and bubble positions, the isFloatingUp state, control flags and reminder text. In
 * these tests isFloatingUp is 1 for a bubble waiting below and -1 once it has carried a stack up.
 */
using UnityEngine;
using Xunit;

public class RideTests : SceneTest
{
    [Fact]
    public void BubbleCarriesTheStackUpThenGoesBackEmpty()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var player = Ground(red);
        var bubble = Stage.Bubble("Bubble", At(0, 1, 1), 1, 0);
        Stage.Block("Ledge", At(0, 1.5f, 2), At(1, 2, 1));
        Begin();

        // Half a second in, red is expected on the bubble cell (0,1,1) with control locked. Once
        // settled it is at (0,3,1): with its centre at y 3, its base at 2.5 meets the top of the
        // ledge centred at 1.5 with height 2.
        Input.PressKey(KeyCode.W);
        host.Wait(0.5f);
        Assert.False(player.canControl);
        Assert.Equal(At(0, 1, 1), red.transform.position);
        host.Settle();
        Assert.Equal(At(0, 3, 1), red.transform.position);
        Assert.Equal(-1, bubble.isFloatingUp);
        Assert.True(player.canControl);

        // Stepping onto the ledge at (0,3,2) sends the empty bubble back to (0,1,1) with
        // isFloatingUp 1 again.
        Press(KeyCode.W);
        Assert.Equal(At(0, 3, 2), red.transform.position);
        Assert.Equal(At(0, 1, 1), bubble.transform.position);
        Assert.Equal(1, bubble.isFloatingUp);
    }

    [Fact]
    public void BubbleRefusesAnotherColourAndAnotherSizeAndLeavingHidesTheHint()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var orange = Stage.Segment("Orange", At(3, 1, 0), 1);
        var yellow = Stage.Segment("Yellow", At(3, 2, 0), 2);
        var player = Ground(red, orange, yellow);
        player.canUseGun = true;
        var ui = Stage.Interface();
        var bubble = Stage.Bubble("Bubble", At(1, 1, 0), 1, 1);
        var wide = Stage.Bubble("Wide", At(-1, 1, 0), 2);
        Begin(ui);

        // Red entering the bubble at x 1 gets the colour message. Stepping back hides the hint,
        // and a shot is expected to leave the wide bubble where it is.
        Press(KeyCode.D);
        Assert.Equal("这个泡泡只接纳颜色一致的方块...", ui.remindText.text);
        Press(KeyCode.A);
        Assert.Equal(ui.outScreenPos, ui.remindPanel.position);
        Press(KeyCode.F);
        Assert.Equal(At(-1, 1, 0), wide.transform.position);

        // After a control switch, the stack entering the bubble at x 1 gets the size message and
        // the bubble stays put. The text is then cleared so that the same message from the wide
        // bubble is known to be new.
        Press(KeyCode.Q);
        Press(KeyCode.A);
        Press(KeyCode.A);
        Assert.Equal("大小不匹配...", ui.remindText.text);
        Assert.Equal(At(1, 1, 0), bubble.transform.position);

        ui.remindText.text = "";
        Press(KeyCode.Q);
        Press(KeyCode.A);
        Assert.Equal("大小不匹配...", ui.remindText.text);
        Assert.Equal(At(-1, 1, 0), wide.transform.position);
    }

    [Fact]
    public void BubbleAndElevatorTakeAStackOfThreeOfTheirWeight()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var orange = Stage.Segment("Orange", At(0, 2, 0), 1);
        var yellow = Stage.Segment("Yellow", At(0, 3, 0), 2);
        var low = Stage.Segment("Low", At(5, 1, 0), 0);
        var middle = Stage.Segment("Middle", At(5, 2, 0), 1);
        var top = Stage.Segment("Top", At(5, 3, 0), 2);
        Ground(red, orange, yellow, low, middle, top);
        Stage.Bubble("Bubble", At(0, 1, 1), 3);
        Stage.Elevator("Elevator", At(5, 1, 1), 3, 3);
        Begin();

        // Worked numbers: the bubble lifts yellow from y 3 to 5, two cells as in the first bubble
        // test. The elevator staged with a last argument of 3 lifts top from y 3 to 6, three
        // cells.
        Press(KeyCode.W);
        Assert.Equal(At(0, 5, 1), yellow.transform.position);
        Press(KeyCode.Q);
        Press(KeyCode.W);
        Assert.Equal(At(5, 6, 1), top.transform.position);
    }

    [Fact]
    public void ElevatorRidesOnlyWhenItsPathIsClear()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        Ground(red);
        var ui = Stage.Interface();
        var elevator = Stage.Elevator("Elevator", At(0, 1, 1), 1, 2);
        var door = Stage.Block("Door", At(0, 3, 1), Vector3.one);
        Begin(ui);

        // The door at (0,3,1) sits in the elevator's path, so W gives the blocked message. Once it
        // is destroyed, the ride ends in that same cell, two above the start.
        Press(KeyCode.W);
        Assert.Equal("泡泡的路被挡住了", ui.remindText.text);
        Press(KeyCode.S);
        Object.Destroy(door);
        Press(KeyCode.W);
        Assert.Equal(At(0, 3, 1), red.transform.position);
        Assert.Equal(-1, elevator.isFloatingUp);
    }

    [Fact]
    public void WaterfallDropsTheStackKeptStacked()
    {
        var red = Stage.Segment("Red", At(0, 1, 10), 0);
        var yellow = Stage.Segment("Yellow", At(0, 2, 10), 2);
        var player = Ground(red, yellow, Stage.Segment("Orange", At(-2, 1, 11), 1));
        player.canUseGun = true;
        Stage.Waterfall("Waterfall", At(0, 1, 11));
        var branch = Stage.Block("Branch", At(0, 3, 11), Vector3.one);
        Begin();

        // A single orange bullet is expected at height 1, so the shot is not carried down by the
        // waterfall. The red and yellow stack then steps in and drops two cells, keeping its
        // order, while the branch above stays at y 3.
        Press(KeyCode.Q);
        Press(KeyCode.D);
        Press(KeyCode.F);
        Assert.Equal(1, Assert.Single(Active("OrangeBullet")).transform.position.y);
        Press(KeyCode.Q);
        Press(KeyCode.W);
        Assert.Equal(At(0, -1, 11), red.transform.position);
        Assert.Equal(At(0, 0, 11), yellow.transform.position);
        Assert.Equal(At(0, 3, 11), branch.transform.position);
    }

    [Fact]
    public void WaterfallIsBlockedByAnythingButAWallBelow()
    {
        var red = Stage.Segment("Red", At(0, 1, 10), 0);
        Ground(red);
        var ui = Stage.Interface();
        Stage.Waterfall("Waterfall", At(0, 1, 11));
        // A block tagged Untagged below the waterfall cell stops the fall. Red is expected to
        // stand in the waterfall cell with the blocked message and still able to move.
        Stage.Block("Rock", At(0, -1, 11), Vector3.one, "Untagged");
        Begin(ui);

        Press(KeyCode.W);
        Assert.Equal("瀑布被挡住了", ui.remindText.text);
        Assert.Equal(At(0, 1, 11), red.transform.position);
        Assert.True(Player.Instance.canMove);
    }


    [Fact]
    public void GeneratorReplacesTheLastBubbleOneCellAheadOfTheBottom()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var orange = Stage.Segment("Orange", At(0, 2, 0), 1);
        var player = Ground(red, orange, Stage.Segment("Yellow", At(3, 1, 0), 2));
        Begin();

        // The two-segment stack at (0,1,1) makes a bubble of weight 2 one cell ahead at (0,1,2).
        // After D, a new bubble at (2,1,1) replaces it, so only one bubble is active. Single
        // yellow at (3,1,0) then makes one of weight 1 at (4,1,0), one cell along +x, the
        // direction of the last move.
        Press(KeyCode.W);
        Press(KeyCode.E);
        Assert.Equal(At(0, 1, 2), player.lastBubble.transform.position);
        Assert.Equal(2, player.lastBubble.GetComponent<Cloud>().weight);
        Press(KeyCode.D);
        Press(KeyCode.E);
        Assert.Equal(At(2, 1, 1), Assert.Single(Active("Bubble")).transform.position);
        Press(KeyCode.Q);
        Press(KeyCode.E);
        Assert.Equal(At(4, 1, 0), player.lastBubble.transform.position);
        Assert.Equal(1, player.lastBubble.GetComponent<Cloud>().weight);
    }

    [Fact]
    public void GeneratorRemovesTheLastBubbleButSpawnsNoneInATakenCell()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        Ground(red);
        Stage.Block("Wall", At(0, 1.5f, 2), At(1, 2, 1));
        Begin();

        // The first E makes a bubble at (2,1,0). After moving to (0,1,1), the cell ahead, (0,1,2),
        // lies inside the wall spanning y 0.5 to 2.5, so the old bubble is removed and no new one
        // appears.
        Press(KeyCode.D);
        Press(KeyCode.E);
        Assert.Single(Active("Bubble"));
        Press(KeyCode.A);
        Press(KeyCode.W);
        Press(KeyCode.E);
        Assert.Empty(Active("Bubble"));
    }
}
