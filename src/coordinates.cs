/*
 * Tuple is a three-float vector, and these functions work on it in place through pointers, each
 * returning its first argument so calls can be nested, as ballGetPath does with assign then add.
 * Comparisons are exact, so NaN components never compare equal.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Fields start at byte 4, leaving bytes 0 to 3 outside x, y and z; x, y and z sit next to each
/// other, which tupleElement relies on.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct Tuple
{
    [FieldOffset(4)]
    public float x;

    [FieldOffset(8)]
    public float y;

    [FieldOffset(12)]
    public float z;
}

internal unsafe partial class Module
{
    // Copies toCopy into t unless both are the same tuple
    public static Tuple* tupleAssign(Tuple* t, Tuple* toCopy) {
        // Skipping the self-copy lets tupleMultiply pass the same tuple as both target and source.
        if (t != toCopy) {
            t->x = toCopy->x;
            t->y = toCopy->y;
            t->z = toCopy->z;
        }
        return t;
    }

    // Determines if this tuple is equal to another tuple
    public static bool tupleCompare(Tuple* t, Tuple* toCompare) {
        if (t->x == toCompare->x && t->y == toCompare->y && t->z == toCompare->z)
            return true;
        return false;
    }

    // Determines if this tuple is not equal to another tuple
    public static bool tupleNotEqual(Tuple* t, Tuple* toCompare) {
        return !(t->x == toCompare->x && t->y == toCompare->y && t->z == toCompare->z);
    }

    public static Tuple* tupleAdd(Tuple* t, Tuple* toAdd) {
        t->x = toAdd->x + t->x;
        t->y = toAdd->y + t->y;
        t->z = toAdd->z + t->z;
        return t;
    }

    public static Tuple* tupleSubtract(Tuple* t, Tuple* toSub) {
        t->x = t->x - toSub->x;
        t->y = t->y - toSub->y;
        t->z = t->z - toSub->z;
        return t;
    }

    public static Tuple* tupleScale(Tuple* t, float scaleFactor) {
        t->x = scaleFactor * t->x;
        t->y = scaleFactor * t->y;
        t->z = scaleFactor * t->z;
        return t;
    }

    public static Tuple* tupleDivide(Tuple* t, float divisor) {
        // Multiplies by the reciprocal. A zero divisor gives infinite or NaN components, not
        // an exception.
        float inverse = 1f / divisor;
        t->x = inverse * t->x;
        t->y = t->y * inverse;
        t->z = t->z * inverse;
        return t;
    }

    // Access to the x, y and z values through indexing
    public static float* tupleElement(Tuple* t, int index) {
        // Index 0, 1 and 2 give x, y and z, since the floats are adjacent.
        return &t->x + index;
    }

    public static float* tupleGetElement(Tuple* t, int index) {
        return &t->x + index;
    }

    public static float tupleDot(Tuple* t, Tuple* toDot) {
        return toDot->z * t->z + toDot->y * t->y + toDot->x * t->x;
    }

    public static Tuple* tupleNormalize(Tuple* t) {
        float length = (float)System.Math.Sqrt(t->x * t->x + t->y * t->y + t->z * t->z);
        // A zero-length tuple gives an infinite inverse and NaN components.
        float inverse = 1f / length;
        t->x = t->x * inverse;
        t->y = inverse * t->y;
        t->z = inverse * t->z;
        return t;
    }

    public static float tupleMagnitude(Tuple* t) {
        return (float)System.Math.Sqrt(t->x * t->x + t->y * t->y + t->z * t->z);
    }

    public static Tuple* tupleMultiply(Tuple* t, float* factor, Tuple* toMultiply) {
        // Forwards with factor and toMultiply swapped, so both overloads make t equal to *factor
        // times toMultiply.
        Module.tupleMultiply(t, toMultiply, factor);
        return t;
    }

    public static Tuple* tupleMultiply(Tuple* t, Tuple* toMultiply, float* factor) {
        // Copies toMultiply into t, then scales t; for toMultiply (1, 2, 3) and factor 2, t
        // becomes (2, 4, 6).
        return Module.tupleScale(Module.tupleAssign(t, toMultiply), *factor);
    }
}
