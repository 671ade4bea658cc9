namespace ValvaTro.PKI
{
    /// <summary>
    /// The algorithm of a key pair or public key.
    /// </summary>
    public sealed class PublicKeyAlgorithm
    {
    }
}
