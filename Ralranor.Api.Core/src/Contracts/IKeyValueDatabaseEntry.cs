namespace Ralranor.Api.Core.Contracts
{
    /// <summary>
    /// Marks a type that is stored as an entry of the key-value database.
    /// </summary>
    public interface IKeyValueDatabaseEntry
    {
    }
}
