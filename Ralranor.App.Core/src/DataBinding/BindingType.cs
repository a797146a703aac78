/*
 * Enumerates binding kinds: two-way, one-way, command and data source.
 */
namespace Ralranor.App.Core.DataBinding
{
    public enum BindingType
    {
        TwoWay,
        OneWay,
        Command,
        DataSource
    }
}
