using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects in code with the inspector values, children and prefabs that the scripts
/// read, as the editor's scene file would hold them.
/// </summary>
public static class Stage
{
    public static GameObject Thing(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        var thing = new GameObject(name) { tag = tag };
        thing.transform.parent = parent;
        thing.transform.position = position;
        return thing;
    }

    public static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>A solid box with its own renderer; walls and ground are tagged wall.</summary>
    public static GameObject Block(string name, Vector3 position, Vector3 size, string tag = "wall")
    {
        var block = Thing(name, position, null, tag);
        block.AddComponent<Collider>().size = size;
        block.AddComponent<Renderer>();
        return block;
    }

    /// <summary>A trigger box carrying the script T.</summary>
    public static T Zone<T>(string name, Vector3 position, Vector3 size, string tag = "Untagged") where T : Component, new()
    {
        var zone = Thing(name, position, null, tag);
        var box = zone.AddComponent<Collider>();
        box.isTrigger = true;
        box.size = size;
        return zone.AddComponent<T>();
    }

    /// <summary>A slim trigger one cell high, so a stack is found once it is well inside.</summary>
    public static T Pad<T>(string name, Vector3 position, string tag = "Untagged") where T : Component, new() =>
        Zone<T>(name, position, new Vector3(0.2f, 1, 0.2f), tag);

    /// <summary>A trigger reaching into the cells around it, tagged special so none walks in.</summary>
    public static T Item<T>(string name, Vector3 position) where T : Component, new()
    {
        var item = Zone<T>(name, position, new Vector3(1.4f, 1, 1.4f), "special");
        item.gameObject.AddComponent<Outline>().enabled = false;
        return item;
    }

    public static Segment Segment(string name, Vector3 position, int colour) => Body<Segment>(name, position, colour, "seg");

    public static Pet Pet(string name, Vector3 position) => Body<Pet>(name, position, -1, "pet");

    static T Body<T>(string name, Vector3 position, int colour, string tag) where T : Segment, new()
    {
        var body = Thing(name, position, null, tag);
        body.AddComponent<Collider>();
        var segment = body.AddComponent<T>();
        segment.moveTime = 0.25f;
        segment.UIsprite = Blank(name);
        segment.controlReminder = Thing(name + "Reminder", position + Vector3.up, body.transform);
        segment.controlReminder.SetActive(false);
        var bullet = Thing(name + "Bullet", Vector3.zero, null, "bullet");
        bullet.AddComponent<Collider>().size = Vector3.one * 0.2f;
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Bullet>().id = colour;
        SceneManager.KeepAsPrefab(bullet);
        segment.bullet = bullet;
        return segment;
    }

    public static Cloud Bubble(string name, Vector3 position, int weight, int targetId = -1)
    {
        var bubble = Pad<Cloud>(name, position, "bubble");
        bubble.weight = weight;
        bubble.targetId = targetId;
        bubble.height = 2;
        bubble.floatTime = 1;
        bubble.isFloatingUp = 1;
        return bubble;
    }

    public static Elevator Elevator(string name, Vector3 position, int weight, int height)
    {
        var elevator = Pad<Elevator>(name, position);
        elevator.weight = weight;
        elevator.height = height;
        elevator.floatTime = 1;
        elevator.isFloatingUp = 1;
        return elevator;
    }

    /// <summary>A plate for a stack two high on the cell, lying flat clear of the centre that the stack probes.</summary>
    public static PressurePlate Plate(string name, Vector3 cell, GameObject door)
    {
        var plate = Zone<PressurePlate>(name, cell - new Vector3(0, 0.35f, 0), new Vector3(0.2f, 0.3f, 0.2f));
        plate.targetDoor = door.transform;
        plate.targetWeight = 2;
        plate.doorSwitchTime = 1;
        return plate;
    }

    public static Waterfall Waterfall(string name, Vector3 position)
    {
        var waterfall = Pad<Waterfall>(name, position);
        waterfall.height = 2;
        waterfall.dropTime = 0.5f;
        return waterfall;
    }

