using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module
{
    private const uint GLUT_RGB = 0x0000;
    private const uint GLUT_DOUBLE = 0x0002;
    private const uint GLUT_DEPTH = 0x0010;

    // GLUT keeps only the function pointers, so these fields keep the delegates from being collected.
    private static Action displayFunc = display, idleFunc = idle;
    private static ReshapeFunc reshapeFunc = reshape;

    public static void Main() {
        string[] argv = Environment.GetCommandLineArgs();
        int argc = argv.Length;

        Module.glutInit(ref argc, argv);
        Module.glutInitDisplayMode(Module.GLUT_DOUBLE | Module.GLUT_RGB | Module.GLUT_DEPTH);
        Module.glutInitWindowSize(800, 600);
        Module.glutCreateWindow("Ball world");
        Module.init();

        // The room, its floor triangles and its ball live on the native heap, so that
        // roomRemoveBall's delete frees the ball. Zeroed memory leaves each v0 at the origin.
        ballWorld = (Room*)NativeMemory.AllocZeroed((nuint)sizeof(Room));
        Module.roomInit(ballWorld);
        ballWorld->numOfTriangles = 2;
        ballWorld->triangles = (Triangle*)NativeMemory.AllocZeroed(2, (nuint)sizeof(Triangle));

        *Module.triangleVertex(ballWorld->triangles, 1) = new Tuple { x = 5, z = 10 };
        *Module.triangleVertex(ballWorld->triangles, 2) = new Tuple { x = 10 };
        Module.triangleSetColor(ballWorld->triangles, 1, 0, 0);

        *Module.triangleVertex(ballWorld->triangles + 1, 1) = new Tuple { x = 15, z = 5 };
        *Module.triangleVertex(ballWorld->triangles + 1, 2) = new Tuple { x = 20 };
        Module.triangleSetColor(ballWorld->triangles + 1, 1, 1, 0);

        // Above the first triangle only, falling slowly enough to be seen to bounce.
        ballWorld->ball = (Ball*)NativeMemory.AllocZeroed((nuint)sizeof(Ball));
        ballWorld->ball->position = new Tuple { x = 5, y = 10, z = 3 };
        ballWorld->ball->velocity = new Tuple { y = -0.01f };
        ballWorld->ball->radius = 1;

        Module.glutDisplayFunc(displayFunc);
        Module.glutReshapeFunc(reshapeFunc);
        Module.glutIdleFunc(idleFunc);
        Module.glutMainLoop();
    }
}
