/*
 * Contract for a named hash function mapping input bytes to digest bytes.
 */
namespace Ralranor.App.Core.Contracts
{
    public interface IHashProvider
    {
        string HashName { get; }
        byte[] ComputeHash(byte[] value);
    }
}
