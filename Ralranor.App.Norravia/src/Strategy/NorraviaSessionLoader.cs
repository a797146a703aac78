/*
 * Loads the stored ticketing session by trying GetObsoleteValue first and otherwise converting a
 * SessionDatabaseEntry with ToSession. If the stored user has no first or last name, it rebuilds
 * the user, taking the name from an address. When the Norravia feature flags enable SSO2, the
 * stored password is cleared before the session is returned.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp.Database.KeyValueEntries;
using Ralranor.App.Module.TicketingApp.Strategy;
using Session = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Session;

namespace Ralranor.App.Norravia.Strategy
{
	public class NorraviaSessionLoader : CommonSessionLoader
	{
		public NorraviaSessionLoader(IKeyValueDatabase keyValueDatabase, ICoreApp coreApp) : base(keyValueDatabase, coreApp)
		{
		}

		public override ISession LoadSession()
		{
			// Both lookups use the same key. The second runs only if the first returns null; if
			// both are null, the method returns null unchanged.
			Session session = KeyValueDatabase.GetObsoleteValue<Session>("TicketingServiceSession")
							  ?? KeyValueDatabase.GetValue<SessionDatabaseEntry>("TicketingServiceSession")
								  ?.ToSession();
			if (session != null)
			{
				// Migration runs only when both names are null, empty or whitespace, so a single
				// filled name skips it.
				if (string.IsNullOrWhiteSpace(session.User.FirstName) && string.IsNullOrWhiteSpace(session.User.LastName))
				{
					// A Private address is preferred, otherwise the first of any type. With no
					// addresses, both names end up null.
					IAddress firstAddress = session.User.Addresses.FirstOrDefault(a => a.AddressType == AddressType.Private)
											?? session.User.Addresses.FirstOrDefault();
					// Only Work addresses are kept, so the Private address the name came from is
					// dropped. The other listed fields are copied across.
					User migratedUser = new User
					{
						FirstName = firstAddress?.Firstname,
						LastName = firstAddress?.Lastname,
						Addresses = new ReadOnlyCollection<IAddress>(session.User.Addresses.Where(a => a.AddressType == AddressType.Work)
							.ToList()),
						BirthDate = session.User.BirthDate,
						SocialPassNumber = session.User.SocialPassNumber,
						ApprenticeCardNumber = session.User.ApprenticeCardNumber,
						CustomerNumber = session.User.CustomerNumber,
						PhoneNumber = session.User.PhoneNumber,
						DataProtectionRulesAcceptanceDate = session.User.DataProtectionRulesAcceptanceDate,
						DataProtectionRulesAccepted = session.User.DataProtectionRulesAccepted,
						GeneralTermsAndConditionsAcceptanceDate = session.User.GeneralTermsAndConditionsAcceptanceDate,
						GeneralTermsAndConditionsAccepted = session.User.GeneralTermsAndConditionsAccepted,
						MarketingByMailAcceptanceDate = session.User.MarketingByMailAcceptanceDate,
						MarketingByMailAccepted = session.User.MarketingByMailAccepted,
						Addition = session.User.Addition
					};
					session.User = migratedUser;
				}

				// The cast yields null for other flag implementations, which leaves the password
				// in place.
				NorraviaFeatureFlags featureFlags = CoreApp.GetService<IFeatureFlags>() as NorraviaFeatureFlags;
				if (featureFlags != null && featureFlags.UseSSO2)
				{
					session.Credentials.Password = null;
				}
			}

			return session;
		}
	}
}
