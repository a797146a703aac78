/*
 * Checks the app core's input validation, password checker, type converter, logging and command
 * rules through their public results. Each validator or checker is built fresh from the fixed
 * configuration below, and a failure is identified by the Key of the error resource it hands back.
 * The log tests wrap recording loggers, and the binding tests pair small models and fields that
 * count echoed writes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.DataBinding.Bindings;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.TicketingApp.Resources;
using Xunit;

namespace Ralranor.Tests.AppCore
{
    public class AppCoreRulesTests
    {
        /// <summary>
        /// Each error text has its own key, so a test can tell which rule failed by comparing
        /// error.Error.Key with one of these strings.
        /// </summary>
        private static readonly ITextResource Short = new TextResourceApp("short"), Long = new TextResourceApp("long"),
            Invalid = new TextResourceApp("invalid"), Iban = new TextResourceApp("iban"), Weak = new TextResourceApp("weak"),
            Inconsistent = new TextResourceApp("inconsistent"), Card = new TextResourceApp("card");

        /// <summary>
        /// Only Visa and MasterCard count as supported cards, and only DE and AT as SEPA countries,
        /// so other card types and IBAN countries are rejected.
        /// </summary>
        private static InputDataValidation Validation() => new InputDataValidation(null, new InputDataValidationConfig
        {
            ShortInputError = Short, LongInputError = Long, InvalidInputError = Invalid, InvalidIbanError = Iban,
            InvalidCreditNumber = Card,
            SupportedCreditCardTypes = new List<CreditCardTypeType> { CreditCardTypeType.Visa, CreditCardTypeType.MasterCard },
            ValidSepaCountries = new List<string> { "DE", "AT" }
        });

        /// <summary>
        /// Passwords must be 8 to 12 characters long, with at least one digit, one upper-case
        /// letter and one special character from "!?".
        /// </summary>
        private static PasswordChecker Checker() => new PasswordChecker(Validation(),
            new PasswordCheckerErrors { InvalidInput = Invalid, PasswordInconsistent = Inconsistent, PasswordToWeak = Weak },
            null,
            new PasswordCheckerRules
            {
                MinPasswordLength = 8, MaxPasswordLength = 12, NumericCharacterCount = 1,
                SpecialCharacterCount = 1, ValidSpecialCharacters = "!?", UpperCharacterCount = 1
            });

        /// <summary>
        /// Each failing case breaks one rule: "Abc1!" has 5 characters, "Abcdefgh1!xyz" has 13,
        /// "Abcdefgh!" has no digit, "Abcdefg1#" uses '#' (not in "!?"), "abcdefg1!" has no
        /// capital, and "Abc def1!" meets every count but contains a space.
        /// </summary>
        [Theory]
        [InlineData("Abcdef1!", true, null)]
        [InlineData("Abc1!", false, "short")]
        [InlineData("Abcdefgh1!xyz", false, "long")]
        [InlineData("Abcdefgh!", false, "weak")]
        [InlineData("Abcdefg1#", false, "weak")]
        [InlineData("abcdefg1!", false, "weak")]
        [InlineData("Abc def1!", false, "invalid")]
        public void PasswordRulesAreEnforced(string password, bool valid, string errorKey)
        {
            // A valid password comes back with a null error, so the null-conditional chain yields
            // the null expected key.
            var (ok, error) = Checker().CheckPassword(password);
            Assert.Equal(valid, ok);
            Assert.Equal(errorKey, error?.Error?.Key);
        }

        [Fact]
        public void DifferentPasswordsAreInconsistent()
        {
            Assert.True(Checker().ComparePasswords("Abcdef1!", "Abcdef1!").Valid);
            // The passwords differ only in their last character, and that is enough to report them
            // as inconsistent.
            Assert.Equal("inconsistent", Checker().ComparePasswords("Abcdef1!", "Abcdef1?").Error.Error.Key);
        }

        /// <summary>
        /// The second IBAN changes the first one's last digit, which breaks its mod-97 check. FR is
        /// not a configured SEPA country, and a value cut to two groups fails on length before its
        /// check is tried.
        /// </summary>
        [Theory]
        [InlineData("DE89 3704 0044 0532 0130 00", true, null)]
        [InlineData("DE89 3704 0044 0532 0130 01", false, "iban")]
        [InlineData("FR76 3000 6000 0112 3456 7890 189", false, "iban")]
        [InlineData("DE89 3704", false, "short")]
        public void IbanIsCheckedByCountryAndMod97(string iban, bool valid, string errorKey)
        {
            var (ok, error) = Validation().ValidateIban(iban);
            Assert.Equal(valid, ok);
            Assert.Equal(errorKey, error?.Error?.Key);
        }

        // A mistyped IBAN or expiry date is reported invalid instead of crashing the pay method form.
        [Fact]
        public void MistypedIbanAndExpiryDateAreInvalid()
        {
            // Hyphens instead of spaces must give the IBAN error rather than an exception.
            var (ok, error) = Validation().ValidateIban("DE89-3704-0044-0532-0130-00");
            Assert.Equal((false, "iban"), (ok, error.Error.Key));
            // A month containing a letter fails the expiry check, which is read from the tuple's
            // first item.
            Assert.False(Validation().ValidateExpirationDate("1a/26").Item1);
        }

        /// <summary>
        /// Changing the final digit of the first number breaks its Luhn checksum.
        /// </summary>
        [Theory]
        [InlineData("4111 1111 1111 1111", true)]
        [InlineData("4111 1111 1111 1112", false)]
        [InlineData("5555 5555 5555 4444", true)]
        public void CreditCardNumberNeedsLuhn(string number, bool valid)
        {
            Assert.Equal(valid, Validation().ValidateCreditNumber(number).Item1);
        }

        /// <summary>
        /// A number of a recognised type that the configuration does not list gives NotSupported. A
        /// number no type matches gives Unknown.
        /// </summary>
        [Theory]
        [InlineData("4111111111111111", CreditCardTypeType.Visa)]
        [InlineData("378282246310005", CreditCardTypeType.NotSupported)]
        [InlineData("9999", CreditCardTypeType.Unknown)]
        public void CardTypeIsDetectedAndFilteredBySupport(string number, CreditCardTypeType expected)
        {
            Assert.Equal(expected, Validation().GetCardTypeFromNumber(number));
        }

        /// <summary>
        /// A digit among the leading letters fails, and so do 7 characters.
        /// </summary>
        [Theory]
        [InlineData("COBADEFFXXX", true)]
        [InlineData("CO1ADEFFXXX", false)]
        [InlineData("COBADEF", false)]
        public void BicNeedsLettersAndLength(string bic, bool valid)
        {
            Assert.Equal(valid, Validation().ValidateBic(bic).Item1);
        }

        // An untouched e-mail field (null) is invalid input, which the screens show as their message.
        [Fact]
        public void AnUntouchedEmailIsInvalidInput()
        {
            // The second tuple item carries the error resource.
            Assert.Equal("invalid", Validation().ValidateEmail(null).Item2.Error.Key);
        }

        /// <summary>
        /// Without a registered converter, int to string and string to int still convert. Bool to
        /// string throws exactly Exception, because Assert.Throws does not accept subclasses. Once
        /// a bool-to-string converter is registered, it is used.
        /// </summary>
        [Fact]
        public void TypeConverterUsesRegisteredConverterThenFallbacks()
        {
            var converter = new TypeConverter(new NullAppLog());
            Assert.Equal("42", converter.ConvertType(typeof(int), typeof(string), 42));
            Assert.Equal(7, converter.ConvertType(typeof(string), typeof(int), "7"));
            Assert.Throws<Exception>(() => converter.ConvertType(typeof(bool), typeof(string), true));

            converter.AddTypeConverter(new PlatformTypeConverter<bool, string>(b => b ? "yes" : "no"));
            Assert.Equal("yes", converter.ConvertType(typeof(bool), typeof(string), true));
        }

        /// <summary>
        /// The class lists IAppLog again, so calls made through the interface map to these new
        /// methods and not to NullAppLog's, which lets the class record what a multiplexer
        /// forwards.
        /// </summary>
        private sealed class RecordingLog : NullAppLog, IAppLog
        {
            public readonly List<string> Lines = new List<string>();
            public new void Log(LogLevel level, string logText) => Lines.Add(level + ":" + logText);
            public new void CrashReport(string crashReport) => Lines.Add("Crash:" + crashReport);
        }

        [Fact]
        public void MultiplexLogForwardsToEveryLogger()
        {
            var first = new RecordingLog();
            var second = new RecordingLog();
            // The multiplexer is used through IAppLog, as the app would call it.
            IAppLog log = new MultiplexAppLog(new IAppLog[] { first, second });

            log.Log(LogLevel.Error, "boom");

            Assert.Equal(new[] { "Error:boom" }, first.Lines);
            Assert.Equal(new[] { "Error:boom" }, second.Lines);
        }

        // The app's crash handler reports through the multiplexer; each wrapped logger gets the report.
        [Fact]
        public void MultiplexLogForwardsCrashReportsToEveryLogger()
        {
            var first = new RecordingLog();
            var second = new RecordingLog();
            IAppLog log = new MultiplexAppLog(new IAppLog[] { first, second });

            log.CrashReport("crash");

            Assert.Equal(new[] { "Crash:crash" }, first.Lines);
            Assert.Equal(new[] { "Crash:crash" }, second.Lines);
        }

        // At level Info a warning is written, as it is more important than an info message.
        [Fact]
        public void LevelInfoLogsWarningsAndLevelWarningHidesInfo()
        {
            var lines = new List<string>();
            // Log lines go straight into the list. The level is then raised to Warning, so the
            // later Info message "tap" is dropped.
            var log = new UniversalAppLog(LogLevel.Info, lines.Add);
            log.Warning(() => "delay");
            log.Level = LogLevel.Warning;
            log.Info(() => "tap");

            Assert.Equal(new[] { "delay" }, lines);
        }

        // A hook run before the command (e.g. showing its progress dialog) fails: the error reaches the
        // caller and the button works again.
        [Fact]
        public async Task AFailingBeforeHookLeavesTheCommandExecutable()
        {
            // runs ends at 1 after two Execute calls, which proves the action did not run when the
            // before-hook failed.
            var runs = 0;
            var command = new ActionCommand(() => runs++);
            command.BeforeExecuteTasks.Add(() => Task.FromException(new InvalidOperationException("no dialog")));

            await Assert.ThrowsAsync<InvalidOperationException>(() => command.Execute());
            // Both flags must be reset even though the hook threw.
            Assert.True(command.CanExecute);
            Assert.False(command.InProgress);

            command.BeforeExecuteTasks.Clear();
            await command.Execute();
            Assert.Equal(1, runs);
        }

        /// <summary>
        /// EchoedWrites counts a write to Count that arrives while an earlier write is still
        /// running, which is what a binding's echo of the model's own change notification would be.
        /// </summary>
        private sealed class Fare : System.ComponentModel.INotifyPropertyChanged
        {
            private int _count;
            private bool _writing;
            public int EchoedWrites;
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            public int Count
            {
                get => _count;
                set
                {
                    // _writing is true only between here and the reset below, so it catches only
                    // writes nested inside the PropertyChanged call.
                    if (_writing) EchoedWrites++;
                    _writing = true;
                    if (_count != value)
                    {
                        _count = value;
                        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Count)));
                    }
                    _writing = false;
                }
            }
        }

        // An input field that reports each set of its text twice (e.g. as a text change and as an edit).
        private sealed class CountField
        {
            private string _text;
            public event EventHandler Changed;
            public event EventHandler<EventArgs> Edited;

            public string Text
            {
                get => _text;
                set
                {
                    _text = value;
                    // Each set raises both events twice, so a binder sees repeated view
                    // notifications for one edit.
                    for (var i = 0; i < 2; i++)
                    {
                        Changed?.Invoke(this, EventArgs.Empty);
                        Edited?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// These services are what the item binders use: a UI-thread invoker, a converter for the
        /// field's string and the model's int, and a log.
        /// </summary>
        private static StubApp BindingHost()
        {
            var host = new StubApp();
            host.Services[typeof(IUIThreadInvoker)] = new CommonDroid.UIThread();
            host.Services[typeof(ITypeConverter)] = new TypeConverter(new NullAppLog());
            host.Services[typeof(IAppLog)] = new NullAppLog();
            return host;
        }

        // The user types a count into a list item's field: the model's echo back to the field does not
        // write the model again while it is being written, with either kind of view event.
        [Fact]
        public void TwoWayItemBindingsDropEveryEchoOfTheirOwnWrite()
        {
            var fare = new Fare();
            var field = new CountField();
            // Setting the text "3" must end with Count 3 and no nested write, even though the
            // field raises its event twice.
            new ItemBinderTwoWay<Fare, int, CountField, string>(BindingHost(), f => f.Count, field, v => v.Text,
                h => field.Changed += h, h => field.Changed -= h).Bind(fare);
            field.Text = "3";
            Assert.Equal((3, 0), (fare.Count, fare.EchoedWrites));

            fare = new Fare();
            field = new CountField();
            // The generic binder, subscribed through the EventArgs-typed Edited event, must behave
            // the same way.
            new ItemBinderTwoWayGeneric<Fare, int, CountField, string, EventArgs>(BindingHost(), f => f.Count, field, v => v.Text,
                h => field.Edited += h, h => field.Edited -= h).Bind(fare);
            field.Text = "3";
            Assert.Equal((3, 0), (fare.Count, fare.EchoedWrites));
        }
    }
}
