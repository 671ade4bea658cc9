/*
 * Pairs a token byte array with its buffer type; the constructor throws ArgumentException for a
 * null or empty array.
 */
using System;

public struct MultipleSecBufferHelper
{
    public byte[] Buffer;      // Token
    public SecBufferType BufferType;

    public MultipleSecBufferHelper(byte[] buffer, SecBufferType bufferType)
    {
        if (buffer == null || buffer.Length == 0)
        {
            throw new ArgumentException("Token buffer is null or empty.");
        }

        this.Buffer = buffer;
        this.BufferType = bufferType;
    }
}
