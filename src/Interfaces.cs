/*
 * Declares the contracts that channel parts use to report closing, errors and status, to encrypt
 * or decrypt bytes, to compute a MAC, to write big numbers, to process packets and messages, and
 * to accept raw bytes. IStatusReporter, IRequestProcessor, IMessageSink and IPacketHandler extend
 * IChannelObserver, so anyone implementing them also supplies Closed and LogError.
 */
using System;

internal interface IChannelObserver
{
    void Closed();
    void LogError(Exception exception, string message);
}

internal interface IStatusReporter : IChannelObserver
{
    void ReportStatus(string status);
}

internal interface ICipher
{
    void Encrypt(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);
    void Decrypt(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);
    int GetBlockSize();
}

internal interface IMacProvider
{
    byte[] ComputeHash(byte[] data);
    int GetDigestLength();
}

internal interface DerWriter
{
    void Handle(BigNumber value);
}

internal interface IRequestProcessor : IChannelObserver
{
    void Process(Packet packet);
}

internal interface IMessageSink : IChannelObserver
{
    void WriteBytes(byte[] buffer, int offset, int count);
}

internal interface IPacketHandler : IChannelObserver
{
    void Notify(Message message);
}
