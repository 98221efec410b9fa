using Xunit;

public unsafe class WorldTests
{
    // The floor triangle that imminentBallCollision expects: v0 at the origin, v1 (5, 0, 10), v2 (10, 0, 0).
    internal static Triangle Floor() {
        Triangle t = default;
        t.v1 = new Tuple { x = 5, z = 10 };
        t.v2 = new Tuple { x = 10 };
        return t;
    }

    [Fact]
    public void BallFallingOntoTheTriangleBouncesWhereItReachesHeightOne() {
        Triangle floor = Floor();
        Ball ball = new Ball { position = new Tuple { x = 5, y = 3, z = 3 }, velocity = new Tuple { y = -0.5f }, radius = 1 };
        Room room = new Room { numOfTriangles = 1, triangles = &floor, ball = &ball };

        for (int step = 0; step < 3; step++)
            Module.ballWorldRun(&room);
        Assert.Equal(1.5f, ball.position.y);
        Assert.Equal(-0.5f, ball.velocity.y);

        // This step's path ends at height 1: the velocity turns up before the ball moves.
        Module.ballWorldRun(&room);
        Assert.Equal(0.5f, ball.velocity.y);
        Assert.Equal(2f, ball.position.y);
    }

    [Fact]
    public void BallBesideTheTriangleMovesByItsVelocityAndGoesOnDown() {
        Triangle floor = Floor();
        Ball ball = new Ball { position = new Tuple { x = 15, y = 3, z = 3 }, velocity = new Tuple { x = 0.5f, y = -0.5f, z = 0.25f }, radius = 1 };
        Room room = new Room { numOfTriangles = 1, triangles = &floor, ball = &ball };

        for (int step = 0; step < 5; step++)
            Module.ballWorldRun(&room);
        Assert.Equal(17.5f, ball.position.x);
        Assert.Equal(0.5f, ball.position.y);
        Assert.Equal(4.25f, ball.position.z);
        Assert.Equal(-0.5f, ball.velocity.y);
    }

    [Theory]
    [InlineData(5, 3, 3, 0, 2f / 3f)]   // the comment's example
    [InlineData(5, 0.5f, 3, 0, 2)]      // starts below r
    [InlineData(5, 3, 3, 3, 2)]         // no height change
    [InlineData(5, 3, 3, 2, 2)]         // height r lies past the end of the path
    [InlineData(1, 3, 8, 0, 2)]         // contact beside the edge v0-v1
    [InlineData(15, 3, 3, 0, 2)]        // contact beyond the edge v1-v2
    [InlineData(5, 3, -1, 0, 2)]        // contact behind the edge v0-v2
    public void ImminentBallCollisionGivesTheFractionOfAHitOrTwo(float x, float startY, float z, float endY, float expected) {
        Triangle floor = Floor();
        Path path = new Path { start = new Tuple { x = x, y = startY, z = z }, end = new Tuple { x = x, y = endY, z = z } };

        Assert.Equal(expected, Module.imminentBallCollision(&floor, &path, 1));
    }
}
