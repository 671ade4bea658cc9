/*
 * Runs the client half of a Negotiate security handshake under the current user's logon.
 * InitializeClient acquires an outbound credentials handle once per instance and keeps it, with
 * the security context, in fields, so one instance serves one handshake. The first call passes no
 * challenge and starts a context; each later call feeds the server's challenge into that context
 * and returns the next token. SecBufferDesc carries the token bytes in and out through unmanaged
 * memory, which each call frees before it returns.
 */
using System;
using System.Runtime.InteropServices;

namespace HitSSPI
{
    /// <summary>
    /// The client side of a Windows security (SSPI) handshake under the current user: each call
    /// of InitializeClient gives the next token to send, from the server's last challenge.
    /// </summary>
    public class SSPIHelper
    {
        /// <summary>
        /// The API writes the next token into an output buffer of this many bytes.
        /// </summary>
        private const int MaxTokenSize = 12288;
        private const int SEC_E_OK = 0;
        /// <summary>
        /// Means the token must go to the server and its answer must come back; InitializeClient
        /// reports it through continueNeeded.
        /// </summary>
        private const int SEC_I_CONTINUE_NEEDED = 0x90312;
        private const int SECPKG_CRED_OUTBOUND = 2;
        private const int SECURITY_NATIVE_DREP = 0x10;
        private const int ISC_REQ_CONNECTION = 0x800;

        /// <summary>
        /// Both handles start zeroed; the two bool fields, not the handle values, record whether
        /// they are filled.
        /// </summary>
        private SECURITY_HANDLE credentials = new SECURITY_HANDLE(0);
        private SECURITY_HANDLE context = new SECURITY_HANDLE(0);
        private bool haveCredentials;
        private bool haveContext;

        [DllImport("secur32.dll", CharSet = CharSet.Unicode, EntryPoint = "AcquireCredentialsHandleW")]
        private static extern int AcquireCredentialsHandle(string principal, string package, int credentialUse,
            IntPtr logonId, IntPtr authData, IntPtr getKeyFunction, IntPtr getKeyArgument,
            ref SECURITY_HANDLE credential, ref SECURITY_INTEGER expiry);

        /// <summary>
        /// Overload for the first call: the context and the input are null pointers, so the API
        /// starts a new context.
        /// </summary>
        [DllImport("secur32.dll", CharSet = CharSet.Unicode, EntryPoint = "InitializeSecurityContextW")]
        private static extern int InitializeSecurityContext(ref SECURITY_HANDLE credential, IntPtr context, string target,
            int contextRequirements, int reserved1, int dataRepresentation, IntPtr input, int reserved2,
            out SECURITY_HANDLE newContext, ref SecBufferDesc output, out uint contextAttributes, out SECURITY_INTEGER expiry);

        /// <summary>
        /// Overload for later calls: the existing context and the challenge buffer go in by
        /// reference.
        /// </summary>
        [DllImport("secur32.dll", CharSet = CharSet.Unicode, EntryPoint = "InitializeSecurityContextW")]
        private static extern int InitializeSecurityContext(ref SECURITY_HANDLE credential, ref SECURITY_HANDLE context, string target,
            int contextRequirements, int reserved1, int dataRepresentation, ref SecBufferDesc input, int reserved2,
            out SECURITY_HANDLE newContext, ref SecBufferDesc output, out uint contextAttributes, out SECURITY_INTEGER expiry);

