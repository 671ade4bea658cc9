using System;

internal interface ChannelBase2
{
    void Initialize();
    void LogError(Exception exception, string message);
}

internal interface IStatusReporter : ChannelBase2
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

internal interface IRequestProcessor : ChannelBase2
{
    void Process(Packet packet);
}

internal interface IMessageSink : ChannelBase2
{
    void WriteBytes(byte[] buffer, int offset, int count);
}

internal interface IPacketHandler : ChannelBase2
{
    void Notify(Message message);
}
