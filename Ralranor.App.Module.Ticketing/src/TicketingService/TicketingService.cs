/*
 * Acts as the ticketing facade over the VAS web API. Most public methods first check connectivity
 * and return NoInternetConnection when offline. They then validate input, delegate to a login,
 * logout or other strategy or to VasWebApi, and wrap the outcome with TicketingServiceResult as a
 * success, a specific error or a common error. The constructor stores the dependencies, starts a
 * time-offset update without awaiting it, and sets BackgroundSystemType from the web API
 * environment. SetBackgroundSystem keeps BackgroundSystemType and
 * VasWebApi.Environment.TargetSystem in step, and SelectBackgroundSystem logs out before calling
 * it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Core.Logging;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Information;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Information;
using Ralranor.App.Module.VasWebApi.WebApi;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
	public partial class TicketingService : ITicketingService
	{
		protected readonly Configs.TicketingServiceConfig TicketingServiceConfig;
		/// <summary>
		/// Optional constructor argument, so this can be null when no limit config is supplied.
		/// </summary>
		private readonly AddressCharacterLimitConfig _addressCharacterLimitConfig;

		/// <summary>
		/// Optional constructor argument; may be null.
		/// </summary>
		private readonly ContentCacheStrategy _contentCacheStrategy;
		protected readonly IKeyValueDatabase _keyValueDatabase;
		private readonly ILoginStrategy _loginStrategy;
		private readonly ILogoutStrategy _logoutStrategy;
		private readonly IOrderStrategy _orderStrategy;

		private readonly IPayMethodsBaseStrategy _payMethodsStrategy;
		/// <summary>
		/// Optional constructor argument; may be null.
		/// </summary>
		private readonly GenericPaymentProvider.IGenericPaymentProvider _genericPaymentProvider;

		private readonly ITariffPointsStrategy _tariffPointsStrategy;
		/// <summary>
		/// Never null after construction: the constructor falls back to an empty list when the
		/// config has no flat product ids.
		/// </summary>
		private IEnumerable<string> _flatProductProductIds;
		protected readonly IProductService _productService;

		protected IAppLog _logger;

		protected readonly ITimeService _timeService;
		protected readonly IConnectivityChecker _connectivityChecker;
		protected readonly ICustomerDataStrategy _customerDataStrategy;
		protected readonly IVasWebApi VasWebApi;
		/// <summary>
		/// Optional constructor argument; may be null, as may the tariff points cache below.
		/// </summary>
		protected readonly PayMethodsCacheStrategy _payMethodsCacheStrategy;
		protected readonly TariffPointsCacheStrategy _tariffPointsCacheStrategy;

		/// <summary>
		/// The last five parameters default to null; the remaining ones are stored without null
		/// checks. TicketingServiceConfig, TimeService and VasWebApi.Environment are dereferenced
		/// here, so they must be non-null.
		/// </summary>
		public TicketingService(IAppLog AppLogger, IVasWebApi WebApi, IKeyValueDatabase KeyValueDatabase, ITariffPointsStrategy TariffPointStrategy, ILoginStrategy LoginStrategy, ILogoutStrategy LogoutStrategy, ICustomerDataStrategy CustomerDataStrategy, IPayMethodsBaseStrategy PayMethodsStrategy, IProductService ProductService, ITimeService TimeService, IConnectivityChecker ConnectivityChecker, Configs.TicketingServiceConfig TicketingServiceConfig, IOrderStrategy OrderStrategy, AddressCharacterLimitConfig AddressCharacterLimitConfig = null, GenericPaymentProvider.IGenericPaymentProvider GenericPaymenProvider = null, PayMethodsCacheStrategy PayMethodsCacheStrategy = null, ContentCacheStrategy ContentCacheStrategy = null, TariffPointsCacheStrategy TariffPointsCacheStrategy = null)
		{
			VasWebApi = WebApi;

			this.TicketingServiceConfig = TicketingServiceConfig;

			_logger = AppLogger;

			_keyValueDatabase = KeyValueDatabase;
			_tariffPointsStrategy = TariffPointStrategy;
			_orderStrategy = OrderStrategy;
			_loginStrategy = LoginStrategy;
			_logoutStrategy = LogoutStrategy;
			_payMethodsStrategy = PayMethodsStrategy;
			_genericPaymentProvider = GenericPaymenProvider;
			_productService = ProductService;
			_timeService = TimeService;
			_connectivityChecker = ConnectivityChecker;
			// Substituting an empty list lets later enumerations of the flat product ids skip a
			// null check.
			_flatProductProductIds = TicketingServiceConfig.FlatProductIds ?? new List<string>();
			_addressCharacterLimitConfig = AddressCharacterLimitConfig;
			_customerDataStrategy = CustomerDataStrategy;
			_payMethodsCacheStrategy = PayMethodsCacheStrategy;
			_contentCacheStrategy = ContentCacheStrategy;
			_tariffPointsCacheStrategy = TariffPointsCacheStrategy;

			// The time difference update is started but not awaited, so construction does not
			// block on it; the app logger is handed to the call.
			_timeService.UpdateTimeDifferenceAsync().DoNotWait(AppLogger);
			// Converts the environment's current target system and writes it back through
			// SetBackgroundSystem. This initialises BackgroundSystemType, and construction throws
			// ArgumentOutOfRangeException if the converted value has no case there.
			SetBackgroundSystem(VasWebApi.Environment.TargetSystem.ConvertTargetSystem());
		}

		/// <summary>
		/// Only SetBackgroundSystem writes this, so it mirrors the last target system set on
		/// VasWebApi.Environment.
		/// </summary>
		public BackgroundSystemType BackgroundSystemType { get; private set; }

		/// <summary>
		/// Switches backend at runtime without a connectivity check.
		/// </summary>
		public async Task SelectBackgroundSystem(BackgroundSystemType bgsType)
		{
			// Logout runs while the old target system is still set, and the switch happens only
			// after it completes.
			await Logout();
			SetBackgroundSystem(bgsType);
		}

		/// <summary>
		/// Maps each supported BackgroundSystemType to the TargetSystem of the same name and
		/// updates both the property and the web API environment together.
		/// </summary>
		protected virtual void SetBackgroundSystem(BackgroundSystemType bgsType)
		{
			switch (bgsType)
			{
				case BackgroundSystemType.DevelopStage:
				{
					BackgroundSystemType = BackgroundSystemType.DevelopStage;
					VasWebApi.Environment.TargetSystem = TargetSystem.DevelopStage;
				}
					break;
				case BackgroundSystemType.Production:
				{
					BackgroundSystemType = BackgroundSystemType.Production;
					VasWebApi.Environment.TargetSystem = TargetSystem.Production;
				}
					break;
				case BackgroundSystemType.Ralranor:
				{
					BackgroundSystemType = BackgroundSystemType.Ralranor;
					VasWebApi.Environment.TargetSystem = TargetSystem.Ralranor;
				}
					break;
				case BackgroundSystemType.UserAcceptanceTest:
				{
					BackgroundSystemType = BackgroundSystemType.UserAcceptanceTest;
					VasWebApi.Environment.TargetSystem = TargetSystem.UserAcceptanceTest;
				}
					break;
				// Any value without a case throws, leaving both the property and the environment
				// target unchanged.
				default:
					throw new ArgumentOutOfRangeException("BackgroundSystemType nicht unterstützt");
			}
		}

		/// <summary>
		/// Returns the notifications as the raw response string; nothing here parses it.
		/// </summary>
		public virtual async Task<IResult<string, NotificationError>> LoadCustomerNotifications(IAuthentication auth)
		{
			var onlineState = await _connectivityChecker.CheckConnectionAsync();
			// Only NoConnection short-circuits; every other connectivity result lets the request
			// go ahead.
			if (onlineState == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<string, NotificationError>.CreateCommonError(
					CommonError.NoInternetConnection);
			}

			var response = await VasWebApi.InformationApi.LoadCustomerNotificationsRaw(auth.ConvertAuthentication()).ConfigureAwait(false);

			if (response.Success)
			{
				return TicketingServiceResult<string, NotificationError>
					.CreateSuccess(response.Content);
			}

			// Every unsuccessful response is reported as LoadingFailed, with no further detail.
			return TicketingServiceResult<string, NotificationError>
				.CreateSpecificError(NotificationError.LoadingFailed);
		}

		///  <inheritdoc/>
		/// isAppClipUpgrade Parameter set to true if login is executed in the upgrade process of an AppClip
		public virtual async Task<IResult<ISession, LoginError>> Login(ICredentials credentials, bool isAppClipUpgrade = false)
		{
			var onlineState = await _connectivityChecker.CheckConnectionAsync();
			if (onlineState == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<ISession, LoginError>
					.CreateCommonError(CommonError.NoInternetConnection);
			}

			// Credentials pass when both email and password are non-blank, or when a token is
			// non-blank. For example, email "a" with a blank password and no token gives
			// InvalidCredentials, while a blank email with token "x" passes.
			if (credentials == null || ((string.IsNullOrWhiteSpace(credentials.Email) || string.IsNullOrWhiteSpace(credentials.Password)) && string.IsNullOrWhiteSpace(credentials.Token)))
			{
				return TicketingServiceResult<ISession, LoginError>
					.CreateSpecificError(LoginError.InvalidCredentials);
			}

			// The strategy returns a session plus two possible errors; they are checked in the
			// order session, login error, common error.
			var (session, loginError, commonError) = await _loginStrategy.Login(credentials, isAppClipUpgrade);

			// A non-null session wins even if either error is also set.
			if (session != null)
			{
				return TicketingServiceResult<ISession, LoginError>
					.CreateSuccess(session);
			}

			// NoError serves as the "no error" value in both enums, so a set error shows as
			// anything other than NoError.
			if (loginError != LoginError.NoError)
			{
				return TicketingServiceResult<ISession, LoginError>
					.CreateSpecificError(loginError.GetValueOrDefault());
			}

			if (commonError != CommonError.NoError)
			{
				return TicketingServiceResult<ISession, LoginError>
					.CreateCommonError(commonError.GetValueOrDefault());
			}

			// Reached when there is no session and both errors equal NoError, so the caller still
			// gets a failure.
			return TicketingServiceResult<ISession, LoginError>
				.CreateCommonError(CommonError.GeneralError);
		}

		///  <inheritdoc/>
		public virtual async Task Logout(IAuthentication auth = null)
		{
			// Performs no connectivity check; logout goes straight to the logout strategy.
			await _logoutStrategy.Logout();
		}

		/// <inheritdoc/>
		public virtual async Task<IResult<SignUpPseudonymousResponseTs, SignUpError>> SignupPseudonymous(SignUpPseudonymousRequestTs signupInformation)
		{
			// No connectivity check here. Validation runs first name then last name, each as
			// empty, too short, then too long, and the first failing rule is returned.
			if (string.IsNullOrEmpty(signupInformation.FirstName))
				return TicketingServiceResult<SignUpPseudonymousResponseTs, SignUpError>.CreateSpecificError(
					SignUpError.FirstNameEmptyError);
			// ToCharArray().Length equals the string's UTF-16 length. A name needs 2 to 49
			// characters: "A" is too short, "Al" passes, and 50 characters is too long.
			if (signupInformation.FirstName.ToCharArray().Length <= 1)
				return TicketingServiceResult<SignUpPseudonymousResponseTs, SignUpError>.CreateSpecificError(
					SignUpError.FirstNameTooShortError);
			if (signupInformation.FirstName.ToCharArray().Length > 49)
				return TicketingServiceResult<SignUpPseudonymousResponseTs, SignUpError>.CreateSpecificError(
					SignUpError.FirstNameTooLongError);
			if (string.IsNullOrEmpty(signupInformation.LastName))
				return TicketingServiceResult<SignUpPseudonymousResponseTs, SignUpError>.CreateSpecificError(
					SignUpError.LastNameEmptyError);
			if (signupInformation.LastName.ToCharArray().Length <= 1)
				return TicketingServiceResult<SignUpPseudonymousResponseTs, SignUpError>.CreateSpecificError(
					SignUpError.LastNameTooShortError);
			if (signupInformation.LastName.ToCharArray().Length > 49)
				return TicketingServiceResult<SignUpPseudonymousResponseTs, SignUpError>.CreateSpecificError(
					SignUpError.LastNameTooLongError);


			// Copies the validated fields into the web API request type.
			var tSignUp = new SignUpPseudonymousRequest
			{
				FirstName = signupInformation.FirstName,
				LastName = signupInformation.LastName,
				BirthDate = signupInformation.BirthDate,
				CultureName = signupInformation.CultureName,
				DataProtectionRulesAcceptance = signupInformation.DataProtectionRulesAcceptance,
				GeneralTermsAndConditionsAcceptance = signupInformation.GeneralTermsAndConditionsAcceptance,
				InvoiceEmail = signupInformation.InvoiceEmail,
				Salutation = signupInformation.Salutation
			};

			var response = await VasWebApi.SignupPseudonymous(tSignUp).ConfigureAwait(false);

			if (response.Success)
			{
				// On success only the generated username and password are passed back to the
				// caller.
				var ts = new SignUpPseudonymousResponseTs
				{
					Password = response.Content.Password,
					Username = response.Content.Username
				};
				return TicketingServiceResult<SignUpPseudonymousResponseTs, SignUpError>.CreateSuccess(
					ts);
			}

			// Any failed response is reported as SignupPseudonymousRequestFailed.
			return TicketingServiceResult<SignUpPseudonymousResponseTs, SignUpError>.CreateSpecificError(
				SignUpError.SignupPseudonymousRequestFailed);
		}

		/// <inheritdoc/>
		public virtual async Task<IResult<EmptyContent, SignUpError>> SignUp(ISignupInformation signupInformation)
		{
			var onlineState = await _connectivityChecker.CheckConnectionAsync();
			if (onlineState == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<EmptyContent, SignUpError>.CreateCommonError(
					CommonError.NoInternetConnection);
			}
			// Failed validation is reported as MissingInformation before the strategy is called.
			if (!ValidateSignupInformation(signupInformation))
			{
				return TicketingServiceResult<EmptyContent, SignUpError>.CreateSpecificError(SignUpError.MissingInformation);
			}
			var (commonError, error, detailedErrorMessage) = await _loginStrategy.SignUp(signupInformation, false);

			// Success requires both errors to be NoError.
			if (error == SignUpError.NoError && commonError == CommonError.NoError)
			{
				return TicketingServiceResult<EmptyContent, SignUpError>.CreateSuccess(
					new EmptyContent());
			}

			if (error != SignUpError.NoError)
			{
				// Only the specific-error path carries the strategy's detailed message to the
				// caller.
				return TicketingServiceResult<EmptyContent, SignUpError>.CreateSpecificError(error.GetValueOrDefault(), messageError:detailedErrorMessage);
			}

			// Reached when the specific error is NoError but the common error is not.
			return TicketingServiceResult<EmptyContent, SignUpError>.CreateCommonError(commonError.GetValueOrDefault());
		}

		/// <returns>IResult of type <see cref="EmptyContent"/> and error of type <see cref="SignUpError"/></returns>
		public virtual async Task<IResult<EmptyContent, SignUpError>> UpgradeAccount(ISignupInformation signupInformation)
		{
			var onlineState = await _connectivityChecker.CheckConnectionAsync();
			if (onlineState == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<EmptyContent, SignUpError>.CreateCommonError(
					CommonError.NoInternetConnection);
			}

			// Unlike Login, there is no token path: both email and password must be non-blank.
			if (signupInformation == null || (string.IsNullOrWhiteSpace(signupInformation.Email) || string.IsNullOrWhiteSpace(signupInformation.Password)))
			{
				return TicketingServiceResult<EmptyContent, SignUpError>.CreateSpecificError(SignUpError.MissingInformation);
			}

			var (commonError, error, Message) = await _loginStrategy.UpgradeAccount(signupInformation);

			// As in SignUp, success needs both errors to equal NoError; a specific error is
			// reported before a common one.
			if (error == SignUpError.NoError && commonError == CommonError.NoError)
			{
				return TicketingServiceResult<EmptyContent, SignUpError>.CreateSuccess(
					new EmptyContent());
			}

			if (error != SignUpError.NoError)
			{
				return TicketingServiceResult<EmptyContent, SignUpError>.CreateSpecificError(error.GetValueOrDefault());
			}

			return TicketingServiceResult<EmptyContent, SignUpError>.CreateCommonError(commonError.GetValueOrDefault());
		}

		/// <inheritdoc/>
		public async Task<IResult<EmptyContent, SignOutError>> SignOut(IAuthentication auth = null)
		{
			var onlineState = await _connectivityChecker.CheckConnectionAsync();
			if (onlineState == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<EmptyContent, SignOutError>.CreateCommonError(
					CommonError.NoInternetConnection);
			}

			// When the authentication check fails, the result is NotAuthenticated and no
			// deregistration request is sent.
			var authenticationRequired = VasWebApi.CheckAuthentication(auth.ConvertAuthentication());
			if (!authenticationRequired)
			{
				return TicketingServiceResult<EmptyContent, SignOutError>.CreateCommonError(
					CommonError.NotAuthenticated);
			}

			// Deregistration happens on the backend first, and the local logout only follows a
			// successful response.
			var response = await VasWebApi.Deregister(auth.ConvertAuthentication()).ConfigureAwait(false);

			if (response.Success)
			{
				// Because logout runs only here, a failed deregistration leaves the current login
				// in place.
				await Logout(auth);
				return TicketingServiceResult<EmptyContent, SignOutError>.CreateSuccess(
					new EmptyContent());
			}

			// Passes the response to the shared HandleError helper together with a factory that
			// builds the DeregistrationFailed result.
			return HandleError<EmptyContent, SignOutError, NoContent>(response,
				() => TicketingServiceResult<EmptyContent, SignOutError>.CreateSpecificError(
					SignOutError.DeregistrationFailed));
		}

		/// <inheritdoc/>
		public virtual async Task<IResult<IBackendStatus, EmptyError>> GetBackendSatus()
		{
			// Same offline short-circuit as the other calls, reported as a common error because
			// EmptyError has no specific cases here.
			var onlineState = await _connectivityChecker.CheckConnectionAsync();
			if (onlineState == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<IBackendStatus, EmptyError>.CreateCommonError(
					CommonError.NoInternetConnection);
			}

			// Only the success flag of the alive check is used; its content is not read.
			var response = await VasWebApi.InformationApi.IsAlive().ConfigureAwait(false);

			if (response.Success)
			{
				// Status fields come from the local web API environment, not from the response,
				// and ClientIsObsolete is always false on this path.
				var status = new BackendStatus
				{
					ApiVersion = VasWebApi.Environment.VersionId,
					ClientIsObsolete = false,
					BackgroundSystemType = VasWebApi.Environment.TargetSystem.ConvertTargetSystem()
				};
				return TicketingServiceResult<IBackendStatus, EmptyError>.CreateSuccess(
					status);
			}

			// On failure HandleError receives a factory for a GeneralError common error.
			return HandleError<IBackendStatus, EmptyError, NoContent>(response,
				() => TicketingServiceResult<IBackendStatus, EmptyError>.CreateCommonError(CommonError.GeneralError));
		}
	}
}
