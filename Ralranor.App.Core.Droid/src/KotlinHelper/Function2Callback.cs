/*
 * Wraps a C# two-argument action as a Kotlin Function2. Failures are logged, and the Kotlin caller
 * always gets null back.
 */
using System;
using Ralranor.App.Core.Logging;
using Java.Interop;
using Kotlin.Jvm.Functions;

namespace Ralranor.App.Core.Droid.KotlinHelper;

public class Function2Callback<TIn1, TIn2> : Java.Lang.Object, IFunction2 
    where TIn1 : Java.Lang.Object
    where TIn2 : Java.Lang.Object
{
    private readonly IAppLog _appLog;
    private readonly Action<TIn1, TIn2> _onInvoked;

    public Function2Callback(IAppLog appLog, Action<TIn1, TIn2> onInvoked)
    {
        this._appLog = appLog;
        this._onInvoked = onInvoked;
    }

    public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object p1)
    {
        try
        {
            TIn1 p0Cast = default;
            TIn2 p1Cast = default;

            if (p0 is TIn1 p0In)
            {
                p0Cast = p0In;
            }

            if (p1 is TIn2 p1In)
            {
                p1Cast = p1In;
            }

            // Each argument that is not of its expected type is passed as null instead of failing
            // the call.
            this._onInvoked?.Invoke(p0Cast ?? default, p1Cast ?? default);
        }
        catch (Exception e)
        {
            this._appLog.Error($"Kotlin Function2 {typeof(TIn1)}, {typeof(TIn2)} failed (Exception: {e})");
        }
            
        return null;
    }

    /// <summary>
    /// Reads a public property named Instance by reflection and returns its value as T. Returns
    /// null when obj has no such property or the value is not a T. A null obj throws at GetType.
    /// </summary>
    public T Cast<T>(Java.Lang.Object obj) where T : class
    {
        var propInfo = obj.GetType().GetProperty("Instance");
        return propInfo != null ? propInfo.GetValue(obj, null) as T : default(T);
    }
}
