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
        Stage.Block("Wall", At(0, 1.5f, 2), At(1, 2, 1));
        Begin();

        Press(KeyCode.D);
        Press(KeyCode.W);
        Assert.Equal(At(1, 1, 1), red.transform.position);
        Assert.Equal(At(1, 2, 1), orange.transform.position);
        Assert.True(red.transform.rotation == Quaternion.identity && orange.transform.rotation == Quaternion.identity);

        Press(KeyCode.A);
        Press(KeyCode.W);
        Assert.Equal(At(0, 2, 1), orange.transform.position);
    }
}
