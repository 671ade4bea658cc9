/*
 * Declares signing and verification contracts and abstract bases for key pairs and public keys. A
 * public key reports its algorithm and writes itself through a DerWriter passed to Attach.
 */
namespace ValvaTro
{
	
	
	namespace PKI
	{
		public interface ISigner
		{
			byte[] Sign(byte[] data);
		}
		
		public interface IVerifier
		{
			void Verify(byte[] data, byte[] expected);
		}
		
		public abstract class KeyPair
		{
			public abstract ValvaTro.PKI.PublicKey PublicKey { get; }
			public abstract ValvaTro.PKI.PublicKeyAlgorithm Algorithm { get; }
		}
		
		public abstract class PublicKey
		{
			internal abstract void Attach(DerWriter writer);
			public abstract ValvaTro.PKI.PublicKeyAlgorithm Algorithm { get; }
		}
	}
}
