/*
 * Start and end points of one movement step, filled by ballGetPath.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct Path
{
    public Tuple start;

    public Tuple end;
}
