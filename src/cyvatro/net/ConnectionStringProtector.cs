using System;

namespace cyvatro.net
{
    /// <summary>
    /// Reads back the passwords and connection strings that PasswordHelper stored.
    /// </summary>
    public class ConnectionStringProtector : IDisposable
    {
        public string DecryptString(string cipherText)
        {
            return new PasswordHelper().DecryptString(cipherText);
        }

        public void Dispose()
        {
        }
    }
}
