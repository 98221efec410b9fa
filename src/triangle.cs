/*
 * Triangle holds three vertices and an RGBA colour and is drawn in immediate mode in its own
 * colour. imminentBallCollision finds where a ball's path reaches the height of its radius and
 * tests that point against v1 and v2 in the x-z plane; triangleCollide uses the result to flip the
 * ball's vertical velocity.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct TriangleColor
{
    public double red, green, blue, alpha;
}

[StructLayout(LayoutKind.Sequential)]
internal struct Triangle
{
    public Tuple v0;
    public Tuple v1;
    public Tuple v2;
    public TriangleColor color;
}

internal unsafe partial class Module
{
    // Returns a copy of toCopy built in result
    public static Triangle* triangleGetCopy(Triangle *t, Triangle *result, Triangle *toCopy) {
        Module.triangleCopy(result, toCopy);
        return result;
    }

    public static Triangle* triangleCopy(Triangle *result, Triangle *toCopy) {
        *result = *toCopy;
        return result;
    }

    public static void triangleDraw(Triangle *t) {
        // Alpha is not passed on; the double components are narrowed to float.
        glColor3f((float) t->color.red, (float) t->color.green, (float) t->color.blue);
        glPushMatrix();
        {
            glBegin(GL_TRIANGLES);
            {
                glVertex3f(t->v0.x, t->v0.y, t->v0.z);
                glVertex3f(t->v1.x, t->v1.y, t->v1.z);
                glVertex3f(t->v2.x, t->v2.y, t->v2.z);
            }
            glEnd();
        }
        glPopMatrix();
    }

    // Returns the fraction of the ball's path at which it touches the triangle,
    // or 2 if the ball doesn't touch it
    public static float imminentBallCollision(Triangle *t, Path *ballPath, double radius) {
        float fraction;
        float r;
        float t2x,
              t2z,
              t3x,
              t3z,
              px1,
              py1,
              pz1,
              px2,
              py2,
              pz2,
              fx,
              fz;
        
        
        r = (float)radius;
        t2x = t->v1.x;
        t3x = t->v2.x;
        
        t2z = t->v1.z;
        t3z = t->v2.z;
        
        px1 = ballPath->start.x;
        px2 = ballPath->end.x;
        
        py1 = ballPath->start.y;
        py2 = ballPath->end.y;
        
        pz1 = ballPath->start.z;
        pz2 = ballPath->end.z;
        
        // Together with the 0 to 1 range check below, only a path that starts at or above height r
        // and crosses down to it counts.
        if (py1 >= r && py1 != py2) {
            
            // Fraction of the path at which y equals r; with py1 = 3, py2 = 1 and r = 2 it is 0.5.
            // The py1 != py2 check keeps this from dividing by zero.
            fraction = (r - py1) / (py2 - py1);
            
            if (fraction >= 0.0f && fraction <= 1.0f) {
                // Point on the path at that fraction, in x and z.
                fx = (px2 - px1) * fraction + px1;
                fz = (pz2 - pz1) * fraction + pz1;
                
                if (t2x == 0 && fx <= 0)
                    return 2;
                else
                {
                    // A zero t2x or t2z gives infinity or NaN rather than an exception, and any
                    // comparison with NaN is false.
                    if (fx / t2x <= fz / t2z )
                        return 2;
                    else
                    {
                        // The right side is the x of the line through v1 and v2 at z = fz; a point
                        // at or beyond it is a miss.
                        if (fx >= (fz - t3z) * (t2x - t3x) / (t2z - t3z) + t3x )
                            return 2;
                        else
                        {
                            if (fz <= 0 )
                                return 2;
                            else
                                return fraction;
                        }
                    }
                }
            }
            else
                return 2;
        }
        else
            return 2;
    }

    // Bounces the ball off the triangle's plane y = 0 when its path touches the triangle
    public static void triangleCollide(Triangle *t, Path *path, double radius, Tuple *velocity) {
        // Any fraction from 0 to 1 is a hit, and the miss value 2 never is. velocity points at the
        // ball's own velocity, so each hitting triangle flips the sign again in the same step.
        if (Module.imminentBallCollision(t, path, radius) <= 1)
            velocity->y = -velocity->y;
    }

    // Sets individual RGB colors of the triangle
    public static void triangleSetColor(Triangle *t, float r, float g, float b) {
        // Alpha is left as it was.
        t->color.red = r;
        t->color.green = g;
        t->color.blue = b;
    }

    // Accessor to triangle's vertices through indexing
    public static Tuple *triangleGetVertex(Triangle *t, int index) {
        // Returns a pointer into the triangle, so writes change it; indices other than 0, 1 and 2
        // give null.
        if(0 == index)
            return &t->v0;
        else if(1 == index)
            return &t->v1;
        else if(2 == index)
            return &t->v2;
        // Returns NULL
        return null;
    }

    // For editing triangle vertices through indexing
    public static Tuple *triangleVertex(Triangle *t, int index) {
        if(0 == index)
            return &t->v0;
        else if(1 == index)
            return &t->v1;
        else if(2 == index)
            return &t->v2;
        // Returns NULL
        return null;
    }

    // Accessor to triangle's zero index vertex
    public static Tuple *triangleGetV0(Triangle *t, Tuple *v) {
        Module.tupleAssign(v, &t->v0);

        return v;
    }

    // Accessor to triangle's first index vertex
    public static Tuple *triangleGetV1(Triangle *t, Tuple *v) {
        Module.tupleAssign(v, &t->v1);

        return v;
    }

    // Accessor to triangle's second index vertex
    public static Tuple *triangleGetV2(Triangle *t, Tuple *v) {
        Module.tupleAssign(v, &t->v2);

        return v;
    }
}
