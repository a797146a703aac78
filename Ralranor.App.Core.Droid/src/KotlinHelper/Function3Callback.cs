/*
 * Three-argument counterpart of the Kotlin callback wrappers: Kotlin invokes it as Function3, and
 * the wrapped C# action receives the arguments typed.
 */
using Ralranor.App.Core.Logging;
using Java.Interop;
using Kotlin.Jvm.Functions;
using System;

namespace Ralranor.App.Core.Droid.KotlinHelper;

public class Function3Callback<TIn1, TIn2, TIn3> : Java.Lang.Object, IFunction3 
    where TIn1 : Java.Lang.Object
    where TIn2 : Java.Lang.Object
    where TIn3 : Java.Lang.Object
{
    private readonly IAppLog _appLog;
    private readonly Action<TIn1, TIn2, TIn3> _onInvoked;

    public Function3Callback(IAppLog appLog, Action<TIn1, TIn2, TIn3> onInvoked)
    {
        this._appLog = appLog;
        this._onInvoked = onInvoked;
    }

    public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object p1, Java.Lang.Object p2)
    {
        try
        {
            TIn1 p0Cast = default;
            TIn2 p1Cast = default;
            TIn3 p2Cast = default;

            if (p0 is TIn1 p0In)
            {
                p0Cast = p0In;
            }

            if (p1 is TIn2 p1In)
            {
                p1Cast = p1In;
            }

            if (p2 is TIn3 p2In)
            {
                p2Cast = p2In;
            }

            // A mismatched argument type turns only that argument into null. Any exception from
            // the action is caught and logged with the three type names, and Kotlin gets null
            // back.
            this._onInvoked?.Invoke(p0Cast ?? default, p1Cast ?? default, p2Cast ?? default);
        }
        catch (Exception e)
        {
            this._appLog.Error($"Kotlin Function3 {typeof(TIn1)}, {typeof(TIn2)}, {typeof(TIn3)} failed (Exception: {e})");
        }
            
        return null;
    }

    /// <summary>
    /// Same reflection helper as in the two-argument wrapper: the Instance property's value as T,
    /// or null when the property is absent or holds another type.
    /// </summary>
    public T Cast<T>(Java.Lang.Object obj) where T : class
    {
        var propInfo = obj.GetType().GetProperty("Instance");
        return propInfo != null ? propInfo.GetValue(obj, null) as T : default(T);
    }
}
