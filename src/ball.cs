using System; 
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct Ball
{
    public Tuple position;

    public Tuple velocity;

    /// <summary>
    /// Kept as double for glutSolidSphere; the collision test narrows it to float.
    /// </summary>
    public double radius;
}

internal unsafe partial class Module 
{
    // Returns a copy of the ball's position
    public static Tuple* ballGetPosition(Ball* b, Tuple* p) 
    {
        Module.tupleAssign(p, &b->position);

        return p;
    }

    public static double ballGetRadius(Ball* b) 
    {
        return b->radius;
    }

    // Draw a ball
    public static void ballDraw(Ball* b)
    {
        // Set on every draw, since the cubes' black would stay current otherwise.
        glColor3f

                (
                0.0f,
                1.0f,
                0.0f
            );

        // Push and pop keep the move to the ball from shifting the triangles roomDraw draws next.
        glPushMatrix();
        {
            // Goes through the x,y,z values
            glTranslatef
                (
                    *Module.tupleElement(&b->position, 0),
                    *Module.tupleElement(&b->position, 1),
                    *Module.tupleElement(&b->position, 2)
                );
            // Draws 20 slices and 20 stacks.
            glutSolidSphere(b->radius, 20, 20);
        }
        glPopMatrix();
    }

    public static Tuple* ballGetVelocity(Ball* b) 
    {
        // Returns a pointer into the ball, so writes through it change the ball's velocity.
        return &b->velocity;
    }

    // A ball holds nothing outside itself, so there is nothing to release
    public static void ballDeinit(Ball* b) 
    {
    }

    // Fills p with the ball's move over one step, from its position by its velocity
    public static Path* ballGetPath(Ball* b, Path* p) 
    {
        Module.tupleAssign(&p->start, &b->position);
        Module.tupleAdd(Module.tupleAssign(&p->end, &b->position), &b->velocity);

        return p;
    }
}
