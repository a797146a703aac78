/*
 * Abstract base whose subclasses must report their CacheStrategyType through the read-only Type
 * property.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Strategy
{
    public abstract class CacheStrategyBase
    {
        public abstract CacheStrategyType Type { get; }
    }
}
