/*
 * Reports command invocations to the user tracker as "klick" events. Each event is keyed by a
 * trackable name that the optional ICommandTrackerAction derives from the view model, the command,
 * the shortened command path and the parameter. Tracking requires an injected tracker, a page
 * association and the user-tracker feature flag. Commands whose parent is a MenuItem also pass
 * that item's TestAutomationId, while other commands pass an empty id. When no trackable name
 * comes back, a verbose log line records the missing definition instead.
 */
using System;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Common.UserTracker
{
    public class CommandTracker : ICommandTracker
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IFeatureFlags _featureFlags;
        private readonly IUserTracker _userTracker;
        private readonly IUserTrackerPageAssociation _pageAssociation;
        private readonly ICommandTrackerAction _trackerAction;

        public CommandTracker(
            ICoreApp coreApp, 
            IPresenter presenter, 
            IFeatureFlags featureFlags,
            ICommandTrackerAction trackerAction = null,
            IUserTracker userTracker = null
            ,IUserTrackerPageAssociation pageAssociation = null
            )
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _featureFlags = featureFlags;
            _trackerAction = trackerAction;
            _userTracker = userTracker;
            _pageAssociation = pageAssociation;
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it, and exceptions from the
        /// awaited calls are not returned to them.
        /// </summary>
        public async void TrackCommand(ICommandTrackerInfo commandTrackerInfo)
        {
            if (_userTracker != null && _pageAssociation != null && _featureFlags.HasUserTracker)
            {
                // A null Command casts to null and leads into the branch for commands outside a
                // menu.
                var command = (Command)commandTrackerInfo.Command;
                var menuItem = command?.Parent as MenuItem;
                if (menuItem != null)
                {
                    var commandPath = CleanCommandName(commandTrackerInfo.CommandPath);
                    var trackableName = _trackerAction?.GetTrackableCommand(commandTrackerInfo.ViewModel, commandTrackerInfo.Command, commandPath, menuItem.TestAutomationId, commandTrackerInfo.CommandParameter);

                    // Menu commands need a non-blank name, while the other branch accepts any
                    // non-null name. Without an injected tracker action the name is always null,
                    // so only the log line is written.
                    if (!string.IsNullOrWhiteSpace(trackableName))
                    {
                        // The page association is checked together with the user tracker above.
                        var presentationPath = await _pageAssociation.ConvertPagePath(_presenter.CurrentPresentationStack);
                        await _userTracker.TrackEvent("klick", trackableName, presentationPath);
                    }
                    else
                    {
                        _coreApp.AppLog.Verbose($"-------- UserTracker ----------- Definition für Command " + menuItem.TestAutomationId + " -- " + _presenter.PresentationPath + " nicht hinterlegt");
                    }
                }
                else
                {
                    var commandPath = CleanCommandName(commandTrackerInfo.CommandPath);

                    var trackableName = _trackerAction?.GetTrackableCommand(commandTrackerInfo.ViewModel, commandTrackerInfo.Command, commandPath, "",  commandTrackerInfo.CommandParameter);

                    // An empty string passes this check and is tracked.
                    if (trackableName != null)
                    {
                        var presentationPath = await _pageAssociation.ConvertPagePath(_presenter.CurrentPresentationStack);
                        await _userTracker.TrackEvent("klick", trackableName, presentationPath);
                    }
                    else
                    {
                        _coreApp.AppLog.Verbose($"-------- UserTracker ----------- Definition für Command " + commandPath + " -- " + _presenter.PresentationPath + " nicht hinterlegt");
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the member name from a qualified call text. For example,
        /// "App.ViewModels.Foo.OpenCommand(x)" becomes "OpenCommand(x)" after the last dot, then
        /// "OpenCommand" before the first parenthesis.
        /// </summary>
        private string CleanCommandName(string commandPath)
        {
            var shortPath = commandPath;
            var nameIndex = shortPath.LastIndexOf(".", StringComparison.Ordinal);
            if (nameIndex > -1)
            {
                shortPath = shortPath.Substring(nameIndex + 1);
            }
            var parametersIndex = shortPath.IndexOf("(", StringComparison.Ordinal);
            if (parametersIndex > -1)
            {
                shortPath = shortPath.Substring(0, parametersIndex);
            }
            return shortPath;
        }
    }
}
