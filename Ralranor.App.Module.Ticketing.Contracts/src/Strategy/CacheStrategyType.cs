/*
 * Kinds of cached data, numbered 0 to 4: orders, messages, pay methods, content, tariff points.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Strategy
{
    public enum CacheStrategyType
    {
        Orders,
        Messages,
        PayMethods,
        Content,
        TariffPoints
    }
}
