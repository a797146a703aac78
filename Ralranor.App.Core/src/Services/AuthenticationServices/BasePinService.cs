/*
 * Manages a per-user PIN kept in a key-value database as a list of entries under the configured
 * key, matched by the user mail from the config. IsPinUsed and GetCurretPin read that list.
 * SetupPinCode, ChangePinInternal and DeletePin rewrite the whole list after changing one entry.
 * Dialogs for setting up and checking the PIN are built by factory delegates in the config and
 * shown through the app presenter; their results are read back once the dialog finishes. Turning
 * the PIN off, by ChangePinUsageState or by ResetPin, also turns fingerprint use off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
	public class BasePinService : IPinService
	{
		private readonly IAppContext _app;
		private readonly BasePinServiceConfig _config;
		private readonly IKeyValueDatabase _database;
		private readonly IFingerprintService _fingerprintService;
		private readonly IUserTracker _userTracker;
		private readonly IFeatureFlags _featureFlags;
		private readonly IUserTrackerPageAssociation _pageAssociation;

		/// <summary>
		/// The user tracker is resolved only when the feature flag enables it and stays null
		/// otherwise. The other dependencies are resolved without a null check.
		/// </summary>
		public BasePinService(IAppContext app, IFingerprintService fingerprintService, BasePinServiceConfig config)
		{
			_app = app ?? throw new ArgumentNullException(nameof(app));
			_fingerprintService = fingerprintService ?? throw new ArgumentNullException(nameof(fingerprintService));
			_config = config ?? throw new ArgumentNullException(nameof(config));
			_database = _app.Resolve<IKeyValueDatabase>();
			_featureFlags = _app.Resolve<IFeatureFlags>();
			_userTracker = _featureFlags.HasUserTracker ? _app.Resolve<IUserTracker>() : null;
			_pageAssociation = _app.Resolve<IUserTrackerPageAssociation>();
		}

		/// <summary>
		/// A missing entry and an entry whose PinIsUsed is false both give UserIsNotUsingPin.
		/// </summary>
		public async Task<IsPinUsedCodes> IsPinUsed()
		{
			var user = await _config.GetUserMail();
			if (user != null)
			{
				var pinList = _database.GetValues<AuthenticationDbEntry>(_config.DataBaseKey);
				var pinEntry = pinList?.FirstOrDefault(p => p.User == user);
				var pinIsUsed = pinEntry != null && pinEntry.PinIsUsed;
				return pinIsUsed ? IsPinUsedCodes.Used : IsPinUsedCodes.UserIsNotUsingPin;
			}
			return IsPinUsedCodes.NoUserLogedIn;
		}

		/// <summary>
		/// When no user is logged in, IsPinUsed returns NoUserLogedIn. That matches none of the
		/// branches below, so the call ends at the last return with DevelopError.
		/// </summary>
		public async Task<ChangePinUsageStateCodes> ChangePinUsageState(bool pinShouldUsed)
		{
			var isPinUsed = await IsPinUsed();

			if (pinShouldUsed && isPinUsed == IsPinUsedCodes.UserIsNotUsingPin)
			{
				var setupPinResult = await SetupPinCode(false, null);
				switch (setupPinResult)
				{
					case SetupPinCodes.Successful:
						return ChangePinUsageStateCodes.Successful;
					case SetupPinCodes.AuthenticationDenied:
						return ChangePinUsageStateCodes.NotAuthenticated;
					case SetupPinCodes.NoPinSet:
					case SetupPinCodes.UserDoesntUsePin:
					case SetupPinCodes.DevelopError:
						return ChangePinUsageStateCodes.DevelopError;
					case SetupPinCodes.PinUsageChangeFailed:
						return ChangePinUsageStateCodes.TechnicalError;
					case SetupPinCodes.NoUserLogedIn:
						return ChangePinUsageStateCodes.NoUserLogedIn;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			if (!pinShouldUsed && isPinUsed == IsPinUsedCodes.Used)
			{
				// The user must pass the PIN dialog before DeletePin runs, because that dialog
				// needs the stored PIN that DeletePin clears.
				var authenticated = await OpenPinAuthenticationVm();
				if (authenticated)
				{
					ChangePinUsageStateCodes result;
					var resetResult = await DeletePin();
					switch (resetResult)
					{
						case DeletePinCodes.Successful:
							result = ChangePinUsageStateCodes.Successful;
							break;
						case DeletePinCodes.TechnicalError:
							result = ChangePinUsageStateCodes.TechnicalError;
							break;
						case DeletePinCodes.NoUserLogedIn:
							result = ChangePinUsageStateCodes.NoUserLogedIn;
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					// disable fingerprint usage
					var fingerprintIsUsed = await _fingerprintService.IsFingerPrintUsed();
					// Runs after every delete result, including a failed one, so fingerprint use
					// is switched off even when the PIN could not be cleared.
					if (fingerprintIsUsed == FingerPrintControlCodes.IsUsed)
						await _fingerprintService.ChangeFingerprintUsageState(false, false);

					return result;
				}

				return ChangePinUsageStateCodes.NotAuthenticated;
			}

			// The requested state already holds, so nothing is written.
			if ((isPinUsed == IsPinUsedCodes.UserIsNotUsingPin && !pinShouldUsed) ||
				(isPinUsed == IsPinUsedCodes.Used && pinShouldUsed))
			{
				return ChangePinUsageStateCodes.Successful;
			}

			return ChangePinUsageStateCodes.DevelopError;
		}

		/// <summary>
		/// The setup dialog only hands back the new PIN, captured into newPin by
		/// EvaluatePinSetupResult. The PIN is saved at the end, and only when setup succeeded with
		/// a non-null PIN. A user who already has an active PIN must first authenticate with it
		/// before a new one can be set.
		/// </summary>
		public async Task<SetupPinCodes> SetupPinCode(bool showPermissionMessage, IUITestAutomationId messageId)
		{
			var user = await _config.GetUserMail();
			string newPin = null;
			SetupPinCodes result;

			if (user != null)
			{
				var pinList = _database.GetValues<AuthenticationDbEntry>(_config.DataBaseKey);
				var pinEntry = pinList?.FirstOrDefault(p => p.User == user);

				if (pinEntry?.Pin == null || !pinEntry.PinIsUsed)
				{
					// create pin

					// show permission message alert
					if (showPermissionMessage)
					{
						var path = "";
						// The tracking path stays empty unless tracking is enabled and both
						// tracker and page association exist.
						if (_featureFlags.HasUserTracker && _userTracker != null && _pageAssociation != null)
						{
							path = _pageAssociation.GetSpecialPagePath(SpecialPageTrackType.P2SetupPin);
						}

						var decision = await _app.Presenter.ShowMessageAsync(_userTracker, path, _config.SetupPinCodeAdditionalMessageText, _config.SetupPinCodeAdditionalMessageHeader, messageId, _config.AlertExecuteActionText, _config.AlertCancelActionText);
						// A decision of 0 goes on to the setup dialog; any other value counts as
						// AuthenticationDenied.
						result = decision == 0 ? EvaluatePinSetupResult(await OpenPinSetupVm(true)) : SetupPinCodes.AuthenticationDenied;
					}
					else
					{
						result = EvaluatePinSetupResult(await OpenPinSetupVm(true));
					}
				}
				else
				{
					// change pin
					var authenticationResult = await AuthenticateWithPinAsync();
					// Every code other than Successful is passed through under its SetupPinCodes
					// name, and no dialog opens.
					switch (authenticationResult)
					{
						case AuthenticateWithPinCodes.Successful:
							result = EvaluatePinSetupResult(await OpenPinSetupVm(true));
							break;
						case AuthenticateWithPinCodes.NotAuthenticated:
							result = SetupPinCodes.AuthenticationDenied;
							break;
						case AuthenticateWithPinCodes.NoPinSet:
							result = SetupPinCodes.NoPinSet;
							break;
						case AuthenticateWithPinCodes.UserDoesntUsePin:
							result = SetupPinCodes.UserDoesntUsePin;
							break;
						case AuthenticateWithPinCodes.NoUserLogedIn:
							result = SetupPinCodes.NoUserLogedIn;
							break;
						case AuthenticateWithPinCodes.DevelopError:
							result = SetupPinCodes.DevelopError;
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}
				}
			}
			else
			{
				result = SetupPinCodes.NoUserLogedIn;
			}

			// Saving forces a new entry if none exists and marks the PIN as used.
			if (result == SetupPinCodes.Successful && newPin != null)
			{
				var resetResult = await ChangePinInternal(newPin, true, true);
				switch (resetResult)
				{
					case ChangePinInternalCodes.Successful:
						result = SetupPinCodes.Successful;
						break;
					case ChangePinInternalCodes.SavingFailed:
						result = SetupPinCodes.PinUsageChangeFailed;
						break;
					case ChangePinInternalCodes.NoUserLogedIn:
						result = SetupPinCodes.NoUserLogedIn;
						break;
					case ChangePinInternalCodes.DoesntExist:
						result = SetupPinCodes.NoPinSet;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			return result;

			// A local function so that it can set the enclosing newPin. A failed dialog clears
			// newPin, and the save step is then skipped.
			SetupPinCodes EvaluatePinSetupResult((bool, string) setupResult)
			{
				newPin = setupResult.Item1 ? setupResult.Item2 : null;

				return setupResult.Item1 ? SetupPinCodes.Successful : SetupPinCodes.AuthenticationDenied;
			}
		}

		/// <summary>
		/// Reads the list asynchronously. With forceSaving, a missing entry is added, and a null
		/// list becomes a new list first. Without forceSaving, a missing entry gives DoesntExist
		/// and nothing is written.
		/// </summary>
		public async Task<ChangePinInternalCodes> ChangePinInternal(string newPin, bool forceSaving, bool pinUsageState)
		{
			var user = await _config.GetUserMail();

			if (user != null)
			{
				var pinList = await _database.GetValuesAsync<AuthenticationDbEntry>(_config.DataBaseKey);
				var pinEntry = pinList?.FirstOrDefault(p => p.User == user);

				if (pinEntry == null)
				{
					// pin doesnt exist
					if (forceSaving)
					{
						// save
						pinEntry = new AuthenticationDbEntry { PinIsUsed = pinUsageState, Pin = newPin, User = user };
						if (pinList == null)
							pinList = new List<AuthenticationDbEntry>();

						pinList.Add(pinEntry);

						return await SaveNewPin(pinList);
					}
					else
					{
						// cant save
						return ChangePinInternalCodes.DoesntExist;
					}
				}

				// pin exist, and update
				pinEntry.PinIsUsed = pinUsageState;
				// The entry is changed in place inside pinList, so writing back the whole list
				// keeps every other user's entry.
				pinEntry.Pin = newPin;

				// The database write returns a bool: false maps to SavingFailed.
				async Task<ChangePinInternalCodes> SaveNewPin(IEnumerable<AuthenticationDbEntry> entries)
				{
					var result = await _database.SetValuesAsync(_config.DataBaseKey, entries);
					return result ? ChangePinInternalCodes.Successful : ChangePinInternalCodes.SavingFailed;
				}

				return await SaveNewPin(pinList);
			}

			return ChangePinInternalCodes.NoUserLogedIn;
		}

		/// <summary>
		/// Returns false when the config has no AuthenticateForPinReset delegate, when it denies,
		/// or when the delete does not succeed.
		/// </summary>
		public async Task<bool> ResetPin()
		{
			if (_config.AuthenticateForPinReset != null && await _config.AuthenticateForPinReset())
			{
				var resetResult = await DeletePin();
				if (resetResult == DeletePinCodes.Successful)
				{
					var fingerprintIsUsed = await _fingerprintService.IsFingerPrintUsed();
					if (fingerprintIsUsed == FingerPrintControlCodes.IsUsed)
					{
						// The result of the fingerprint change is ignored; true is returned once
						// the PIN is deleted.
						await _fingerprintService.ChangeFingerprintUsageState(false, false);
					}

					return true;
				}
			}

			return false;
		}

		public async Task<(string, GetCurrentPinCodes)> GetCurretPin()
		{
			var user = await _config.GetUserMail();
			if (user != null)
			{
				var pinList = _database.GetValues<AuthenticationDbEntry>(_config.DataBaseKey);
				var pinEntry = pinList?.FirstOrDefault(p => p.User == user);

				if (pinEntry == null)
					return (null, GetCurrentPinCodes.NoPinSet);

				var pin = pinEntry.Pin;
				// An entry whose PIN was cleared by DeletePin still exists, but counts as NoPinSet
				// here.
				return (pin, pin != null ? GetCurrentPinCodes.Successful : GetCurrentPinCodes.NoPinSet);
			}

			return (null, GetCurrentPinCodes.NoUserLogedIn);
		}

		public async Task<AuthenticateWithPinCodes> AuthenticateWithPinAsync()
		{
			var isPinUsed = await IsPinUsed();

			// The PIN dialog opens only when the user has an active PIN.
			if (isPinUsed == IsPinUsedCodes.Used)
			{
				var result = await GetCurretPin();
				switch (result.Item2)
				{
					case GetCurrentPinCodes.Successful:
						// A stored PIN opens the dialog and maps its bool to Successful or
						// NotAuthenticated; a null PIN gives NoPinSet.
						return result.Item1 != null ? await OpenPinAuthenticationVm() ? AuthenticateWithPinCodes.Successful : AuthenticateWithPinCodes.NotAuthenticated : AuthenticateWithPinCodes.NoPinSet;
					case GetCurrentPinCodes.NoPinSet:
						return AuthenticateWithPinCodes.NoPinSet;
					case GetCurrentPinCodes.NoUserLogedIn:
						return AuthenticateWithPinCodes.NoUserLogedIn;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			if (isPinUsed == IsPinUsedCodes.UserIsNotUsingPin)
			{
				return AuthenticateWithPinCodes.UserDoesntUsePin;
			}

			// Any other IsPinUsed code reached here is NoUserLogedIn.
			return AuthenticateWithPinCodes.NoUserLogedIn;
		}

		/// <summary>
		/// A user without an entry counts as already deleted. Otherwise the entry stays in the list
		/// with a null PIN and usage turned off, so later reads report NoPinSet or
		/// UserIsNotUsingPin.
		/// </summary>
		private async Task<DeletePinCodes> DeletePin()
		{
			var user = await _config.GetUserMail();
			if (user != null)
			{
				var pinList = await _database.GetValuesAsync<AuthenticationDbEntry>(_config.DataBaseKey);
				var pinEntry = pinList?.FirstOrDefault(p => p.User == user);

				if (pinEntry == null)
					return DeletePinCodes.Successful;

				pinEntry.PinIsUsed = false;
				pinEntry.Pin = null;

				var result = await _database.SetValuesAsync(_config.DataBaseKey, pinList);
				return result ? DeletePinCodes.Successful : DeletePinCodes.TechnicalError;
			}

			return DeletePinCodes.NoUserLogedIn;
		}

		/// <summary>
		/// With no setup factory in the config it returns (false, null), which callers treat as a
		/// denied setup.
		/// </summary>
		private async Task<(bool, string)> OpenPinSetupVm(bool changePin = false)
		{
			if (_config.CreatePinSetupViewModel != null)
			{
				var pinSetupVm = await _config.CreatePinSetupViewModel(_config.PinLength, changePin);
				await _app.Presenter.PresentDialogAsync(pinSetupVm);
				// Read only after PresentDialogAsync completes, so the view model holds the user's
				// final input.
				return (pinSetupVm.PinSetupResult, pinSetupVm.NewPin);
			}

			return (false, null);
		}

		/// <summary>
		/// Reads the stored PIN again and hands it to the authentication view model. Returns false
		/// without a dialog when there is no factory or no stored PIN.
		/// </summary>
		private async Task<bool> OpenPinAuthenticationVm()
		{
			if (_config.CreatePinAuthenticationViewModel != null)
			{
				var pin = await GetCurretPin();
				if (pin.Item2 == GetCurrentPinCodes.Successful && pin.Item1 != null)
				{
					var pinAuthenticationVm = await _config.CreatePinAuthenticationViewModel(_config.PinLength, pin.Item1);
					await _app.Presenter.PresentDialogAsync(pinAuthenticationVm);
					return pinAuthenticationVm.AuthenticationResult;
				}
			}

			return false;
		}
	}
}