    /// <summary>The player with its segments, and one generator bubble prefab per stack height.</summary>
    public static Player Player(params Segment[] body)
    {
        var player = Thing("Player", Vector3.zero).AddComponent<Player>();
        player.body = body.ToList();
        player.bodyTransforms = new List<Transform>();
        player.controlHeight = 1;
        player.canUseBubbleGenerator = true;
        player.bubblePrefebs = new List<GameObject>();
        for (int weight = 1; weight <= 3; weight++)
        {
            var prefab = Bubble("Bubble" + weight, Vector3.zero, weight).gameObject;
            SceneManager.KeepAsPrefab(prefab);
            player.bubblePrefebs.Add(prefab);
        }
        return player;
    }

    /// <summary>The HUD image, the reminder panel (text, speaker, five blank sprites) and the Esc panel.</summary>
    public static UIManager Interface()
    {
        var ui = Thing("UI", Vector3.zero).AddComponent<UIManager>();
        ui.showTime = 0.5f;
        ui.spriteDic = Enumerable.Range(0, 5).Select(i => Blank("speaker" + i)).ToList();
        ui.outScreenPos = new Vector3(0, -500, 0);
        ui.remindPanel = Thing("ReminderPanel", ui.outScreenPos).transform;
        ui.remindText = Thing("ReminderText", ui.outScreenPos, ui.remindPanel).AddComponent<Text>();
        ui.whoIsTaklingImg = Thing("Speaker", ui.outScreenPos, ui.remindPanel).AddComponent<Image>();
        ui.controlSegSprite = Thing("HUD", Vector3.zero).AddComponent<Image>();
        ui.escOffsetHeight = new Vector3(0, 1000, 0);
        ui.EscPanel = Thing("EscPanel", ui.escOffsetHeight).transform;
        return ui;
    }

    public static Collection_ISO Items(params string[] descriptions)
    {
        var iso = ScriptableObject.CreateInstance<Collection_ISO>();
        for (int i = 0; i < descriptions.Length; i++)
            iso.collections.Add(new CollectionInfo { itemName = "item" + i, description = descriptions[i], foundSprite = Blank("item" + i) });
        return iso;
    }

    /// <summary>The Esc panel's cells: each holder child's child 0 is a Grid wired to its button.</summary>
    public static EscUIManager Cells(UIManager ui, Collection_ISO iso)
    {
        var esc = ui.EscPanel.gameObject.AddComponent<EscUIManager>();
        esc.iso = iso;
        esc.description = Thing("Description", ui.EscPanel.position, ui.EscPanel).AddComponent<Text>();
        esc.gridsHolder = Thing("Cells", ui.EscPanel.position, ui.EscPanel).transform;
        for (int i = 0; i < iso.collections.Count; i++)
        {
            var cell = Thing("cell" + i, ui.EscPanel.position, Thing("slot" + i, ui.EscPanel.position, esc.gridsHolder).transform);
            cell.AddComponent<Image>();
            var button = cell.AddComponent<Button>();
            button.onClick.AddListener(cell.AddComponent<Grid>().ShowDescription);
        }
        return esc;
    }

    public static Collection Collectible(string name, Vector3 position, Collection_ISO iso, int id)
    {
        var item = Item<Collection>(name, position);
        item.gameObject.AddComponent<Rigidbody>();
        item.col_iso = iso;
        item.collectionId = id;
        return item;
    }

    /// <summary>The title with its three images as children 0-2 and its two buttons wired.</summary>
    public static TitleUI Title(GameObject segControlling)
    {
        var title = Thing("Title", Vector3.zero).AddComponent<TitleUI>();
        title.segControlling = segControlling;
        Thing("TitleImage", Vector3.zero, title.transform).AddComponent<Image>();
        foreach (var name in new[] { "start", "exit" })
        {
            var button = Thing(name, Vector3.zero, title.transform);
            button.AddComponent<Image>();
            button.AddComponent<ButtonEffect>();
            button.AddComponent<Button>().onClick.AddListener(name == "start" ? title.StartGame : title.Exit);
        }
        return title;
    }

    /// <summary>The camera as the child of its pivot, looking down at the block from behind.</summary>
    public static GameObject CameraRig(Vector3 position)
    {
        var camera = Thing("Camera", position + new Vector3(0, 6, -6), Thing("CameraPivot", position).transform);
        camera.transform.localEulerAngles = new Vector3(45, 0, 0);
        camera.AddComponent<Camera>();
        var controller = camera.AddComponent<CameraController>();
        controller.sensitivityHor = controller.sensitivityVert = 2;
        controller.minimumVert = -30;
        controller.maximumVert = 60;
        camera.AddComponent<CameraBlock>();
        return camera;
    }
}
