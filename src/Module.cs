/*
 * Sets up an OpenGL perspective view; each redraw orbits the camera and draws eight wireframe
 * cubes and the ball room. Idle turns the camera, runs one ball-world step on the shared room and
 * requests a redraw, so ballWorld must point to a room with a ball before display or idle runs.
 */
using System;

internal unsafe partial class Module
{
    private const uint GL_PROJECTION = 0x1701;
    private const uint GL_MODELVIEW = 0x1700;
    private const uint GL_DEPTH_TEST = 0x0B71;
    private const uint GL_COLOR_BUFFER_BIT = 0x4000;
    private const uint GL_DEPTH_BUFFER_BIT = 0x0100;
    private const uint GL_TRIANGLES = 0x0004;

    // The camera's angle around the y axis, and the room that display draws and idle runs
    public static double clicks;
    public static Room* ballWorld;

    public static void init() {
        Module.glMatrixMode(Module.GL_PROJECTION);
        Module.glLoadIdentity();
        // 45 degree vertical field of view, aspect 1 to match the square viewport from reshape,
        // depth range 1 to 100.
        Module.gluPerspective(45, 1, 1, 100);
        Module.glMatrixMode(Module.GL_MODELVIEW);
        Module.glLoadIdentity();
        Module.glClearColor(0, 0, 1, 0);
        Module.glEnable(Module.GL_DEPTH_TEST);
    }

    public static void reshape(int width,  int height) {
        // Keeps the viewport square, sized to the smaller side at the lower-left; 800 by 600 gives
        // 600 by 600.
        if (width < height) {
            Module.glViewport(0, 0, width, width);
        } else {
            Module.glViewport(0, 0, height, height);
        }
    }

    public static void display() {
        Module.glLoadIdentity();

        // The eye circles the y axis at radius 20 and height 5, looking at (5, 5, 0) with y up.
        Module.gluLookAt(System.Math.Cos(clicks) * 20, 5, System.Math.Sin(clicks) * 20, 5, 5, 0, 0, 1, 0);

        Module.glClear(Module.GL_COLOR_BUFFER_BIT | Module.GL_DEPTH_BUFFER_BIT);

        Module.glColor3f(0, 0, 0);

        // Each cube has side 20 and is centred at (±10, ±10, ±10), so the eight fill a box from
        // -20 to 20 on every axis; push and pop keep each translation local.
        Module.glPushMatrix();
        Module.glTranslatef(10, 10, -10);
        Module.glutWireCube(20);
        Module.glPopMatrix();

        Module.glPushMatrix();
        Module.glTranslatef(-10, 10, -10);
        Module.glutWireCube(20);
        Module.glPopMatrix();

        Module.glPushMatrix();
        Module.glTranslatef(-10, -10, -10);
        Module.glutWireCube(20);
        Module.glPopMatrix();

        Module.glPushMatrix();
        Module.glTranslatef(10, -10, -10);
        Module.glutWireCube(20);
        Module.glPopMatrix();

        Module.glPushMatrix();
        Module.glTranslatef(10, 10, 10);
        Module.glutWireCube(20);
        Module.glPopMatrix();

        Module.glPushMatrix();
        Module.glTranslatef(-10, 10, 10);
        Module.glutWireCube(20);
        Module.glPopMatrix();

        Module.glPushMatrix();
        Module.glTranslatef(-10, -10, 10);
        Module.glutWireCube(20);
        Module.glPopMatrix();

        Module.glPushMatrix();
        Module.glTranslatef(10, -10, 10);
        Module.glutWireCube(20);
        Module.glPopMatrix();

        Module.roomDraw(ballWorld);

        Module.glutSwapBuffers();
    }

    public static void idle() {
        clicks += 0.003488888888888889;
        Module.ballWorldRun(ballWorld);
        Module.glutPostRedisplay();
    }
}
