/*
 * Checks whether the web API behind IVasWebApi can be reached and turns the outcome into a
 * ConnectivityError. CheckConnectionAsync skips the probe for simulation targets. Otherwise it
 * calls CheckConnectivity with a timed token and maps three outcomes to three different values:
 * success, a TaskCanceledException, and any other failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Information;
namespace Ralranor.App.Common.Utilities
{
    public class PlatformIndependentConnectivityChecker : IConnectivityChecker
    {
        public PlatformIndependentConnectivityChecker(IVasWebApi webApi)
        {
            WebApi = webApi;
        }

        protected IVasWebApi WebApi { get; }

        public virtual async Task<ConnectivityError> CheckConnectionAsync()
        {
            // Only non-simulation targets are probed; simulation targets always report
            // NoConnectivityError without a network call.
            if (WebApi.Environment.TargetSystem != TargetSystem.SimulationLocal &&
                WebApi.Environment.TargetSystem != TargetSystem.SimulationCloud)
            {
                // The token cancels after 6828 milliseconds, which bounds how long the probe may
                // run.
                var cts = new CancellationTokenSource(6828);
                var cancellationToken = cts.Token;
                var computeTask = await WebApi.CheckConnectivity(cancellationToken);
                if (computeTask.Success)
                {
                    return ConnectivityError.NoConnectivityError;
                }

                // The check matches TaskCanceledException exactly, so a plain
                // OperationCanceledException, a subclass, or a null Exception all fall through to
                // NoConnectionToVasApi.
                if (computeTask?.Exception?.GetType() == typeof(TaskCanceledException))
                {
                    return ConnectivityError.NoConnection;
                }

                return ConnectivityError.NoConnectionToVasApi;
            }

            return ConnectivityError.NoConnectivityError;
        }
    }
}
