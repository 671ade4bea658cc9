using System;
using System.IO;
using System.Reflection;
using System.Resources;

/// <summary>
/// A connection that a packet channel sends through; what it receives goes to its sink.
/// </summary>
internal abstract class ChannelBase
{
    protected IMessageSink Sink;

    internal ChannelBase(IMessageSink sink)
    {
        Sink = sink;
    }

    internal abstract void Send(byte[] data, int offset, int count);
    internal abstract void SendByte(byte value);
    internal abstract void Flush();
    internal abstract void Disconnect();
    internal abstract bool HasData();
}

/// <summary>
/// Texts of a resource set, found by base name in an assembly; a text without an entry stays as
/// it is.
/// </summary>
internal sealed class Translator
{
    private readonly ResourceManager resources;

    internal Translator(string baseName, Assembly assembly)
    {
        resources = new ResourceManager(baseName, assembly);
    }

    internal string Translate(string text)
    {
        return resources.GetString(text) ?? text;
    }
}

/// <summary>
/// One received frame: its body without the padding.
/// </summary>
internal sealed class Message
{
    internal byte[] Body;
    internal bool Flag;

    internal void SetBody(byte[] data, int length, int paddingLength, bool flag)
    {
        Body = new byte[length];
        Array.Copy(data, 0, Body, 0, length);
        Flag = flag;
    }
}

/// <summary>
/// A frame that breaks the channel's rules.
/// </summary>
internal sealed class ChannelStateException : Exception
{
    internal ChannelStateException(string message) : base(message)
    {
    }
}

/// <summary>
/// Big-endian integers in byte arrays, and byte ranges compared.
/// </summary>
internal static class ByteComparer
{
    internal static int ReadInt32(byte[] data, int offset)
    {
        return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
    }

    internal static void WriteInt32(byte[] data, int offset, int value)
    {
        data[offset] = (byte)(value >> 24);
        data[offset + 1] = (byte)(value >> 16);
        data[offset + 2] = (byte)(value >> 8);
        data[offset + 3] = (byte)value;
    }

    /// <summary>
    /// Zero when the two ranges hold the same bytes, else the difference of the first pair that
    /// differs.
    /// </summary>
    internal static int Compare(byte[] first, int firstOffset, byte[] second, int secondOffset, int count)
    {
        for (int i = 0; i < count; i++)
        {
            int difference = first[firstOffset + i] - second[secondOffset + i];
            if (difference != 0) return difference;
        }
        return 0;
    }
}

/// <summary>
/// Builds a byte array from big-endian integers and byte runs.
/// </summary>
internal sealed class ValueEncoder
{
    private readonly MemoryStream bytes = new MemoryStream();

    internal void WriteInt32(int value)
    {
        byte[] data = new byte[4];
        ByteComparer.WriteInt32(data, 0, value);
        bytes.Write(data, 0, 4);
    }

    internal void Write(byte[] data)
    {
        bytes.Write(data, 0, data.Length);
    }

    internal byte[] ToArray()
    {
        return bytes.ToArray();
    }
}

/// <summary>
/// A large integer of a public key.
/// </summary>
internal sealed class BigNumber
{
}

/// <summary>
/// The transform of the stored strings' data, which is not part of this program.
/// </summary>
internal static class Transform
{
    internal static byte[] Apply(byte[] key, byte[] data)
    {
        throw new NotSupportedException("The transform of the stored strings is not available.");
    }
}
