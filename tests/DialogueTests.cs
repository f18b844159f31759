/*
 * Plays dialogue, rescue and pet-joining zones through a staged scene. Each test places segments
 * and zones, starts play with Begin, advances by feeding keys and host time, and then checks the
 * reminder panel, the player's control flag, body order and ids, and which objects are gone. A
 * destroyed object is expected to compare equal to null, and that is how removal is checked.
 */
using UnityEngine;
using Xunit;

public class DialogueTests : SceneTest
{
    [Fact]
    public void StartTalkShowsLinesLocksControlThenRemovesTheTutorial()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var player = Ground(red);
        var ui = Stage.Interface();
        var talk = Stage.Zone<StartEvent>("Talk", At(0, 1, 1), Vector3.one);
        var tutorial = talk.tutorialScene = Stage.Thing("Tutorial", At(5, 1, 5));
        Begin(ui);

        // Times add up: the first line is expected by 0.5 s and the second by 2.5 s. By 4.5 s the
        // panel is off screen and control is back.
        Input.PressKey(KeyCode.W);
        host.Wait(0.5f);
        Assert.Equal("泡泡不见了...暂时回不去了。", ui.remindText.text);
        Assert.Same(ui.spriteDic[0], ui.whoIsTaklingImg.sprite);
        Assert.Equal(ui.targetPos, ui.remindPanel.position);
        Assert.False(player.canControl);
        host.Wait(2);
        Assert.Equal("开始登山之旅吧！", ui.remindText.text);
        host.Wait(2);
        Assert.Equal(ui.outScreenPos, ui.remindPanel.position);
        Assert.True(player.canControl && tutorial != null);
        // Stepping off the zone and back on is what removes both the tutorial object and the zone
        // itself within 2 s, with control kept.
        Input.PressKey(KeyCode.S);
        host.Wait(0.5f);
        Input.PressKey(KeyCode.W);
        host.Wait(1.5f);
        Assert.True(tutorial == null && talk == null && player.canControl);
    }

    [Fact]
    public void ATalkThatRemovesOnlyItselfDoesNotPlayAgain()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        Ground(red);
        var ui = Stage.Interface();
        var talk = Stage.Zone<CollectionEvent>("Talk", At(0, 1, 1), Vector3.one);
        Begin(ui);

        // Only the component is expected to be destroyed, with its GameObject kept. Clearing the
        // text before re-entry shows that no second talk writes to it.
        Press(KeyCode.W);
        Assert.True(talk == null && talk.gameObject != null);
        Press(KeyCode.S);
        ui.remindText.text = "";
        Press(KeyCode.W);
        Assert.Equal("", ui.remindText.text);
        Assert.True(Player.Instance.canControl);
    }

    [Fact]
    public void RescuedFriendJoinsTheBodyAndCanBeTaken()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var player = Ground(red);
        var friend = Stage.Segment("Friend", At(3, 1, 3), 2);
        var rescue = Stage.Zone<RescueFriend>("Rescue", At(0, 1, 1), Vector3.one);
        rescue.gameObject.AddComponent<Rigidbody>();
        rescue.target = friend;
        Begin(Stage.Interface());

        Input.PressKey(KeyCode.W);
        host.Wait(6.5f);
        Input.PressKey(KeyCode.S);
        host.Wait(0.5f);
        Input.PressKey(KeyCode.W);
        host.Settle();
        // friend was staged with id 2 and is expected to be renumbered to 1, its index in body,
        // with the total counting both segments.
        Assert.Equal(new Segment[] { red, friend }, player.body);
        Assert.Equal(1, friend.id);
        Assert.Equal(2, player.segmentTotalNum);
        Press(KeyCode.Q);
        Assert.Same(friend, player.controlSeg);
    }

    [Fact]
    public void PetWalksSixCellsThenStepsAndJoins()
    {
        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var player = Ground(red);
        var pet = Stage.Pet("Pet", At(3, 1, 0));
        var meet = Stage.Zone<Meet_Pet_Event>("Meet", At(0, 1, 1), Vector3.one);
        var cage = meet.targetScene = Stage.Thing("Cage", At(3, 1, 0));
        meet.pet = pet;
        var join = Stage.Zone<Get_Pet_Event>("Join", At(0, 1, 2), Vector3.one);
        var home = join.targetScene = Stage.Thing("Home", At(3, 1, 7));
        join.pet = pet;
        Begin(Stage.Interface());

        // The pet starts at (3,1,0) and is expected six cells on along z at (3,1,6). On joining it
        // moves to (2,1,7), one cell back in x and one on in z, and becomes body[1] with id 1.
        Press(KeyCode.W);
        Assert.Equal(At(3, 1, 6), pet.transform.position);
        Assert.True(cage == null);
        Press(KeyCode.W);
        Assert.Equal(At(2, 1, 7), pet.transform.position);
        Assert.Same(pet, player.body[1]);
        Assert.Equal(1, pet.id);
        Assert.Equal(2, player.segmentTotalNum);
        Assert.True(home == null && player.canControl);
    }
}
