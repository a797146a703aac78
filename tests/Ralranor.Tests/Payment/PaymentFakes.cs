using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.Tests.Payment
{
    /// <summary>Interface fake: answers from Handlers by member name, records calls, else empty.</summary>
    public class Fake : DispatchProxy
    {
        public Dictionary<string, Func<object[], object>> Handlers = new Dictionary<string, Func<object[], object>>();
        public List<(string Name, object[] Args)> Calls = new List<(string, object[])>();

        public static T Create<T>(out Fake fake)
        {
            var proxy = Create<T, Fake>();
            fake = (Fake)(object)proxy;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add((method.Name, args));
            if (Handlers.TryGetValue(method.Name, out var handler))
                return handler(args);
            var type = method.ReturnType;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type.GetGenericArguments()[0])
                    .Invoke(null, new object[] { null });
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }

    public class EntitlementReference : IEntitlementReference
    {
        public EntitlementReferenceType Type { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public DateTime BirthDate { get; set; }
        public Gender Gender { get; set; }
        public IdentificationMediaType IDMEdiaType { get; set; }
        public string IDMediaNumber { get; set; }
    }
}
