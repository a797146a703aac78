/*
 * Backs a contact entry with a mail command, a phone command and fixed colors, images and question
 * text. Both commands look up the support address or phone number when they run, through
 * SupportMail or TelephoneNumber, which pick a text resource by
 * DordalioCommonInitialization.CurrentType. The mail command builds its body from a salutation
 * plus a block of app, OS, device and user-email details. The service helper is resolved once at
 * construction; the other services are resolved each time the mail command runs.
 */
using System;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Common.Extensions;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    public class CiboContactModel : MenuItem
    {
        public CiboContactModel()
        {
            // Resolved once and captured by both command lambdas, so each later invocation uses
            // this same instance.
            var serviceHelper = CoreApp.Resolve<IServiceHelper>();
            MailCommand = new AsyncCommand(async () =>
            {
                // Resolved on each run, not at construction.
                var systemInfoHelper = CoreApp.Resolve<ISystemInfoHelper>();
                var ticketingService = CoreApp.Resolve<ITicketingService>();
                // The null-conditional chain keeps a missing ticketing service, session or
                // credentials from throwing; the email part is then interpolated as empty text.
                var versions = $"\n\n\nInfo zur App: Version={systemInfoHelper.GetAppVersion()}, OS={systemInfoHelper.GetOperationSystemVersion()}, Gerätetyp={systemInfoHelper.GetDeviceName()}, Benutzer E-Mail: {ticketingService?.Session?.Credentials?.Email}";
                // Reading SupportMail throws ArgumentOutOfRangeException for an unmapped company
                // type, so the command fails before any mail is written.
                var toAdressString = CoreApp.Resolve<IAppContext>().GetResString(SupportMail);
                var toAdress = new [] { toAdressString };
                if (toAdress.Length > 0) //Wenn eine Mailadresse angegeben ist, sonst öffnet sich keine Mailapp
                {
                    // The body is the salutation, three line breaks, then versions, which starts
                    // with three more. That gives six line breaks between the greeting and the
                    // info line.
                    var mailBody = $"{CoreApp.Resolve<IAppContext>().GetResString(DordalioText.LBL_FEEDBACK_SALUTATION)}\n\n\n{versions}";
                    await serviceHelper.WriteEmail(toAdress, CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_FEEDBACK_TITLE), mailBody);
                }
            });
            // Synchronous, unlike the mail command. TelephoneNumber is read on each invocation, so
            // it follows the company type current at that moment.
            PhoneCommand = new ActionCommand(() =>
            {
                serviceHelper.OpenTelephone(CoreApp.Resolve<IAppContext>().GetResString(TelephoneNumber));
            });
        }

        public ICommand MailCommand { get; }
        public ICommand PhoneCommand { get; }
        /// <summary>
        /// These color, image and text getters are expression-bodied and are evaluated again on
        /// every read.
        /// </summary>
        public IColor BackgroundColor => CommonColor.BackgroundDefault;
        public IColor QuestionsTextColor => CommonColor.ContentPrimary;
        public IColor ContactMethodsColor => DordalioColor.CiboCheckOutContactContent;
        public IImage CallImage => Theme.DordalioImageRessource.ICON_CIBO_TELEPHONE;
        public IImage MailImage => Theme.DordalioImageRessource.ICON_CIBO_MAIL;
        public ITextResource Questions => DordalioText.CIBO_CHECKOUT_SUPPORT_QUESTIONS;

        /// <summary>
        /// Maps the current company type to its help phone text resource. Any type outside the five
        /// listed throws, so a new company type must be added here and in SupportMail.
        /// </summary>
        public ITextResource TelephoneNumber
        {
            get
            {
                ITextResource telephone;
                switch (DordalioCommonInitialization.CurrentType)
                {
                    case TransportationCompanyType.StadtwerkeMuenster:
                        telephone = DordalioText.HELP_TELEPHONE_SWMS;
                        break;
                    case TransportationCompanyType.Eurobahn:
                        telephone = DordalioText.HELP_TELEPHONE_EUROBAHN;
                        break;
                    case TransportationCompanyType.Valravel:
                        telephone = DordalioText.HELP_TELEPHONE_VALRAVEL;
                        break;
                    case TransportationCompanyType.Bralaza:
                        telephone = DordalioText.HELP_TELEPHONE_BRALAZA;
                        break;
                    case TransportationCompanyType.Hamm:
                        telephone = DordalioText.HELP_TELEPHONE_HAMM;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                return telephone;
            }
        }
        /// <summary>
        /// Same mapping as TelephoneNumber but for the support email resource. The two switches
        /// must cover the same types.
        /// </summary>
        public ITextResource SupportMail
        {
            get
            {
                ITextResource email;
                switch (DordalioCommonInitialization.CurrentType)
                {
                    case TransportationCompanyType.StadtwerkeMuenster:
                        email = DordalioText.HELP_EMAIL_SUPPORT_SWMS;
                        break;
                    case TransportationCompanyType.Eurobahn:
                        email = DordalioText.HELP_EMAIL_SUPPORT_EUROBAHN;
                        break;
                    case TransportationCompanyType.Valravel:
                        email = DordalioText.HELP_EMAIL_SUPPORT_VALRAVEL;
                        break;
                    case TransportationCompanyType.Bralaza:
                        email = DordalioText.HELP_EMAIL_SUPPORT_BRALAZA;
                        break;
                    case TransportationCompanyType.Hamm:
                        email = DordalioText.HELP_EMAIL_SUPPORT_HAMM;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                return email;
            }
        }
    }
}
