/*
 * Covers pressure plates that slide a door away, vines that only red can clear, collectibles tied
 * to pause-menu cells, and a gun whose matching bullet opens a receiver. Each test stages segments
 * and objects, moves with key presses and host time, and then checks reminder text, outlines,
 * positions, cell colours and which objects were destroyed.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests : SceneTest
{
    [Fact]
    public void PlateUnderTheRightStackSlidesTheDoorAwayOnce()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var yellow = Stage.Segment("Yellow", At(0, 2, 0), 2);
        Ground(red, yellow);
        var ui = Stage.Interface();
        var door = Stage.Block("Door", At(5, 1, 5), Vector3.one);
        var plate = Stage.Plate("Plate", At(0, 1, 1), door);
        Begin(ui);

        // Red with yellow on top steps onto the plate. The door, starting at x 5, is expected part
        // way along (between 5.1 and 5.9) at 1.2 s and destroyed by 1.8 s, with the opening
        // message shown.
        Input.PressKey(KeyCode.W);
        host.Wait(1.2f);
        Assert.InRange(door.transform.position.x, 5.1f, 5.9f);
        host.Wait(0.6f);
        Assert.True(door == null);
        Assert.Equal("似乎什么地方打开了...", ui.remindText.text);
        host.Settle();
        Assert.Equal(ui.outScreenPos, ui.remindPanel.position);
        // Leaving and re-entering the plate after the door is gone must write no text, so the
        // plate acts only once.
        Press(KeyCode.S);
        ui.remindText.text = "";
        Press(KeyCode.W);
        Assert.Equal("", ui.remindText.text);
    }

    [Fact]
    public void PlateAsksForAnotherColourThenAnotherWeight()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var orange = Stage.Segment("Orange", At(2, 1, 0), 1);
        var yellow = Stage.Segment("Yellow", At(0, 2, 0), 2);
        Ground(red, orange, yellow);
        var ui = Stage.Interface();
        var door = Stage.Block("Door", At(5, 1, 5), Vector3.one);
        // Both plates share one door and ask for weights 3 and 1. The colour message comes first,
        // then the weight message from two different moves, and the door is still standing 3 s
        // later.
        Stage.Plate("Plate", At(1, 1, 0), door).targetWeight = 3;
        Stage.Plate("Plate", At(-1, 1, 0), door).targetWeight = 1;
        Begin(ui);

        Press(KeyCode.A);
        Assert.Equal("换个颜色在底下试试？", ui.remindText.text);
        Press(KeyCode.D);
        Assert.Equal(ui.outScreenPos, ui.remindPanel.position);
        Press(KeyCode.Q);
        Press(KeyCode.D);
        Assert.Equal("重量不匹配...", ui.remindText.text);
        // The text is cleared between the two weight checks so that the second message is known to
        // be freshly written.
        ui.remindText.text = "";
        Press(KeyCode.A);
        Press(KeyCode.A);
        Assert.Equal("重量不匹配...", ui.remindText.text);
        host.Wait(3);
        Assert.True(door != null);
    }

    [Fact]
    public void VineLightsForRedInRangeAndEClearsIt()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        Ground(red);
        var vine = Stage.Item<Vine>("Vine", At(0, 1, 2));
        var outline = vine.GetComponent<Outline>();
        Begin();

        // One step puts red at (0,1,1), next to the vine at (0,1,2), which is expected to light
        // its outline. E then destroys the vine.
        Press(KeyCode.W);
        Assert.True(outline.enabled);
        Press(KeyCode.E);
        Assert.True(vine == null);
    }

    [Fact]
    public void VineIgnoresOtherColours()
    {
        // Red is kept far from the vine so only orange comes near it. The vine is expected to stay
        // unlit and in place despite E.
        var red = Stage.Segment("Red", At(5, 1, 5), 0);
        var orange = Stage.Segment("Orange", At(0, 1, 0), 1);
        Ground(red, orange);
        var vine = Stage.Item<Vine>("Vine", At(0, 1, 2));
        Begin();

        Press(KeyCode.Q);
        Press(KeyCode.W);
        Press(KeyCode.E);
        Assert.False(vine.GetComponent<Outline>().enabled);
        Assert.True(vine != null);
    }

    [Fact]
    public void CollectibleShowsItsTextThenEPicksItIntoItsCell()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        Ground(red);
        var ui = Stage.Interface();
        var iso = Stage.Items("one", "two");
        var esc = Stage.Cells(ui, iso);
        // Index 1 ties the collectible to the second entry, "two", whose cell starts black while
        // unfound.
        var item = Stage.Collectible("Item", At(0, 1, 2), iso, 1);
        Begin(ui);
        Assert.Equal(Color.black.ToString(), esc.grids[1].img.color.ToString());

        Press(KeyCode.W);
        Assert.Equal("two", ui.remindText.text);
        Assert.True(item.GetComponent<Outline>().enabled);
        // Stepping away hides the panel. Coming back and pressing E marks the entry found,
        // destroys the item, whitens its cell and hides the panel again.
        Press(KeyCode.S);
        Assert.Equal(ui.outScreenPos, ui.remindPanel.position);
        Press(KeyCode.W);
        Press(KeyCode.E);
        Assert.True(iso.collections[1].isFound && item == null);
        Assert.Equal(Color.white.ToString(), esc.grids[1].img.color.ToString());
        Assert.Equal(ui.outScreenPos, ui.remindPanel.position);
    }


    [Fact]
    public void GunPickupThenTheMatchingBulletOpensTheReceiver()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var player = Ground(red);
        var gun = Stage.Zone<GetGunEvent>("Gun", At(0, 1, 1), Vector3.one);
        // The outline starts disabled so the pickup can be seen switching it on.
        gun.gameObject.AddComponent<Outline>().enabled = false;
        var receiver = Stage.Zone<Receiver>("Receiver", At(0, 1, 4), Vector3.one);
        var block = receiver.block = Stage.Block("Block", At(0, 1, 6), Vector3.one);
        Begin(Stage.Interface());

        var outline = gun.GetComponent<Outline>();
        // One second in, the outline is expected to be on but the gun not yet usable. Only after
        // Settle is the gun granted and its zone destroyed.
        Input.PressKey(KeyCode.W);
        host.Wait(1);
        Assert.True(outline.enabled && !player.canUseGun);
        host.Settle();
        Assert.True(player.canUseGun && gun == null);
        // Red's shot is expected to reach the receiver at z 4 and destroy the block at z 6,
        // leaving no bullet active.
        Press(KeyCode.F);
        Assert.True(block == null);
        Assert.Empty(Active("Bullet"));
    }

    [Fact]
    public void OtherBulletsPassTheReceiverAndShotsAreSpacedByTheInterval()
    {
        var orange = Stage.Segment("Orange", At(0, 1, 0), 1);
        var player = Ground(orange);
        // Gun use and facing are set directly, so the pickup is skipped.
        player.canUseGun = true;
        player.direction = Vector3.forward;
        var receiver = Stage.Zone<Receiver>("Receiver", At(0, 1, 3), Vector3.one);
        var block = receiver.block = Stage.Block("Block", At(0, 1, 6), Vector3.one);
        Begin();

        // Two F presses on consecutive frames give one bullet, so the second falls inside the shot
        // interval. Orange's bullet is expected to pass the receiver and vanish with the block
        // intact.
        Input.PressKey(KeyCode.F);
        host.Frame();
        Input.PressKey(KeyCode.F);
        host.Frame();
        Assert.Single(Active("Bullet"));
        host.Settle();
        Assert.Empty(Active("Bullet"));
        Assert.True(block != null);
    }
}
