using System;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core
{
    /// <summary>
    /// Thrown when a store cannot be decrypted with the given password; the caller asks for the
    /// password again.
    /// </summary>
    [Serializable]
    public class WrongPasswordException : ObvevanException
    {
        public WrongPasswordException(string message, Exception innerException) : base(message, innerException) { }
    }
}
