using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct Room
{
    /// <summary>
    /// triangles points to numOfTriangles contiguous entries; a count of zero draws and tests
    /// nothing.
    /// </summary>
    public int numOfTriangles;

    public Triangle* triangles;

    public Ball* ball;
}

internal unsafe partial class Module
{
    // Method to remove a ball from a room, giving final cleanup
    public static void roomRemoveBall(Room *r) {
        // ballDeinit runs before delete so the cleanup still sees valid memory. A null ball is
        // skipped.
        Ball *releaseBall = r->ball;
		
        if(releaseBall != null) {
            Module.ballDeinit(releaseBall);
            Module.delete(releaseBall);
        }
    }

    // Frees a block of the native heap
    public static void delete(void *p) {
        NativeMemory.Free(p);
    }

    public static void roomInit(Room *r) { }
    
    public static void roomDeinit(Room *r) { }

    public static void roomDraw(Room *r) {
            int index;

            // Draws the ball
            Module.ballDraw(r->ball);

            //Goes through the triangles of the room to draw
            for (index = 0; index < r->numOfTriangles; index++)
                Module.triangleDraw(r->triangles + index);
    }

    // Checks the ball's path against each triangle of the room
    public static void roomCollide(Room *r, Path *path) {
            int index;

            // Every triangle is tested with no early exit, each with the same radius and velocity.
            for (index = 0; index < r->numOfTriangles; index++)
                Module.triangleCollide(r->triangles + index, path, Module.ballGetRadius(r->ball), Module.ballGetVelocity(r->ball));
    }

    public static Path *roomGetPath(Room *r, Path *p) {
        // Fills the caller's p and returns it.
        Module.ballGetPath(r->ball, p);
		
        return p;
    }

    public static Ball *roomGetBall(Room *r) {
        return r->ball;
    }

    // Accessor to number of triangles
    public static int roomGetNumOfTri(Room *r) {
        return r->numOfTriangles;
    }

    // One step of the ball world: the room may turn the ball's velocity, then the ball moves by it
    public static void ballWorldRun(Room *r) {
            Path path;

            Module.roomCollide(r, Module.roomGetPath(r, &path));
            Module.tupleAdd(&r->ball->position, Module.ballGetVelocity(r->ball));
    }
}
