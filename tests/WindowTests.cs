/*
 * Runs Module's GLUT callbacks against real windows and reads the results back from GL, and checks
 * that the built program stays alive once started. Each test opens a window first, since any GL
 * call needs a current context. It then points the shared static Module.ballWorld at stack locals
 * and resets Module.clicks before calling in.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Xunit;

// Every test here draws through GLUT, so they share one class and run one at a time.
public unsafe class WindowTests
{
    private const uint GLUT_DEPTH = 0x0010;
    private const uint GL_VIEWPORT = 0x0BA2;
    private const uint GL_RGB = 0x1907;
    private const uint GL_UNSIGNED_BYTE = 0x1401;

    [DllImport("GL")] private static extern void glGetIntegerv(uint pname, int[] data);
    [DllImport("GL")] private static extern void glReadPixels(int x, int y, int width, int height, uint format, uint type, byte[] pixels);

    /// <summary>
    /// glutInit runs once per process, and later windows reuse that setup.
    /// </summary>
    private static bool glutStarted;

    // A GL context is current on one thread, so each test opens its own single-buffered window.
    private static void OpenWindow() {
        if (!glutStarted) {
            int argc = 1;
            Module.glutInit(ref argc, new[] { "tests" });
            glutStarted = true;
        }
        // Without GLUT_DOUBLE, drawing lands in the buffer glReadPixels reads, so no swap is
        // needed.
        Module.glutInitDisplayMode(GLUT_DEPTH);
        Module.glutInitWindowSize(800, 600);
        Module.glutCreateWindow("test");
    }

    [Fact]
    public void ProgramKeepsRunningInItsWindow() {
        // A window of the test's own keeps Xvfb from resetting, and refusing the next test, when the program is ended.
        OpenWindow();
        string program = System.IO.Path.Combine(AppContext.BaseDirectory, "Program.dll");
        using Process process = Process.Start("dotnet", "\"" + program + "\"");
        try {
            // WaitForExit returns false if the process is still running after 2000 ms, which the
            // test requires. Kill(true) in finally ends the process and its children even when the
            // assertion fails.
            Assert.False(process.WaitForExit(2000));
        } finally {
            process.Kill(true);
        }
    }

    [Fact]
    public void DisplayDrawsBackgroundBallAndTriangle() {
        OpenWindow();
        Triangle floor = WorldTests.Floor();
        Module.triangleSetColor(&floor, 1, 0, 0);
        Ball ball = new Ball { position = new Tuple { x = 5, y = 5, z = 3 }, radius = 1 };
        Room room = new Room { numOfTriangles = 1, triangles = &floor, ball = &ball };
        Module.ballWorld = &room;
        Module.clicks = 0;

        // Same order GLUT would use: setup, a reshape to the window size, then one frame.
        Module.init();
        Module.reshape(800, 600);
        Module.display();

        byte[] pixels = new byte[800 * 600 * 3];
        // 800 × 3 = 2400 bytes per row is a multiple of the default pack alignment of 4, so rows
        // carry no padding.
        glReadPixels(0, 0, 800, 600, GL_RGB, GL_UNSIGNED_BYTE, pixels);
        Assert.True(Holds(pixels, 0, 0, 255), "blue background");
        Assert.True(Holds(pixels, 0, 255, 0), "green ball");
        Assert.True(Holds(pixels, 255, 0, 0), "red triangle");
    }

    /// <summary>
    /// True at the first pixel whose three bytes match exactly.
    /// </summary>
    private static bool Holds(byte[] pixels, byte red, byte green, byte blue) {
        for (int i = 0; i < pixels.Length; i += 3)
            if (pixels[i] == red && pixels[i + 1] == green && pixels[i + 2] == blue)
                return true;
        return false;
    }

    /// <summary>
    /// The expected side is the smaller of width and height: 800×600 gives 600, and 300×500 gives
    /// 300.
    /// </summary>
    [Theory]
    [InlineData(800, 600, 600)]
    [InlineData(300, 500, 300)]
    public void ReshapeKeepsTheViewportSquareOnTheSmallerSide(int width, int height, int side) {
        OpenWindow();
        Module.reshape(width, height);

        int[] viewport = new int[4];
        glGetIntegerv(GL_VIEWPORT, viewport);
        Assert.Equal(new[] { 0, 0, side, side }, viewport);
    }

    [Fact]
    public void IdleTurnsTheCameraAndMovesTheBallOneStep() {
        OpenWindow();
        Ball ball = new Ball { position = new Tuple { x = 5, y = 10, z = 3 }, velocity = new Tuple { y = -0.5f }, radius = 1 };
        Room room = new Room { ball = &ball };
        Module.ballWorld = &room;
        Module.clicks = 0;

        Module.idle();
        Assert.True(Module.clicks > 0);
        // The room has no triangles, so the ball moves by its velocity alone: 10 + (-0.5) = 9.5.
        Assert.Equal(9.5f, ball.position.y);
    }
}
