/*
 * A sequential-layout pair of pointer-sized handle fields for native interop.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SecHandle
{
    IntPtr HandleHi;
    IntPtr HandleLo;
};
