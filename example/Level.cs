using UnityEngine;

/// <summary>
/// The one scene: red (id 0) and orange (id 1) at the start; north the bubble and the elevator
/// under the door up to the high ground, the friend on its pillar, then east the plate that opens
/// the door and the waterfall into a pit; west the pet; east the vine, the collectibles, the gun
/// and the receiver; south the see-through walls, the swing and the wheel.
/// </summary>
public static class Level
{
    static Vector3 At(float x, float y, float z) => new Vector3(x, y, z);

    public static UIManager Build()
    {
        Stage.Block("Ground", At(1.5f, 0, 3), At(16, 1, 15));
        Stage.Block("PitFloor", At(10, -2, 5), Vector3.one);
        Stage.Block("HighGround", At(0.5f, 1.5f, 9), At(6, 2, 3));
        Stage.Block("TallWallA", At(0, 2, -3), At(1, 3, 1));
        Stage.Block("TallWallB", At(1, 2, -3), At(1, 3, 1));
        Stage.Block("Pillar", At(2, 1, 4), Vector3.one);
        var door = Stage.Block("Door", At(2, 3, 7), Vector3.one);
        var gate = Stage.Block("Gate", At(9, 1, -1), Vector3.one);

        var red = Stage.Segment("Red", At(0, 1, 0), 0);
        var orange = Stage.Segment("Orange", At(0, 1, -1), 1);
        var yellow = Stage.Segment("Yellow", At(2, 2, 4), 2);
        var pet = Stage.Pet("Pet", At(-4, 1, -2));
        Stage.Player(red, orange);

        var ui = Stage.Interface();
        var iso = Stage.Items("一枚闪亮的贝壳。", "一根轻飘飘的羽毛。");
        Stage.Cells(ui, iso);
        ui.controlSegSprite.gameObject.SetActive(false);
        Stage.Title(ui.controlSegSprite.gameObject);
        Stage.CameraRig(red.transform.position);

        Stage.Zone<StartEvent>("StartTalk", At(0, 1, 1), Vector3.one).tutorialScene = Stage.Thing("TutorialArea", At(1, 1, 1));
        Stage.Zone<FirstSeeBubble>("BubbleTalk", At(0, 1, 6), Vector3.one);
        Stage.Bubble("Bubble", At(0, 1, 7), 1, 0);
        Stage.Elevator("Elevator", At(2, 1, 7), 1, 2);
        Stage.Plate("Plate", At(6, 1, 5), door);
        Stage.Waterfall("Waterfall", At(10, 1, 5));

        var rescue = Stage.Zone<RescueFriend>("FriendTalk", At(1, 1, 4), Vector3.one);
        rescue.gameObject.AddComponent<Rigidbody>();
        rescue.target = yellow;
        rescue.targetCol = new Color(1, 0.8f, 0);
        var meet = Stage.Zone<Meet_Pet_Event>("PetMeet", At(-2, 1, 0), Vector3.one);
        meet.pet = pet;
        meet.targetScene = Stage.Thing("PetCage", At(-4, 1, -2));
        var join = Stage.Zone<Get_Pet_Event>("PetJoin", At(-3, 1, 5), Vector3.one);
        join.pet = pet;
        join.targetScene = Stage.Thing("PetHome", At(-4, 1, 5));

        Stage.Zone<FirstMeetVine>("VineTalk", At(2, 1, 0), Vector3.one);
        Stage.Item<Vine>("Vine", At(4, 1, 0));
        Stage.Zone<CollectionEvent>("ItemTalk", At(5, 1, 0), Vector3.one);
        Stage.Collectible("Shell", At(8, 1, 0), iso, 0);
        Stage.Collectible("Feather", At(6, 1, -3), iso, 1);
        var gun = Stage.Zone<GetGunEvent>("Gun", At(2, 1, -1), Vector3.one);
        gun.gameObject.AddComponent<Outline>().enabled = false;
        var receiver = Stage.Zone<Receiver>("Receiver", At(6, 1, -1), Vector3.one);
        receiver.targetId = 1;
        receiver.block = gate;

        Stage.Thing("Swing", At(-3, 1, -3)).AddComponent<QiuQian>();
        var wheel = Stage.Thing("Wheel", At(3, 1, -3));
        wheel.AddComponent<Rigidbody>();
        var spin = wheel.AddComponent<ExampleWheelController>();
        spin.acceleration = 10;
        spin.motionVectorRenderer = Stage.Thing("WheelBlur", At(3, 1, -3), wheel.transform).AddComponent<Renderer>();
        return ui;
    }
}