        /// <summary>
        /// Gives the token to send next: the first without a challenge, each later one from the
        /// server's challenge. continueNeeded tells whether the server must answer again.
        /// </summary>
        public void InitializeClient(out byte[] token, byte[] challenge, out bool continueNeeded)
        {
            SECURITY_INTEGER expiry = new SECURITY_INTEGER(0);
            // Credentials are acquired on the first call only and then reused; a failed
            // acquisition throws and leaves the flag false, so the next call tries again.
            if (!haveCredentials)
            {
                // A null principal selects the current user's logon, and "Negotiate" lets the
                // package choose its protocol.
                int acquired = AcquireCredentialsHandle(null, "Negotiate", SECPKG_CRED_OUTBOUND, IntPtr.Zero, IntPtr.Zero,
                    IntPtr.Zero, IntPtr.Zero, ref credentials, ref expiry);
                if (acquired != SEC_E_OK) throw new InvalidOperationException("AcquireCredentialsHandle failed: " + acquired);
                haveCredentials = true;
            }
            SecBufferDesc output = new SecBufferDesc(MaxTokenSize);
            try
            {
                uint attributes;
                int result;
                // A null challenge starts a new context even when one exists, so passing null
                // restarts the handshake.
                if (!haveContext || challenge == null)
                {
                    result = InitializeSecurityContext(ref credentials, IntPtr.Zero, null, ISC_REQ_CONNECTION, 0, SECURITY_NATIVE_DREP,
                        IntPtr.Zero, 0, out context, ref output, out attributes, out expiry);
                }
                else
                {
                    // The finally frees the challenge's unmanaged copy even when the call throws.
                    SecBufferDesc input = new SecBufferDesc(challenge);
                    try
                    {
                        result = InitializeSecurityContext(ref credentials, ref context, null, ISC_REQ_CONNECTION, 0, SECURITY_NATIVE_DREP,
                            ref input, 0, out context, ref output, out attributes, out expiry);
                    }
                    finally
                    {
                        input.Dispose();
                    }
                }
                // Any status other than done or continue aborts the call, and haveContext keeps
                // its old value.
                if (result != SEC_E_OK && result != SEC_I_CONTINUE_NEEDED)
                    throw new InvalidOperationException("InitializeSecurityContext failed: " + result);
                haveContext = true;
                // Copied before the finally frees the output buffer; the length is the one the API
                // wrote back, at most MaxTokenSize.
                token = output.GetBytes();
                continueNeeded = result == SEC_I_CONTINUE_NEEDED;
            }
            finally
            {
                output.Dispose();
            }
        }
    }

    /// <summary>
    /// The list of one security buffer that the security API reads or fills.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SecBufferDesc : IDisposable
    {
        public int ulVersion;
        public int cBuffers;
        public IntPtr pBuffers;

        internal SecBufferDesc(int bufferSize) : this(new SecBuffer(bufferSize))
        {
        }

        internal SecBufferDesc(byte[] token) : this(new SecBuffer(new MultipleSecBufferHelper(token, SecBufferType.SECBUFFER_TOKEN).Buffer))
        {
        }

        private SecBufferDesc(SecBuffer buffer)
        {
            ulVersion = (int)SecBufferType.SECBUFFER_VERSION;
            cBuffers = 1;
            // Unmanaged room for exactly one SecBuffer, matching cBuffers = 1; Dispose frees it.
            pBuffers = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecBuffer)));
            Marshal.StructureToPtr(buffer, pBuffers, false);
        }

        internal byte[] GetBytes()
        {
            // Read back because the API sets cbBuffer to the real length of the token it wrote.
            SecBuffer buffer = (SecBuffer)Marshal.PtrToStructure(pBuffers, typeof(SecBuffer));
            byte[] bytes = new byte[buffer.cbBuffer];
            Marshal.Copy(buffer.pvBuffer, bytes, 0, buffer.cbBuffer);
            return bytes;
        }

        public void Dispose()
        {
            // pBuffers is zeroed after freeing, so a second Dispose on the same value does
            // nothing.
            if (pBuffers != IntPtr.Zero)
            {
                SecBuffer buffer = (SecBuffer)Marshal.PtrToStructure(pBuffers, typeof(SecBuffer));
                // The inner buffer is freed first, while its pointer can still be read from the
                // structure.
                buffer.Dispose();
                Marshal.FreeHGlobal(pBuffers);
                pBuffers = IntPtr.Zero;
            }
        }
    }
}
