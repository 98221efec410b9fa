/*
 * Declares the native entry points that Module's other code uses to set up a GLUT window, build
 * the projection and camera, draw with immediate-mode GL, and hand control to GLUT's event loop.
 * Each method binds by name to the library given in its DllImport, and GL enums and bitmasks are
 * passed as uint. GLUT needs glutInit before its other calls. The display mode and window size
 * must be set before glutCreateWindow, whose context is what later GL calls draw into.
 */
using System;
using System.Runtime.InteropServices;

// The native OpenGL, GLU and GLUT calls, from Mesa's libGL and libGLU and from freeglut.
internal unsafe partial class Module
{
    /// <summary>
    /// Matches GLUT's reshape callback, which receives the window's new width and height in pixels.
    /// </summary>
    public delegate void ReshapeFunc(int width, int height);

    [DllImport("GL")] public static extern void glMatrixMode(uint mode);
    [DllImport("GL")] public static extern void glLoadIdentity();
    [DllImport("GL")] public static extern void glClearColor(float red, float green, float blue, float alpha);
    [DllImport("GL")] public static extern void glEnable(uint cap);
    [DllImport("GL")] public static extern void glViewport(int x, int y, int width, int height);
    [DllImport("GL")] public static extern void glClear(uint mask);
    [DllImport("GL")] public static extern void glColor3f(float red, float green, float blue);
    [DllImport("GL")] public static extern void glPushMatrix();
    [DllImport("GL")] public static extern void glPopMatrix();
    [DllImport("GL")] public static extern void glTranslatef(float x, float y, float z);
    /// <summary>
    /// Vertices given by glVertex3f count only between this call and glEnd.
    /// </summary>
    [DllImport("GL")] public static extern void glBegin(uint mode);
    [DllImport("GL")] public static extern void glVertex3f(float x, float y, float z);
    [DllImport("GL")] public static extern void glEnd();

    [DllImport("GLU")] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);
    [DllImport("GLU")] public static extern void gluLookAt(double eyeX, double eyeY, double eyeZ, double centerX, double centerY, double centerZ, double upX, double upY, double upZ);

    /// <summary>
    /// argc is passed by reference because GLUT may remove the options it consumes and lower the
    /// count.
    /// </summary>
    [DllImport("glut")] public static extern void glutInit(ref int argc, string[] argv);
    [DllImport("glut")] public static extern void glutInitDisplayMode(uint mode);
    [DllImport("glut")] public static extern void glutInitWindowSize(int width, int height);
    [DllImport("glut")] public static extern int glutCreateWindow(string title);
    /// <summary>
    /// Action and ReshapeFunc arguments reach GLUT as native function pointers.
    /// </summary>
    [DllImport("glut")] public static extern void glutDisplayFunc(Action func);
    [DllImport("glut")] public static extern void glutReshapeFunc(ReshapeFunc func);
    [DllImport("glut")] public static extern void glutIdleFunc(Action func);
    [DllImport("glut")] public static extern void glutMainLoop();
    [DllImport("glut")] public static extern void glutWireCube(double size);
    [DllImport("glut")] public static extern void glutSolidSphere(double radius, int slices, int stacks);
    [DllImport("glut")] public static extern void glutSwapBuffers();
    [DllImport("glut")] public static extern void glutPostRedisplay();
}
