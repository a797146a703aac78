/*
 * Fakes any interface at run time through DispatchProxy. Create returns both the typed proxy and
 * its Stub, so a test can program answers and read the recorded calls. Invoke records each call
 * first, then answers from Answers by member name, or else with a default.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace Ralranor.Tests
{
    /// <summary>
    /// An interface's double: answers a call from Answers by member name, else with the default of
    /// its (task's) result type; records each call with its arguments.
    /// </summary>
    public class Stub : DispatchProxy
    {
        /// <summary>
        /// Keyed by member name alone, so overloads share one answer; property getters appear as
        /// get_ plus the property name.
        /// </summary>
        public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();
        public readonly List<(string Name, object[] Args)> Calls = new List<(string, object[])>();

        public static T Create<T>(out Stub stub)
        {
            var proxy = Create<T, Stub>();
            // The proxy object is the Stub instance itself, so casting through object gives the
            // Stub view of it.
            stub = (Stub)(object)proxy;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // Recorded before answering, so a call whose answer throws is still in Calls.
            Calls.Add((method.Name, args));
            if (Answers.TryGetValue(method.Name, out var answer)) return answer(args);
            var type = method.ReturnType;
            if (type == typeof(Task)) return Task.CompletedTask;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
            {
                // For Task<int> this builds Task.FromResult(0); for a reference result it builds
                // Task.FromResult(null).
                var result = type.GetGenericArguments()[0];
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                    .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
            }
            // void and reference returns give null; other value types give their default.
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
