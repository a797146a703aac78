/*
 * Subclasses build the key-value dictionary once in OnInitialize, which runs inside this base
 * constructor, before any subclass constructor body. Lookups cast the stored object to T and
 * return default(T) for missing keys.
 */
using System.Collections.Generic;

namespace Ralranor.App.Core.BaseClasses
{
  public abstract class KeyValueProvider<TKeyType>
  {
    private readonly Dictionary<TKeyType, object> _keyValueStore;

    protected KeyValueProvider()
    {
      _keyValueStore = OnInitialize();
    }

    protected abstract Dictionary<TKeyType, object> OnInitialize();

    public T GetValue<T>(TKeyType confDataItem)
    {
      return _keyValueStore.TryGetValue(confDataItem, out object item) ? (T) item : default(T);
    }

    public T GetValue<T>(System.Enum confDataItem)
    {
      // Boxing lets an enum value be cast to TKeyType; an enum of another type throws
      // InvalidCastException.
      return _keyValueStore.TryGetValue((TKeyType) (object) confDataItem, out object item)
        ? (T) item
        : default(T);
    }
  }
}
