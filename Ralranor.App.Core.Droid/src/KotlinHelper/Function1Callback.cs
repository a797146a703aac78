/*
 * Wraps a C# action as a Kotlin one-argument function so Kotlin code can call back into .NET.
 */
using Java.Interop;

namespace Ralranor.App.Core.Droid.KotlinHelper;

using System;
using Core.Logging;
using Kotlin.Jvm.Functions;


public class Function1Callback<TIn> : Java.Lang.Object, IFunction1 where TIn : Java.Lang.Object
{
    private readonly IAppLog _appLog;
    private readonly Action<TIn> _onInvoked;

    public Function1Callback(IAppLog appLog, Action<TIn> onInvoked)
    {
        this._appLog = appLog;
        this._onInvoked = onInvoked;
    }

    public Java.Lang.Object Invoke(Java.Lang.Object p0)
    {
        try
        {
            TIn p0Cast = default;

            if (p0 is TIn p0In)
            {
                p0Cast = p0In;
            }

            // An argument that is not a TIn reaches the action as null. Exceptions from the action
            // are logged, not rethrown, and Kotlin always receives null.
            this._onInvoked?.Invoke(p0Cast ?? default);
        }
        catch (Exception e)
        {
            this._appLog.Error($"Kotlin Function1 {typeof(TIn)} failed (Exception: {e})");
        }

        return null;
    }
}
