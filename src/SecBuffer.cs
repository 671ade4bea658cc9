/*
 * Declares sequential-layout structs that mirror the native security buffer, handle, integer and
 * context-size records used in interop calls. SecBuffer owns unmanaged memory from
 * Marshal.AllocHGlobal, either an uninitialized block of a given size or a copy of a byte array,
 * and Dispose frees it.
 */
using System;
using System.Runtime.InteropServices;

public enum SecBufferType
{
    SECBUFFER_VERSION = 0,
    /// <summary>
    /// VERSION and EMPTY share the value 0, so a stored 0 converts back to either name.
    /// </summary>
    SECBUFFER_EMPTY = 0,
    SECBUFFER_DATA = 1,
    SECBUFFER_TOKEN = 2
}
 
// struct _SECURITY_HANDLE
[StructLayout(LayoutKind.Sequential)]
public struct SECURITY_HANDLE
{
    public IntPtr LowPart;
    public IntPtr HighPart;

    /// <summary>
    /// The argument is ignored; this constructor sets both pointers to IntPtr.Zero.
    /// </summary>
    public SECURITY_HANDLE(int dummy)
    {
        LowPart = HighPart = IntPtr.Zero;
    }
}


// struct _SECURITY_INTEGER
[StructLayout(LayoutKind.Sequential)]
public struct SECURITY_INTEGER
{
    public uint LowPart; // __w64   unsigned int
    public int HighPart;

    /// <summary>
    /// The argument is ignored; this constructor sets both halves to zero.
    /// </summary>
    public SECURITY_INTEGER(int dummy)
    {
        LowPart = 0;
        HighPart = 0;
    }
}
 
 
// struct _SEC_SECBUFFER
[StructLayout(LayoutKind.Sequential)]
public struct SecBuffer : IDisposable
{
    public int cbBuffer;                 // Specifies the size, in bytes, of the buffer.
    public int BufferType;               // Bit flags that indicate the type of buffer. 
    public IntPtr pvBuffer; // Pointer to a buffer.

    /// <summary>
    /// AllocHGlobal does not clear memory, so this block holds undefined bytes until the native
    /// side fills it; the type is always TOKEN.
    /// </summary>
    public SecBuffer(int bufferSize)
    {
        this.cbBuffer = bufferSize;
        this.BufferType = (int)SecBufferType.SECBUFFER_TOKEN;
        this.pvBuffer = Marshal.AllocHGlobal(bufferSize);
    }

    /// <summary>
    /// Copies the whole array into new unmanaged memory; a null array throws when Length is read.
    /// </summary>
    public SecBuffer(byte[] secBufferBytes)
    {
        this.cbBuffer = secBufferBytes.Length;
        this.BufferType = (int)SecBufferType.SECBUFFER_TOKEN;
        this.pvBuffer = Marshal.AllocHGlobal(this.cbBuffer);
        Marshal.Copy(secBufferBytes, 0, this.pvBuffer, this.cbBuffer);
    }

    public SecBuffer(byte[] secBufferBytes, SecBufferType bufferType)
    {
        this.cbBuffer = secBufferBytes.Length;
        this.BufferType = (int)bufferType;
        this.pvBuffer = Marshal.AllocHGlobal(this.cbBuffer);
        Marshal.Copy(secBufferBytes, 0, this.pvBuffer, this.cbBuffer);
    }

    /// <summary>
    /// Zeroing the pointer after freeing makes a second Dispose on the same value do nothing.
    /// </summary>
    public void Dispose()
    {
        if (this.pvBuffer != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(this.pvBuffer);
            this.pvBuffer = IntPtr.Zero;
        }
    }
}


// struct _SecPkgContext_Sizes
[StructLayout(LayoutKind.Sequential)]
public struct SecPkgContext_Sizes
{
    public uint cbMaxToken;
    public uint cbMaxSignature;
    public uint cbBlockSize;
    public uint cbSecurityTrailer;
}
