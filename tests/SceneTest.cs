using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds the smallest scene its job needs with the example's helpers.</summary>
public abstract class SceneTest : IDisposable
{
    protected Host host;

    protected SceneTest() => SceneManager.Unload();
    public void Dispose() => SceneManager.Unload();

    protected static Vector3 At(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>Ground under the cells -10..10, and a player in control of the segments.</summary>
    protected static Player Ground(params Segment[] body)
    {
        Stage.Block("Ground", Vector3.zero, At(21, 1, 21));
        var player = Stage.Player(body);
        player.canControl = true;
        return player;
    }

    protected void Begin(UIManager ui = null)
    {
        host = new Host(ui);
        SceneManager.Begin();
        host.Frame();
    }

    protected void Press(KeyCode key) => host.Press(key);

    /// <summary>The active objects whose name holds the given part, such as clones of a prefab.</summary>
    protected static GameObject[] Active(string part) => SceneManager.GetActiveObjects().Where(o => o.name.Contains(part)).ToArray();
}
