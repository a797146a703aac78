/*
 * Maps payment-provider result codes to German or English user-facing text, with a generic
 * provider-error sentence when a code is unknown. GetErrorMessage picks a table by language and
 * looks the code up. Any table text containing '[' is wrapped in a generic technical-error
 * sentence, so raw field names appear only as a quoted provider message. With no table match it
 * appends the raw code, or a timeout note when the code is blank and the exception is exactly a
 * TaskCanceledException. Each table is filled on first read by its property getter and cached in a
 * static field, so no setup call is needed.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.Payment.LogPay
{
    /// <summary>
    /// Keeps no per-call state. The only shared state is the two lazily built tables, which every
    /// call to GetErrorMessage reads and which stay cached after they are first filled. Because the
    /// class is static it needs no instance and its one public method can be called directly.
    /// </summary>
    public static class LogpayErrorCodeConverter
    {
        /// <summary>
        /// Backing store for GermanList. It is null until that getter first runs, then holds the
        /// filled dictionary that every later German lookup reuses. Read it only through
        /// GermanList, because a direct read before the first German call would see null.
        /// </summary>
        private static Dictionary<string, string> _germanList;
        /// <summary>
        /// Backing store for EnglishList, filled on first access by its getter and reused
        /// afterwards. Every language other than German reads this table. The two tables are built
        /// independently, each only when its own branch of GetErrorMessage first runs.
        /// </summary>
        private static Dictionary<string, string> _englishList;

        /// <summary>
        /// Returns the text to show for errorCode in the given language. The result is always a
        /// non-null string: a table value, a table value wrapped in the technical-error sentence,
        /// or the fixed fallback sentence with an optional suffix. exception is read only on the
        /// fallback path and only when errorCode is null, empty or whitespace. Passing an exception
        /// together with a real code has no effect, because the code suffix takes precedence.
        /// </summary>
        public static string GetErrorMessage(string errorCode, Language language,
                                             Exception exception = null)
        {
          
            // Only Language.German selects the German table and texts. Every other Language value
            // goes to the default branch, so an enum value with no case of its own gets English
            // output rather than an error.
            switch (language)
            {
                // German branch. It runs the same checks in the same order as the default branch
                // and differs only in table and fixed texts. A change to the wrapping or fallback
                // rules therefore has to be made in both branches to keep the two languages
                // consistent.
                case Language.German:
                    // The IsNullOrEmpty test must come first: Dictionary.ContainsKey throws
                    // ArgumentNullException for a null key, and && short-circuits, so ContainsKey
                    // never sees null here. Lookup uses the default string comparer, which is
                    // ordinal and case-sensitive, so 'com-acc-07' misses and falls to the else
                    // branch while 'COM-ACC-07' finds 'Kennwort ist ungültig.'. Keys are not
                    // trimmed either, so 'COM-ACC-07 ' with a trailing space also misses.
                    if (!string.IsNullOrEmpty(errorCode) && GermanList.ContainsKey(errorCode))
                    {
                        // Second lookup by the same key, which cannot fail because ContainsKey
                        // just confirmed it. The value can be an ordinary sentence, a sentence
                        // with trailing spaces, or the whitespace-only value stored under a
                        // '//'-prefixed section key. All of these go through the '[' check below.
                        var newErrorMessage = GermanList[errorCode];
                        
                        // A '[' in the text marks a message that names raw request fields, such as
                        // '[Customer::type=PRIVATE]' under COM-CST-02. Such text is not shown
                        // bare: the next return puts the generic technical-error sentence first
                        // and quotes the table text after it. Text without '[' skips this step and
                        // is returned unchanged, and that includes the whitespace-only section
                        // values.
                        if (newErrorMessage.Contains("["))
                        {
                            // Builds the fixed apology sentence, then ' (Nachricht vom Payment
                            // Dienstleister: ', then the table text, then ')'. Tracing COM-PAY-01:
                            // its table text starts 'Wenn [Payment::type=RSV]', so the user gets
                            // the apology followed by that whole rule in parentheses. Nothing here
                            // trims, so trailing spaces in the table text end up just before the
                            // closing parenthesis.
                            return "Es ist ein technischer Fehler aufgetreten, bitte versuchen Sie es noch einmal oder wenden Sie sich an den Support." +
                                   " (Nachricht vom Payment Dienstleister: " + newErrorMessage + ")";
                        }

                        // Plain table text goes out untouched, trailing spaces included. Many
                        // German values end in one or two spaces, so any caller that compares or
                        // lays out this text sees them. For 'COM-ACC-07' this returns exactly
                        // 'Kennwort ist ungültig.'.
                        return newErrorMessage;
                    }
                    else
                    {
                        // Reached when errorCode is null, empty, whitespace, mis-cased or simply
                        // absent from the German table. The last case covers header keys that
                        // exist only in the English table. For example, '6.2. ComValidateArticle'
                        // is an English key, but the German section keys start with '//', so a
                        // German request for it lands here.
                        var newErrorMessage =
                            "Fehler beim Zahlungsdienstleister. Bei Fragen wenden Sie sich bitte an unseren Zahlungsdienstleister LogPay (mobility@logpay.de).";

                        // IsNullOrWhiteSpace is stricter than the IsNullOrEmpty guard above. A
                        // code of three spaces passes that guard and misses the table, because no
                        // key consists of spaces. It is then rejected here, so no empty-looking
                        // suffix is appended and the timeout check gets its chance instead.
                        if (!string.IsNullOrWhiteSpace(errorCode))
                        {
                            // Unknown codes are shown verbatim. For errorCode 'WLT-RVP-02', which
                            // matches no key, the result is the fixed sentence followed by '
                            // (Nachricht vom Payment Dienstleister: WLT-RVP-02)'. The code is
                            // neither escaped nor shortened, so whatever the caller passes appears
                            // in the output as is.
                            newErrorMessage = newErrorMessage + " (Nachricht vom Payment Dienstleister: " + errorCode + ")";
                        }
                        else if (exception != null &&
                                 exception.GetType() == typeof(System.Threading.Tasks.TaskCanceledException))
                        {
                            // Reached only with a blank code and an exception whose runtime type
                            // is exactly TaskCanceledException. The == comparison on GetType()
                            // rejects derived types, the base OperationCanceledException, and a
                            // TaskCanceledException wrapped as an InnerException or inside an
                            // AggregateException. The suffix calls the failure a timeout, although
                            // the check cannot tell a timeout from any other cancellation. A null
                            // exception, or one of any other type, leaves the bare fallback
                            // sentence.
                            newErrorMessage = newErrorMessage + " (Zeitüberschreitung)";
                        }

                        // Returns one of three shapes: the bare sentence, the sentence plus the
                        // code in parentheses, or the sentence plus ' (Zeitüberschreitung)'. The
                        // code suffix is tested first, so a caller passing both a code and a
                        // TaskCanceledException gets the code.
                        return newErrorMessage;
                    }
                // Default branch. It serves every language except German with the English table
                // and English fixed texts, in the same order of checks as the German branch above.
                default:
                    // Same null guard and exact-match lookup as the German branch, against the
                    // English table. The English table holds keys the German one lacks, such as
                    // '6.1. ComValidateAccount' and '6.2. ComValidateArticle', so the same code
                    // can hit here and miss there. For '6.2. ComValidateArticle' this branch
                    // returns the stored empty string, while the German branch returns its
                    // fallback sentence with the code appended.
                    if (!string.IsNullOrEmpty(errorCode) && EnglishList.ContainsKey(errorCode))
                    {
                        // The English values include empty strings for the '6.N.' section keys and
                        // single spaces for a few of them, for example '6.7. ComValidateDevice'. A
                        // lookup of such a key yields that empty or single-space string.
                        var newErrorMessage = EnglishList[errorCode];

                        // Same '[' rule as in German. The English table has its own bracketed
                        // texts, for example COM-CCD-01, COM-HAD-04 and COM-WLT-01. The decision
                        // is made on the value in the selected table, so the two languages decide
                        // independently whether to wrap a given code.
                        if (newErrorMessage.Contains("["))
                        {
                            // Result for COM-CCD-01: 'There has been an technical error, try again
                            // or contact our support. (payment provider message: [Creditcard::pan]
                            // and [Creditcard::crn] must not both be blank. )'. The space before
                            // the closing parenthesis comes from the table value.
                            return "There has been an technical error, try again or contact our support." +
                                   " (payment provider message: " + newErrorMessage + ")";
                        }

                        // Unbracketed English text is returned as stored. Success entries live in
                        // the same table, so a code such as 'CST-SET-OK' yields 'Customer data has
                        // been stored. ' through this path. The method does not distinguish error
                        // codes from success codes.
                        return newErrorMessage;
                    }
                    else
                    {
                        // English fallback sentence for a null, blank, mis-cased or unlisted code.
                        // The German section keys, which begin with '//', are absent from this
                        // table, so they also land here.
                        var newErrorMessage =
                            "Payment provider error. If you have any questions, please contact our payment provider LogPay (mobility@logpay.de).";

                        // Same whitespace test as the German branch. A code of only tabs or spaces
                        // counts as no code at all, so the timeout check below can still apply.
                        if (!string.IsNullOrWhiteSpace(errorCode))
                        {
                            // Appends the caller's code verbatim. For 'COM-XYZ-01' the result is
                            // the fixed sentence plus ' (payment provider message: COM-XYZ-01)'.
                            newErrorMessage = newErrorMessage + " (payment provider message: " + errorCode + ")";
                        }
                        else if (exception != null &&
                                 exception.GetType() == typeof(System.Threading.Tasks.TaskCanceledException))
                        {
                            // Same exact-type test as the German branch. Only a blank code
                            // combined with a TaskCanceledException instance produces the '
                            // (Timeout)' suffix; an exception of any other type adds nothing to
                            // the text.
                            newErrorMessage = newErrorMessage + " (Timeout)";
                        }

                        // Every path in both branches returns a string built from non-null
                        // literals, so the method never returns null.
                        return newErrorMessage;
                    }
            }
        }

        /// <summary>
        /// Builds the English table the first time it is read and returns the same Dictionary
        /// instance on every later read. Keys are provider codes such as 'COM-ACC-07', success
        /// codes such as 'CRD-ACT-OK', and '6.N. Name' section keys whose empty or single-space
        /// values only group the codes. Dictionary.Add throws ArgumentException on a repeated key,
        /// so each new entry needs a key not used elsewhere in this getter.
        /// </summary>
        private static Dictionary<string, string> EnglishList
        {
            get
            {
                // Lazy fill: the table is created only when first needed and reused afterwards, so
                // the long run of Add calls below does not repeat on every lookup.
                if (_englishList == null)
                {
                    // The field is assigned before the Add calls. If any Add threw, for example on
                    // a repeated key, later reads would find a non-null, partly filled table and
                    // would not retry.
                    _englishList = new Dictionary<string, string>();
                    // Section keys like this one copy the code groups' headings into the table.
                    // Their values are empty or a single space and contain no '[', so if one is
                    // passed as errorCode it comes back unchanged. They do not affect lookups of
                    // the codes beneath them, since each key is matched on its own.
                    _englishList.Add("6.1. ComValidateAccount", "");
                    _englishList.Add("COM-ACC-01", "Your LogPay Account has only been approved for the Portal.");
                    _englishList.Add("COM-ACC-02", "Your favorite payment method is not active. Please contact your key account manager or Customer Care & Services.");
                    // Most English texts end without a trailing space, but some do, such as
                    // COM-ACC-03 and COM-ACC-06. The value is returned exactly as written, so that
                    // space reaches the caller.
                    _englishList.Add("COM-ACC-03", "No favorite payment method found. Please contact your key account manager or Customer Care & Services. ");
                    _englishList.Add("COM-ACC-04", "We have not yet activated your LogPay Account. Your registration is still being processed. In case of enquiries, please contact your key account manager or Customer Care & Services.");
                    _englishList.Add("COM-ACC-05", "Your LogPay Account is locked. In case of enquiries, please contact your key account manager or Customer Care & Services.");
                    _englishList.Add("COM-ACC-06", "Your LogPay Account has been disabled. In case of enquiries, please contact your key account manager or Customer Care & Services. ");
                    _englishList.Add("COM-ACC-07", "Invalid password.");
                    _englishList.Add("COM-ACC-08", "A LogPay Card number is required to log in.");
                    _englishList.Add("COM-ACC-09", "Please enter the expiry date.");
                    // COM-ACC-10 to COM-ACC-14 all map to the same text. Distinct keys with equal
                    // values are fine for a Dictionary, since only keys must be unique, but the
                    // user cannot tell these codes apart from the message.
                    _englishList.Add("COM-ACC-10", "Invalid LogPay Card.");
                    _englishList.Add("COM-ACC-11", "Invalid LogPay Card.");
                    _englishList.Add("COM-ACC-12", "Invalid LogPay Card.");
                    _englishList.Add("COM-ACC-13", "Invalid LogPay Card.");
                    _englishList.Add("COM-ACC-14", "Invalid LogPay Card.");
                    _englishList.Add("COM-ACC-15", "Invalid user.");
                    // From here each '6.N.' key precedes the codes of one validation group. The
                    // number inside the key plays no part in lookup.
                    _englishList.Add("6.2. ComValidateArticle", "");
                    // COM-ART-01 and COM-ART-02 share one text, like the account codes above.
                    // COM-ART-03 states a quantity rule and contains no bracket, so it is returned
                    // directly.
                    _englishList.Add("COM-ART-01", "Invalid checksum.");
                    _englishList.Add("COM-ART-02", "Invalid checksum.");
                    _englishList.Add("COM-ART-03", "The quantity must be greater than 0. ");
                    _englishList.Add("6.3. ComValidateBankdetails", "");
                    _englishList.Add("COM-BDT-01", "The account name contains invalid characters. ");
                    // COM-BDT-02 states its IBAN length rule in prose: 15 to 34 characters,
                    // beginning with two letters. This class only returns the sentence and does
                    // not check any IBAN itself.
                    _englishList.Add("COM-BDT-02", "Invalid IBAN format. It must consist of a minimum of 15 and a maximum of 34 characters, and begin with two letters.");
                    _englishList.Add("COM-BDT-03", "The IBAN length does not meet the relevant SEPA participant country requirements. ");
                    _englishList.Add("COM-BDT-04", "Invalid IBAN check digit.");
                    _englishList.Add("COM-BDT-05", "The BIC does not match that of a German bank account (DE-IBAN). ");
                    _englishList.Add("COM-BDT-06", "The BIC is mandatory for a non-German bank account (NON-DE-IBAN).");
                    _englishList.Add("COM-BDT-07", "Invalid BIC format. It must consist of either 8 or 11 characters.");
                    _englishList.Add("COM-BDT-08", "The BIC and IBAN country codes do not match.");
                    _englishList.Add("COM-BDT-09", "Invalid BIC. No bank identified.");
                    _englishList.Add("COM-BDT-10", "The bank does not support SEPA Credit Transfer.");
                    _englishList.Add("COM-BDT-11", "The bank does not support SEPA Direct Debit B2B. ");
                    _englishList.Add("COM-BDT-12", "The bank does not support SEPA Direct Debit B2C-CORE.");
                    // COM-CRD codes follow. None of their texts, including the ten limit sentences
                    // from COM-CRD-04 to COM-CRD-13, contains '[', so all are returned directly.
                    _englishList.Add("6.4. ComValidateCard", "");
                    _englishList.Add("COM-CRD-01", "Invalid Card-ID.");
                    _englishList.Add("COM-CRD-02", "Invalid Customer-ID.");
                    _englishList.Add("COM-CRD-03", "Invalid expiry date format. ");
                    _englishList.Add("COM-CRD-04", "At least one acceptance (fuel, toll, epayment) must be activated.");
                    _englishList.Add("COM-CRD-05", "The fuel daily limit must not exceed the maximum limit of EUR.");
                    _englishList.Add("COM-CRD-06", "The fuel weekly limit must not exceed the maximum limit of EUR. ");
                    _englishList.Add("COM-CRD-07", "The fuel monthly limit must not exceed the maximum limit of EUR.");
                    _englishList.Add("COM-CRD-08", "The toll daily limit must not exceed the maximum limit of EUR.");
                    _englishList.Add("COM-CRD-09", "The toll weekly limit must not exceed the maximum limit of EUR. ");
                    _englishList.Add("COM-CRD-10", "The toll monthly limit must not exceed the maximum limit of EUR.");
                    _englishList.Add("COM-CRD-11", "The epayment daily limit must not exceed the maximum limit of EUR. ");
                    _englishList.Add("COM-CRD-12", "The epayment weekly limit must not exceed the maximum limit of EUR.");
                    _englishList.Add("COM-CRD-13", "The epayment monthly limit must not exceed the maximum limit of EUR.");
                    _englishList.Add("6.5. ComValidateCreditcard", "");
                    // First English entry whose text contains '['. Because GetErrorMessage tests
                    // with a plain Contains('['), this entry and bracketed texts under COM-CST,
                    // COM-HAD, COM-PAY, COM-PYM, COM-PPY, COM-WLT and others are always wrapped in
                    // the technical-error sentence.
                    _englishList.Add("COM-CCD-01", "[Creditcard::pan] and [Creditcard::crn] must not both be blank. ");
                    _englishList.Add("COM-CCD-02", "[Creditcard::pan] and [Creditcard::crn] must not both be registered.");
                    _englishList.Add("COM-CCD-03", "The card number contains invalid characters.");
                    _englishList.Add("COM-CCD-04", "Invalid card number format. American Express must comprise 15 characters, while MasterCard and VISA must comprise 16 characters.");
                    _englishList.Add("COM-CCD-05", "Invalid card number check digit.");
                    _englishList.Add("COM-CCD-06", "Invalid expiry date format. ");
                    _englishList.Add("COM-CCD-07", "Expired card.");
                    // Long texts like this are returned in full. Nothing in GetErrorMessage
                    // truncates them, so the caller's display receives sentences of this length.
                    _englishList.Add("COM-CCD-08", "Invalid security code (CAVV) format. This comprises four digits on the front of the card in the case of American Express and three digits at the back of the card in the case of MasterCard and VISA.");
                    _englishList.Add("COM-CCD-09", "No surrogate card number could be determined for this credit card. ");
                    _englishList.Add("COM-CCD-10", "Only EURO payments are approved for this credit card authorisation.");
                    _englishList.Add("COM-CCD-11", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-CCD-12", "Payment with 3-D Secure authentication is not possible.");
                    _englishList.Add("COM-CCD-13", "The credit card is not authorised.");
                    // COM-CST codes. Most carry bracketed field names and are therefore wrapped.
                    // COM-CST-04, -05, -08, -09, -15 and -19 have no bracket and are shown bare.
                    _englishList.Add("6.6. ComValidateCustomer", "");
                    _englishList.Add("COM-CST-01", "Invalid Customer-ID.");
                    _englishList.Add("COM-CST-02", "If [Customer::type=PRIVATE], then [Customer::person] must not be blank.");
                    _englishList.Add("COM-CST-03", "If [Customer::type=COMPANY], then [Customer::person, ::company] must not be blank.");
                    // The dash in COM-CST-04, -05 and -08 is a Unicode en dash, while the German
                    // texts at the same keys use a plain hyphen. The output therefore needs a
                    // Unicode-capable encoding.
                    _englishList.Add("COM-CST-04", "Customer must not be reset by third parties – just by LogPay. ");
                    _englishList.Add("COM-CST-05", "Customer must not be locked by third parties – just by LogPay.");
                    _englishList.Add("COM-CST-06", "If [Customer::is_account=Y], then [Customer::user_id] must not be blank. ");
                    _englishList.Add("COM-CST-07", "The field [Customer::ref_id_mrc] must not be blank for external clients. ");
                    _englishList.Add("COM-CST-08", "Customer must not be unlocked by third parties – just by LogPay. ");
                    _englishList.Add("COM-CST-09", "Your LogPay Account has been disabled. Activation is required to modify your data.");
                    _englishList.Add("COM-CST-10", "Customer is not yet registered at LogPay, so [Customer::type] must not be blank.");
                    // COM-CST-11 to COM-CST-14 list several required fields inside one bracket
                    // group. The '[' puts them on the wrapped path, so the user sees the
                    // technical-error sentence with this whole list quoted after it.
                    _englishList.Add("COM-CST-11", "Customer is not yet registered at LogPay, so [Customer::user_id, ::is_account, ::contact, ::person, ::address_residence, ::paymethod] must not be blank or incomplete in the case of a new private customer (B2C) from an internal client. ");
                    _englishList.Add("COM-CST-12", "Customer is not yet registered at LogPay, so [Customer::user_id, ::is_account, ::contact, ::person, ::company, ::address_residence] must not be blank or incomplete in the case of a new corporate customer (B2B) from an internal client. ");
                    _englishList.Add("COM-CST-13", "Customer is not yet registered at LogPay, so [Customer::user_id, ::is_account, ::contact, ::person, ::residence] must not be blank or incomplete in the case of a new private customer (B2C) from an external client. ");
                    _englishList.Add("COM-CST-14", "Customer is not yet registered at LogPay, so [Customer::user_id, ::is_account, ::contact, ::person, ::company, ::address_residence] must not be blank or incomplete in the case of a new corporate customer (B2B) from an external client. ");
                    _englishList.Add("COM-CST-15", "For the selected payment method, you must be at least years old.");
                    _englishList.Add("COM-CST-16", "The field [Customer::person::birth] in the form [Customer::paymethod] must not be blank in the case of a private customer (B2C) selecting a new payment method. ");
                    _englishList.Add("COM-CST-17", "The field [Customer::user_id] can no longer be modified for the existing Customer-ID.");
                    _englishList.Add("COM-CST-18", "The fields [Customer::master_id, ::ref_id_gep, ::ref_id_deb, ::acc_balance_time, ::acc_balance_value] are locked and cannot be modified.");
                    _englishList.Add("COM-CST-19", "Your customer application has been rejected.");
                    // Unlike most section keys, this one and several later ones (6.11, 6.12, 6.13,
                    // 6.25, 6.26 and others) store a single space instead of an empty string. A
                    // lookup returns that space unchanged.
                    _englishList.Add("6.7. ComValidateDevice", " ");
                    _englishList.Add("COM-DVE-01", "Your device is blocked for payments. ");
                    _englishList.Add("6.8. ComValidateHead", "");
                    // COM-HAD codes concern request-header checks. COM-HAD-04, -08 and -12 contain
                    // '[' and are wrapped; the others are returned bare.
                    _englishList.Add("COM-HAD-01", "Access denied for Service-ID.");
                    _englishList.Add("COM-HAD-02", "Service-ID is not enabled.");
                    _englishList.Add("COM-HAD-03", "Client-ID is not enabled.");
                    _englishList.Add("COM-HAD-04", "Invalid [Head::req_client_sign] value.");
                    _englishList.Add("COM-HAD-05", "Access denied for Merchant-ID. ");
                    _englishList.Add("COM-HAD-06", "Merchant-ID is not enabled. ");
                    _englishList.Add("COM-HAD-07", "Invalid Merchant-ID.");
                    _englishList.Add("COM-HAD-08", "[Head::req_merchant_id] must not be blank. ");
                    _englishList.Add("COM-HAD-09", "Access denied for Agent-ID. ");
                    _englishList.Add("COM-HAD-10", "Agent-ID is not enabled. ");
                    _englishList.Add("COM-HAD-11", "Invalid Agent-ID.");
                    _englishList.Add("COM-HAD-12", "[Head::req_agent_id] must not be blank. ");
                    _englishList.Add("COM-HAD-13", "Invalid User-ID.");
                    _englishList.Add("COM-HAD-14", "Invalid Client-ID. ");
                    _englishList.Add("COM-HAD-15", "Request-ID has already been assigned.");
                    _englishList.Add("COM-HAD-16", "Your TAN procedure has been blocked because of incorrect entries.");
                    _englishList.Add("COM-HAD-17", "The entered TAN is invalid. ");
                    _englishList.Add("6.9. ComValidateLimit", "");
                    // COM-LIM-01 is a user-facing sentence without brackets and is shown exactly
                    // as stored, trailing punctuation and all.
                    _englishList.Add("COM-LIM-01", "Your limit is insufficient to process this payment. Please select a different payment method or contact us to adjust your limit.");
                    _englishList.Add("6.10. ComValidateLunchPlan", "");
                    _englishList.Add("COM-LUP-01", "Invalid LunchPlan-ID. ");
                    _englishList.Add("6.11. ComValidateLunchVoting", " ");
                    _englishList.Add("COM-LUV-01", "Invalid LunchPlan-ID. ");
                    _englishList.Add("6.12. ComValidateMerchant", " ");
                    _englishList.Add("COM-MRC-01", "Invalid Merchant-ID.");
                    _englishList.Add("6.13. ComValidateObuorder", " ");
                    _englishList.Add("COM-OBU-01", "Invalid OBU-Order-ID. ");
                    _englishList.Add("COM-OBU-02", "Invalid Vehicle-ID.");
                    // COM-PAY-01 to -03 name request forms in brackets and are wrapped. COM-PAY-04
                    // has no bracket and is returned directly.
                    _englishList.Add("6.14. ComValidatePayment", "");
                    _englishList.Add("COM-PAY-01", "If [Payment::type=RSV], then [Payment::reservation] must not be blank.");
                    _englishList.Add("COM-PAY-02", "If [Payment::type=PUR], then [Payment::purchase] must not be blank.");
                    _englishList.Add("COM-PAY-03", "The forms [Payment::reservation] and [Payment::purchase] must not both be registered.");
                    _englishList.Add("COM-PAY-04", "Reservations have not yet been enabled for this merchant. Approval must be cleared by the merchant and LogPay.");
                    // The COM-PYM group mixes bracketed rules (01 to 03, 10 to 12, and 15) with
                    // plain sentences (04 to 09, 13 and 14). GetErrorMessage decides per entry
                    // from the '[' test alone.
                    _englishList.Add("6.15. ComValidatePaymethod", "");
                    _englishList.Add("COM-PYM-01", "If [Paymethod::type=POSTDD], then [Paymethod::directdebit] must not be blank.");
                    _englishList.Add("COM-PYM-02", "If [Paymethod::type=POSTCC], then [Paymethod::creditcard] must not be blank.");
                    _englishList.Add("COM-PYM-03", "If [Paymethod::type=PREPAY], then [Paymethod::directdebit, ::creditcard] must be blank. ");
                    _englishList.Add("COM-PYM-04", "The payment method must not be reset by the merchant; only by LogPay. ");
                    _englishList.Add("COM-PYM-05", "The payment method must not be locked by the merchant; only by LogPay.");
                    _englishList.Add("COM-PYM-06", "Invalid Paymethod-ID. ");
                    _englishList.Add("COM-PYM-07", "Your payment method has been reset. Activation is required to modify your data.");
                    _englishList.Add("COM-PYM-08", "Your payment method is locked. Activation is required to modify your data.");
                    _englishList.Add("COM-PYM-09", "Your payment method is disabled. Activation is required to modify your data.");
                    // COM-PYM-10 and -11 quote nested field paths such as
                    // [Customer::paymethod::type]. The '[' sends them through the wrapped path
                    // together with their full instructions.
                    _englishList.Add("COM-PYM-10", "The field [Customer::paymethod::type] is locked for the existing payment method. Changes are not permitted. Please register a new payment method.");
                    _englishList.Add("COM-PYM-11", "The field [Customer::paymethod::creditcard::issuer] is locked for the existing payment method. Changes are not permitted. Please register a new payment method. ");
                    _englishList.Add("COM-PYM-12", "The field [Customer::paymethod::type] must not be blank in the case of a new payment method.");
                    _englishList.Add("COM-PYM-13", "The payment method has not yet been enabled for this merchant. Approval must be cleared by the merchant and LogPay.");
                    _englishList.Add("COM-PYM-14", "The credit card has not yet been enabled for this merchant. Approval must be cleared by the merchant and LogPay.");
                    _englishList.Add("COM-PYM-15", "If [Paymethod::type=POSTCC], then the fields [Paymethod::url_to_initiator, ::url_to_cancel] must not be blank.");
                    _englishList.Add("6.16. ComValidatePerson", "");
                    // COM-PRS-01 and -02 share a text, so both codes show the same age-range
                    // message.
                    _englishList.Add("COM-PRS-01", "Your birth date is outside the approved age range.");
                    _englishList.Add("COM-PRS-02", "Your birth date is outside the approved age range.");
                    // COM-PPY-09 repeats the text of PAY-VRY-04 word for word, trailing space
                    // included, so both codes produce identical output.
                    _englishList.Add("6.17. ComValidatePrepay", "");
                    _englishList.Add("COM-PPY-01", "Invalid User-ID.");
                    _englishList.Add("COM-PPY-02", "Invalid Customer-ID.");
                    _englishList.Add("COM-PPY-03", "Your deposit amount must be at least.");
                    _englishList.Add("COM-PPY-04", "Your deposit may not exceed.");
                    // COM-PPY-05 and -06 state opposite rules. Both are bracketed and therefore
                    // both are wrapped with the apology sentence.
                    _englishList.Add("COM-PPY-05", "If [Prepay::wallet] is not filled in, then the fields [Prepay::url_to_initiator, ::url_to_cancel] must be blank.");
                    _englishList.Add("COM-PPY-06", "If [Prepay::wallet] is filled in, then the fields [Prepay::url_to_initiator, ::url_to_cancel] must not be blank.");
                    _englishList.Add("COM-PPY-07", "Selected payment service is not approved for top-up.");
                    _englishList.Add("COM-PPY-08", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-PPY-09", "Your prepay credit balance is insufficient for this payment. Please top up your credit balance or select a different payment method to process this payment. ");
                    // Groups 6.18 to 6.24, plus the COM-APL entries, cover individual payment
                    // services and follow a shared pattern: IBAN checks where relevant, EUR only,
                    // amount greater than 0, minimum amount, transfers only, then authorisation
                    // and payment failures. None of their texts contains '[', so all of them are
                    // returned directly.
                    _englishList.Add("6.18. ComValidatePspEPSPAY", "");
                    _englishList.Add("COM-EPS-01", "Invalid IBAN format.");
                    // This English text contains a non-ASCII 'Ü'. As with the German table, the
                    // output needs a channel that carries Unicode.
                    _englishList.Add("COM-EPS-02", "Only Austrian bank accounts are approved for eps-Überweisung.");
                    _englishList.Add("COM-EPS-03", "Invalid IBAN.");
                    _englishList.Add("COM-EPS-04", "The bank could not be determined from your IBAN. ");
                    _englishList.Add("COM-EPS-05", "Only EURO payments are approved for eps-Überweisung.");
                    _englishList.Add("COM-EPS-06", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-EPS-07", "The authorisation amount must meet the minimum limit of.");
                    _englishList.Add("COM-EPS-08", "Only bank transfers are permitted with eps-Überweisung, not direct debits.");
                    _englishList.Add("COM-EPS-09", "Authorisation via eps-Überweisung is not possible.");
                    _englishList.Add("COM-EPS-10", "Payment via eps-Überweisung is not possible.");
                    _englishList.Add("6.19. ComValidatePspGIRPAY", "");
                    _englishList.Add("COM-GPY-01", "Invalid IBAN format.");
                    _englishList.Add("COM-GPY-02", "Only German bank accounts are approved for Giropay. ");
                    _englishList.Add("COM-GPY-03", "Invalid IBAN.");
                    _englishList.Add("COM-GPY-04", "The bank could not be determined from your IBAN. ");
                    _englishList.Add("COM-GPY-05", "Only EURO payments are approved for Giropay.");
                    _englishList.Add("COM-GPY-06", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-GPY-07", "The authorisation amount must meet the minimum limit of.");
                    _englishList.Add("COM-GPY-08", "Only bank transfers are permitted with Giropay, not direct debits. ");
                    _englishList.Add("COM-GPY-09", "Giropay authorisation is not possible.");
                    _englishList.Add("COM-GPY-10", "Giropay payment is not possible.");
                    // The COM-MNO group has no IBAN checks, so its numbering starts with an
                    // authorisation failure. COM-MNO-01 and -06 carry identical text.
                    _englishList.Add("6.20. ComValidatePspMNOINV", "");
                    _englishList.Add("COM-MNO-01", "Authorisation for mobile phone payments is not possible.");
                    _englishList.Add("COM-MNO-02", "Only EURO payments are approved for mobile phone payments.");
                    _englishList.Add("COM-MNO-03", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-MNO-04", "The authorisation amount must meet the minimum limit of.");
                    _englishList.Add("COM-MNO-05", "Only bank transfers are permitted with mobile phone payments, not direct debits.");
                    _englishList.Add("COM-MNO-06", "Authorisation for mobile phone payments is not possible.");
                    _englishList.Add("COM-MNO-07", "Mobile phone payments are not possible. ");
                    _englishList.Add("COM-MNO-08", "Cancellation of the mobile phone payment is not possible. ");
                    _englishList.Add("6.21. ComValidatePspPAYDIR", "");
                    _englishList.Add("COM-PDR-01", "Invalid IBAN format.");
                    _englishList.Add("COM-PDR-02", "Only German bank accounts are approved for Paydirekt.");
                    _englishList.Add("COM-PDR-03", "Invalid IBAN.");
                    _englishList.Add("COM-PDR-04", "The bank could not be determined from your IBAN. ");
                    _englishList.Add("COM-PDR-05", "Only EURO payments are approved for Paydirekt.");
                    _englishList.Add("COM-PDR-06", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-PDR-07", "The authorisation amount must meet the minimum limit of.");
                    _englishList.Add("COM-PDR-08", "Only bank transfers are permitted with Paydirekt, not direct debits.");
                    _englishList.Add("COM-PDR-09", "Paydirekt authorisation is not possible.");
                    _englishList.Add("COM-PDR-10", "Paydirekt payment is not possible.");
                    _englishList.Add("6.22. ComValidatePspPAYPAL", "");
                    _englishList.Add("COM-PPL-01", "Only EURO payments are approved for PayPal.");
                    _englishList.Add("COM-PPL-02", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-PPL-03", "The authorisation amount must meet the minimum limit of.");
                    _englishList.Add("COM-PPL-04", "Only bank transfers are permitted with PayPal, not direct debits.");
                    _englishList.Add("COM-PPL-05", "PayPal authorisation is not possible.");
                    _englishList.Add("COM-PPL-06", "PayPal payment is not possible.");
                    _englishList.Add("COM-PPL-07", "Cancellation of the PayPal payment is not possible. ");
                    // COM-SOF has two more entries than the similar IBAN-based groups, 11 and 12,
                    // covering notification and cancellation. Like the rest of the group, they are
                    // returned unwrapped.
                    _englishList.Add("6.23. ComValidatePspSOFUEB", "");
                    _englishList.Add("COM-SOF-01", "Invalid IBAN format.");
                    _englishList.Add("COM-SOF-02", "Only German bank accounts are approved for Sofortüberweisung.");
                    _englishList.Add("COM-SOF-03", "Invalid IBAN.");
                    _englishList.Add("COM-SOF-04", "The bank could not be determined from your IBAN. ");
                    _englishList.Add("COM-SOF-05", "Only EURO payments are approved for Sofortüberweisung. ");
                    _englishList.Add("COM-SOF-06", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-SOF-07", "The authorisation amount must meet the minimum limit of.");
                    _englishList.Add("COM-SOF-08", "Only bank transfers are permitted with Sofortüberweisung, not direct debits.");
                    _englishList.Add("COM-SOF-09", "Sofortüberweisung authorisation is not possible. ");
                    _englishList.Add("COM-SOF-10", "Sofortüberweisung payment is not possible. ");
                    _englishList.Add("COM-SOF-11", "Sofortüberweisung notification can not be processed.");
                    _englishList.Add("COM-SOF-12", "Cancellation of the Sofortüberweisung payment is not possible.");
                    // COM-GGL and the COM-APL entries after it have no IBAN checks and start with
                    // the currency rule.
                    _englishList.Add("6.24. ComValidatePspGOOGLE", "");
                    _englishList.Add("COM-GGL-01", "Only EURO payments are approved for GooglePay.");
                    _englishList.Add("COM-GGL-02", "The authorisation amount must be greater than 0. ");
                    _englishList.Add("COM-GGL-03", "Only bank transfers are permitted with GooglePay, not direct debits.");
                    _englishList.Add("COM-GGL-04", "GooglePay authorisation is not possible.");
                    _englishList.Add("COM-GGL-05", "GooglePay payment is not possible.");
                    _englishList.Add("COM-GGL-06", "Cancellation of the GooglePay payment is not possible. ");
                    // The COM-APL codes follow directly and have no section key of their own. Each
                    // code is matched independently, so this affects only a caller that looks up
                    // section keys.
                    _englishList.Add("COM-APL-01", "Only EURO payments are approved for ApplePay.");
                    _englishList.Add("COM-APL-02", "The authorisation amount must be greater than 0.");
                    _englishList.Add("COM-APL-03", "Only bank transfers are permitted with ApplePay, not direct debits.");
                    _englishList.Add("COM-APL-04", "ApplePay authorisation is not possible.");
                    _englishList.Add("COM-APL-05", "ApplePay payment is not possible.");
                    _englishList.Add("COM-APL-06", "Cancellation of the ApplePay payment is not possible.");
                    // In the COM-PUR group, 03 to 06 contain '[' and are wrapped; 01, 02, 07, 08
                    // and 09 are returned bare.
                    _englishList.Add("6.25. ComValidatePurchase", " ");
                    _englishList.Add("COM-PUR-01", "The billing address is missing and must be specified for payments. ");
                    _englishList.Add("COM-PUR-02", "The delivery address is missing and must be specified for payments.");
                    _englishList.Add("COM-PUR-03", "The field [Purchase::total_sum] must not be 0 for Purchase-ID.");
                    _englishList.Add("COM-PUR-04", "The field [Purchase::total_sum] must not be negative for Purchase-ID. ");
                    _englishList.Add("COM-PUR-05", "The field [Purchase::total_net] must not be negative for Purchase-ID. ");
                    _englishList.Add("COM-PUR-06", "The field [Purchase::total_vat] must not be negative for Purchase-ID. ");
                    _englishList.Add("COM-PUR-07", "Invalid checksum.");
                    _englishList.Add("COM-PUR-08", "Purchase-ID has already been assigned.");
                    _englishList.Add("COM-PUR-09", "No OFFLINE transactions must be registered with this merchant for Purchase-ID. ");
                    // COM-RSV-01 and -02 are bracketed and wrapped. COM-RSV-03 is a plain
                    // sentence.
                    _englishList.Add("6.26. ComValidateReservation", " ");
                    _englishList.Add("COM-RSV-01", "The field [Reservation::value] must not be 0 for Reservation-ID.");
                    _englishList.Add("COM-RSV-02", "The field [Reservation::value] must not be negative for Reservation-ID.");
                    _englishList.Add("COM-RSV-03", "Reservation-ID has already been assigned.");
                    // Both COM-SRH texts are bracketed, so they are always wrapped.
                    _englishList.Add("6.27. ComValidateSearch", "");
                    _englishList.Add("COM-SRH-01", "The field [Search::page_limit] must not be negative.");
                    _englishList.Add("COM-SRH-02", "The field [Search::page_offset] must not be negative.");
                    // COM-USR-03 has the same text as CST-SET-02 further down. Both are bracketed
                    // and are wrapped the same way.
                    _englishList.Add("6.28. ComValidateUser", "");
                    _englishList.Add("COM-USR-01", "Invalid Card-ID.");
                    _englishList.Add("COM-USR-02", "Invalid Master-User-ID.");
                    _englishList.Add("COM-USR-03", "If [User::tfa_type=SMS], then [User::tfa_mobile] must not be blank.");
                    _englishList.Add("6.29. ComValidateVehicle", "");
                    _englishList.Add("COM-VHC-01", "Invalid Vehicle-ID.");
                    _englishList.Add("COM-VHC-02", "Invalid Customer-ID.");
                    // COM-WLT: entries 01 to 15, 22 and 23 name wallet fields in brackets and are
                    // wrapped. Entries 16 to 21 are plain sentences returned directly.
                    _englishList.Add("6.30. ComValidateWallet", "");
                    // Phrases in single quotes, such as 'one-time-authorisation' and 'clearing
                    // only', are ordinary text. Only the '[' character changes how GetErrorMessage
                    // handles an entry.
                    _englishList.Add("COM-WLT-01", "If [Wallet::type=LOGPAY], then [Wallet::verify_logpay_account] or [Wallet::customer_id] must not be blank in the case of 'one-time-authorisation'.");
                    _englishList.Add("COM-WLT-02", "If [Wallet::type=LOGPAY], then [Wallet::verify_logpay_account] and [Wallet::customer_id] must not both be registered. ");
                    _englishList.Add("COM-WLT-03", "If [Wallet::type=PASSCC], then [Wallet::verify_creditcard] must not be blank.");
                    _englishList.Add("COM-WLT-04", "If [Wallet::type=PAYDIR], then [Wallet::verify_psp_paydir] or [Wallet::transaction_id] must not be blank in the case of 'clearing only'.");
                    _englishList.Add("COM-WLT-05", "If [Wallet::type=PAYDIR], then [Wallet::verify_psp_paydir] and [Wallet::transaction_id] must not both be registered.");
                    _englishList.Add("COM-WLT-06", "If [Wallet::type=EPSPAY], then [Wallet::verify_psp_epspay] or [Wallet::transaction_id] must not be blank in the case of 'clearing only'.");
                    _englishList.Add("COM-WLT-07", "If [Wallet::type=EPSPAY], then [Wallet::verify_psp_epspay] and [Wallet::transaction_id] must not both be registered.");
                    _englishList.Add("COM-WLT-08", "If [Wallet::type=GIRPAY], then [Wallet::verify_psp_girpay] or [Wallet::transaction_id] must not be blank in the case of 'clearing only'.");
                    _englishList.Add("COM-WLT-09", "If [Wallet::type=GIRPAY], then [Wallet::verify_psp_girpay] and [Wallet::transaction_id] must not both be registered.");
                    _englishList.Add("COM-WLT-10", "If [Wallet::type=SOFUEB], then [Wallet::verify_psp_sofueb] or [Wallet::transaction_id] must not be blank in the case of 'clearing only'.");
                    _englishList.Add("COM-WLT-11", "If [Wallet::type=SOFUEB], then [Wallet::verify_psp_sofueb] and [Wallet::transaction_id] must not both be registered.");
                    _englishList.Add("COM-WLT-12", "If [Wallet::type=PAYPAL], then [Wallet::verify_psp_paypal] or [Wallet::transaction_id] must not be blank in the case of 'clearing only'.");
                    _englishList.Add("COM-WLT-13", "If [Wallet::type=PAYPAL], then [Wallet::verify_psp_paypal] and [Wallet::transaction_id] must not both be registered.");
                    _englishList.Add("COM-WLT-14", "If [Wallet::type=MNOINV], then [Wallet::verify_psp_mnoinv] or [Wallet::transaction_id] must not be blank in the case of 'clearing only'.");
                    _englishList.Add("COM-WLT-15", "If [Wallet::type=MNOINV], then [Wallet::verify_psp_mnoinv] and [Wallet::transaction_id] must not both be registered.");
                    _englishList.Add("COM-WLT-16", "Invalid Paymethod-ID. ");
                    _englishList.Add("COM-WLT-17", "The payment method with authorisation has not yet been enabled for this merchant. Approval must be cleared by the merchant and LogPay.");
                    _englishList.Add("COM-WLT-18", "The payment method with Clearing only has not yet been enabled for this merchant. Approval must be cleared by the merchant and LogPay.");
                    _englishList.Add("COM-WLT-19", "The credit card has not yet been enabled for this merchant. Approval must be cleared by the merchant and LogPay.");
                    // This text uses a typographic apostrophe, U+2019, which is another non-ASCII
                    // character in the output.
                    _englishList.Add("COM-WLT-20", "Reconciling this merchant’s credits and cancellations is not possible with the payment method type.");
                    _englishList.Add("COM-WLT-21", "A reservation with this merchant is not possible with the payment method type. ");
                    _englishList.Add("COM-WLT-22", "If [Wallet::type=GOOGLE], then [Wallet::verify_psp_google] or [Wallet::transaction_id] must not be blank in the case of 'clearing only'.");
                    _englishList.Add("COM-WLT-23", "If [Wallet::type=GOOGLE], then [Wallet::verify_psp_google] and [Wallet::transaction_id] must not both be registered.");
                    // Section 6.31 begins the part of the table whose codes start with ACT, CRD,
                    // CST, LUN, MSG, PAY, PYM, REG, SES, USR, VHC and WLT. These groups mix '-OK'
                    // success codes with numbered errors.
                    _englishList.Add("6.31. ActValidateChargeAccountConfirm", " ");
                    // '-OK' entries hold success texts. GetErrorMessage treats them like any other
                    // key, so passing 'ACT-CAC-OK' yields this confirmation sentence even though
                    // the method is named for errors.
                    _englishList.Add("ACT-CAC-OK", "Your payment order has been confirmed.");
                    _englishList.Add("ACT-CAC-01", "Unverified Booking-ID.");
                    _englishList.Add("ACT-CAC-02", "Invalid Booking-ID.");
                    _englishList.Add("6.32. ActValidateChargeAccountVerify", "");
                    // Keys need not end in OK or a number. ACT-CAV-PP and ACT-CAV-ST, like
                    // USR-SPW-NW/-MD and WLT-VRY-RV/-PC later, are exact strings and must be
                    // passed exactly as written.
                    _englishList.Add("ACT-CAV-PP", "Your payment order has been verified.");
                    _englishList.Add("ACT-CAV-ST", "We have sent you an email with our bank account details in order to deposit money into your LogPay Account. Please check your inbox and spam folder if necessary.");
                    _englishList.Add("6.33. ActValidateDelegateBooking", "");
                    _englishList.Add("ACT-DGT-OK", "Delegation to the initiator is valid.");
                    _englishList.Add("ACT-DGT-01", "Invalid Booking-ID.");
                    _englishList.Add("6.34. ActValidateValidateAccountPrepay", "");
                    // ACT-VAP-OK is a success text that ends with a trailing space, which the
                    // caller receives unchanged.
                    _englishList.Add("ACT-VAP-OK", "Payment against the prepay account is permitted. ");
                    // ACT-VAP-01 and -02 contain '[pay_amount]'. Although they read as simple
                    // input checks, the bracket puts them on the wrapped path.
                    _englishList.Add("ACT-VAP-01", "The field [pay_amount] must not be 0.");
                    _englishList.Add("ACT-VAP-02", "The field [pay_amount] must not be negative.");
                    _englishList.Add("ACT-VAP-03", "The available credit is not sufficient for payment. ");
                    _englishList.Add("ACT-VAP-04", "Invalid Customer-ID.");
                    _englishList.Add("6.35. CrdValidateActivateCard", "");
                    // Short status texts such as 'Enabled.', 'Locked.', 'Disabled. ' and 'Reset. '
                    // recur under the CRD, CST, PYM, USR and VHC prefixes. Each is a separate key,
                    // so one text can be changed for one prefix without touching the others.
                    _englishList.Add("CRD-ACT-OK", "Enabled.");
                    _englishList.Add("CRD-ACT-01", "Invalid Card-ID.");
                    _englishList.Add("6.36. CrdValidateBlockCard", "");
                    _englishList.Add("CRD-BLC-OK", "Locked.");
                    _englishList.Add("CRD-BLC-01", "Invalid Card-ID.");
                    _englishList.Add("6.37. CrdValidateDisableCard", " ");
                    _englishList.Add("CRD-DIS-OK", "Disabled. ");
                    _englishList.Add("CRD-DIS-01", "Invalid Card-ID.");
                    _englishList.Add("6.38. CrdValidateGetCard", "");
                    // 'Your request was successful.' is the value of many -GET-OK and REG-...-OK
                    // keys. These texts are plain and are returned unwrapped.
                    _englishList.Add("CRD-GET-OK", "Your request was successful.");
                    _englishList.Add("6.39. CrdValidateOrderCard", "");
                    _englishList.Add("CRD-ORD-OK", "Your order has been commissioned. ");
                    _englishList.Add("6.40. CrdValidateResetCard", "");
                    _englishList.Add("CRD-RES-OK", "Reset. ");
                    _englishList.Add("CRD-RES-01", "Invalid Card-ID.");
                    _englishList.Add("6.41. CrdValidateSetCard", "");
                    _englishList.Add("CRD-SET-OK", "LogPay Card data has been stored. ");
                    _englishList.Add("6.42. CstValidateActivateCustomer", "");
                    _englishList.Add("CST-ACT-OK", "Enabled.");
                    _englishList.Add("CST-ACT-01", "Invalid Customer-ID.");
                    _englishList.Add("6.43. CstValidateBlockCustomer", "");
                    _englishList.Add("CST-BLC-OK", "Locked.");
                    _englishList.Add("CST-BLC-01", "Invalid Customer-ID.");
                    _englishList.Add("6.44. CstValidateConfirmCustomer", "");
                    // CST-CNF-02, CST-DGT-01 and many other invalid Paymethod-ID entries share the
                    // same text, ending in a trailing space.
                    _englishList.Add("CST-CNF-OK", "The payment method has been confirmed.");
                    _englishList.Add("CST-CNF-01", "Invalid Customer-ID.");
                    _englishList.Add("CST-CNF-02", "Invalid Paymethod-ID. ");
                    _englishList.Add("6.45. CstValidateDelegateCustomer", "");
                    _englishList.Add("CST-DGT-OK", "Delegation to the initiator is valid.");
                    _englishList.Add("CST-DGT-01", "Invalid Paymethod-ID. ");
                    _englishList.Add("6.46. CstValidateDisableCustomer", "");
                    _englishList.Add("CST-DIS-OK", "Disabled. ");
                    _englishList.Add("CST-DIS-01", "Invalid Customer-ID.");
                    _englishList.Add("6.47. CstValidateGetCheckoutCustomer", "");
                    _englishList.Add("CST-CHK-OK", "Your request was successful.");
                    // CST-CHK-01 to -05 share one text. The caller cannot tell from the returned
                    // message which of the five codes was received.
                    _englishList.Add("CST-CHK-01", "Processing of Customer-ID is not allowed.");
                    _englishList.Add("CST-CHK-02", "Processing of Customer-ID is not allowed.");
                    _englishList.Add("CST-CHK-03", "Processing of Customer-ID is not allowed.");
                    _englishList.Add("CST-CHK-04", "Processing of Customer-ID is not allowed.");
                    _englishList.Add("CST-CHK-05", "Processing of Customer-ID is not allowed.");
                    _englishList.Add("6.48. CstValidateGetCustomer", " ");
                    _englishList.Add("CST-GET-OK", "Your request was successful.");
                    _englishList.Add("6.49. CstValidateResetCustomer", "");
                    _englishList.Add("CST-RES-OK", "Reset. ");
                    _englishList.Add("CST-RES-01", "Invalid Customer-ID.");
                    _englishList.Add("6.50. CstValidateSetCustomer", " ");
                    _englishList.Add("CST-SET-OK", "Customer data has been stored. ");
                    // CST-SET-01 is a plain sentence returned directly. CST-SET-02 below is
                    // bracketed and wrapped.
                    _englishList.Add("CST-SET-01", "The LogPay Account with the User-ID is already registered. Please use the login to edit your profile.");
                    _englishList.Add("CST-SET-02", "If [User::tfa_type=SMS], then [User::tfa_mobile] must not be blank.");
                    _englishList.Add("6.51. LunValidateGetLunchPlan", "");
                    _englishList.Add("LUN-GLP-OK", "Your request was successful.");
                    _englishList.Add("6.52. LunValidateGetLunchRating", " ");
                    _englishList.Add("LUN-GLR-OK", "Your request was successful.");
                    _englishList.Add("6.53. LunValidateLoginLunchSubscriber", " ");
                    _englishList.Add("LUN-LLS-OK", "User logged in. ");
                    _englishList.Add("6.54. LunValidateVoteLunch", "");
                    _englishList.Add("LUN-VOL-OK", "Thank you for your vote. ");
                    _englishList.Add("6.55. MsgValidateSendContact", " ");
                    _englishList.Add("MSG-CON-OK", "Thank you for your email.");
                    _englishList.Add("6.56. MsgValidateSendEmail", "");
                    _englishList.Add("MSG-EML-OK", "Email successfully sent. ");
                    _englishList.Add("6.57. MsgValidateSendSms", "");
                    _englishList.Add("MSG-SMS-OK", "SMS successfully sent.");
                    // MSG-SMS-01 is the only numbered error under MSG; the other MSG keys are
                    // success codes.
                    _englishList.Add("MSG-SMS-01", "Could not sent SMS.");
                    _englishList.Add("6.58. PayValidateDelegatePayment", "");
                    _englishList.Add("PAY-DGT-OK", "Delegation to the initiator is valid.");
                    _englishList.Add("PAY-DGT-01", "Invalid Payment-ID.");
                    _englishList.Add("6.59. PayValidateGetCheckoutPayment", "");
                    _englishList.Add("PAY-CHK-OK", "Your request was successful.");
                    _englishList.Add("PAY-CHK-01", "Invalid Payment-ID.");
                    // PAY-CHK-01 to -04 share the same invalid-ID text, as do PAY-VAL-01/-02 and
                    // PAY-VRY-01/-02 further down.
                    _englishList.Add("PAY-CHK-02", "Invalid Payment-ID.");
                    _englishList.Add("PAY-CHK-03", "Invalid Payment-ID.");
                    _englishList.Add("PAY-CHK-04", "Invalid Payment-ID.");
                    _englishList.Add("6.60. PayValidateNotifyPayment", "");
                    _englishList.Add("PAY-NFY-OK", "The notification was successful.");
                    // PAY-NFY-01 contains '[Payment]' and is therefore wrapped.
                    _englishList.Add("PAY-NFY-01", "No entry in [Payment] was found for PSP-ID.");
                    _englishList.Add("6.61. PayValidateValidatePayment", "");
                    _englishList.Add("PAY-VAL-OK", "The selected payment method is valid.");
                    _englishList.Add("PAY-VAL-01", "Invalid Payment-ID.");
                    _englishList.Add("PAY-VAL-02", "Invalid Payment-ID.");
                    // PAY-VAL-03 and PAY-VRY-03 share the new-registration text and are both
                    // returned directly.
                    _englishList.Add("PAY-VAL-03", "Incomplete information for a new customer registration.");
                    _englishList.Add("PAY-VAL-04", "The authorisation amount of exceeds the maximum allowable amount for MNO payments.");
                    _englishList.Add("6.62. PayValidateVerifyPayment", "");
                    _englishList.Add("PAY-VRY-OK", "The selected payment method is valid.");
                    _englishList.Add("PAY-VRY-01", "Invalid Payment-ID.");
                    _englishList.Add("PAY-VRY-02", "Invalid Payment-ID.");
                    _englishList.Add("PAY-VRY-03", "Incomplete information for a new customer registration.");
                    _englishList.Add("PAY-VRY-04", "Your prepay credit balance is insufficient for this payment. Please top up your credit balance or select a different payment method to process this payment. ");
                    // PAY-VRY-05 and -06 end in '!' and reappear word for word as WLT-VRY-04 and
                    // -05.
                    _englishList.Add("PAY-VRY-05", "Your payment method has been locked by our financial services provider!");
                    _englishList.Add("PAY-VRY-06", "Your customer account has been locked by our financial services provider!");
                    _englishList.Add("6.63. PymValidateActivatePaymethod", " ");
                    _englishList.Add("PYM-ACT-OK", "Enabled.");
                    _englishList.Add("PYM-ACT-01", "Invalid Paymethod-ID. ");
                    _englishList.Add("6.64. PymValidateBlockPaymethod", " ");
                    _englishList.Add("PYM-BLC-OK", "Locked.");
                    _englishList.Add("PYM-BLC-01", "Invalid Paymethod-ID. ");
                    _englishList.Add("6.65. PymValidateDisablePaymethod", "");
                    _englishList.Add("PYM-DIS-OK", "Disabled. ");
                    _englishList.Add("PYM-DIS-01", "Invalid Paymethod-ID. ");
                    _englishList.Add("6.66. PymValidateFavourPaymethod", "");
                    // PYM-FAV-OK has the same text as WLT-FAV-OK, and PYM-FAV-02 and -03 share the
                    // invalid-paymethod text.
                    _englishList.Add("PYM-FAV-OK", "This has been saved as the new preferred payment method.");
                    _englishList.Add("PYM-FAV-01", "Invalid Customer-ID.");
                    _englishList.Add("PYM-FAV-02", "Invalid Paymethod-ID. ");
                    _englishList.Add("PYM-FAV-03", "Invalid Paymethod-ID. ");
                    _englishList.Add("6.67. PymValidateGetPaymethod", "");
                    _englishList.Add("PYM-GET-OK", "Your request was successful.");
                    _englishList.Add("6.68. PymValidateResetPaymethod", " ");
                    _englishList.Add("PYM-RES-OK", "Reset. ");
                    _englishList.Add("PYM-RES-01", "Invalid Paymethod-ID. ");
                    _englishList.Add("6.69. RegValidateGetBank", "");
                    _englishList.Add("REG-BNK-OK", "Your request was successful.");
                    _englishList.Add("6.70. RegValidateGetBooking", "");
                    _englishList.Add("REG-BOK-OK", "Your request was successful.");
                    _englishList.Add("6.71. RegValidateGetInvoice", "");
                    _englishList.Add("REG-INV-OK", "Your request was successful.");
                    _englishList.Add("6.72. RegValidateGetLookup", "");
                    _englishList.Add("REG-LUP-OK", "Your request was successful.");
                    _englishList.Add("6.73. RegValidateGetParameter", "");
                    _englishList.Add("REG-PAR-OK", "Your request was successful.");
                    _englishList.Add("REG-PAR-01", "Invalid attribute. ");
                    _englishList.Add("6.74. RegValidateGetPartner", "");
                    _englishList.Add("REG-PTN-OK", "Your request was successful.");
                    _englishList.Add("6.75. RegValidateGetPost", "");
                    _englishList.Add("REG-PST-OK", "Your request was successful.");
                    _englishList.Add("6.76. RegValidateGetStart", " ");
                    _englishList.Add("REG-SRT-OK", "Your request was successful.");
                    _englishList.Add("REG-SRT-01", "Invalid User-ID.");
                    _englishList.Add("6.77. RegValidateGetTicket", "");
                    _englishList.Add("REG-TIC-OK", "Your request was successful.");
                    _englishList.Add("6.78. RegValidateGetTransaction", " ");
                    _englishList.Add("REG-TRX-OK", "Your request was successful.");
                    _englishList.Add("6.79. SesValidateGetSession", "");
                    _englishList.Add("SES-GET-OK", "Your request was successful.");
                    _englishList.Add("6.80. SesValidateTraceSession", "");
                    // SES-TRC-OK is one of the few success texts that differs from the generic
                    // request-successful sentence.
                    _englishList.Add("SES-TRC-OK", "Session node has been recorded.");
                    _englishList.Add("6.81. UsrValidateActivateUser", "");
                    _englishList.Add("USR-ACT-OK", "Enabled.");
                    _englishList.Add("USR-ACT-01", "Invalid User-ID.");
                    _englishList.Add("6.82. UsrValidateBlockUser", "");
                    _englishList.Add("USR-BLC-OK", "Locked.");
                    _englishList.Add("USR-BLC-01", "Invalid User-ID.");
                    _englishList.Add("6.83. UsrValidateChallengeTan", "");
                    _englishList.Add("USR-CTN-OK", "TAN successfully generated. ");
                    // USR-CTN-01 to -04 each have their own wording. None contains '[', so all are
                    // returned directly.
                    _englishList.Add("USR-CTN-01", "No valid mobile TAN procedure for User-ID is stored.");
                    _englishList.Add("USR-CTN-02", "No TAN generation possible for User-ID. ");
                    _englishList.Add("USR-CTN-03", "No valid TAN procedure for User-ID is stored. ");
                    _englishList.Add("USR-CTN-04", "Invalid User-ID.");
                    _englishList.Add("6.84. UsrValidateConfirmMobile", "");
                    _englishList.Add("USR-CMB-OK", "TAN successfully generated. ");
                    _englishList.Add("USR-CMB-01", "No TAN generation possible for mobile.");
                    _englishList.Add("6.85. UsrValidateDisableUser", " ");
                    _englishList.Add("USR-DIS-OK", "Disabled. ");
                    _englishList.Add("USR-DIS-01", "Invalid User-ID.");
                    _englishList.Add("6.86. UsrValidateGetUser", "");
                    _englishList.Add("USR-GET-OK", "Your request was successful.");
                    _englishList.Add("6.87. UsrValidateLoginUser", "");
                    _englishList.Add("USR-LIN-OK", "User logged in. ");
                    _englishList.Add("6.88. UsrValidateLogoutUser", "");
                    _englishList.Add("USR-LON-OK", "User logged out.");
                    _englishList.Add("USR-LON-01", "Invalid User-ID.");
                    _englishList.Add("6.89. UsrValidateResetPassword", "");
                    // USR-RPW-01 to -04 share one text. The success text asks the user to check
                    // their inbox, but this class only returns it and sends nothing.
                    _englishList.Add("USR-RPW-OK", "The password has been reset. Please check your inbox and spam folder if necessary.");
                    _englishList.Add("USR-RPW-01", "The password could not be reset. If you have any questions, please contact our Customer Care & Services.");
                    _englishList.Add("USR-RPW-02", "The password could not be reset. If you have any questions, please contact our Customer Care & Services.");
                    _englishList.Add("USR-RPW-03", "The password could not be reset. If you have any questions, please contact our Customer Care & Services.");
                    _englishList.Add("USR-RPW-04", "The password could not be reset. If you have any questions, please contact our Customer Care & Services.");
                    _englishList.Add("6.90. UsrValidateResetUser", "");
                    _englishList.Add("USR-RES-OK", "Reset. ");
                    _englishList.Add("USR-RES-01", "Invalid User-ID.");
                    _englishList.Add("6.91. UsrValidateSetPassword", " ");
                    // USR-SPW-NW and -MD are success keys with two-letter suffixes; USR-SPW-01 and
                    // -02 are the errors of the same group.
                    _englishList.Add("USR-SPW-NW", "Your password has been created.");
                    _englishList.Add("USR-SPW-MD", "Your password has been changed.");
                    // USR-SPW-01 and -02 are longer error texts with instructions. They contain no
                    // '[' and are shown directly.
                    _englishList.Add("USR-SPW-01", "The link to create a password has expired. Please reset your password once again and create a new one as soon as possible.");
                    _englishList.Add("USR-SPW-02", "Invalid link. Please check the URL you have entered into your browser, or reset your password once again and create a new one as soon as possible.");
                    _englishList.Add("6.92. UsrValidateSetUser", "");
                    _englishList.Add("USR-SET-OK", "User data has been stored.");
                    _englishList.Add("6.93. VhcValidateActivateVehicle", "");
                    _englishList.Add("VHC-ACT-OK", "Enabled.");
                    _englishList.Add("VHC-ACT-01", "Invalid Vehicle-ID.");
                    _englishList.Add("6.94. VhcValidateBlockVehicle", "");
                    _englishList.Add("VHC-BLC-OK", "Locked.");
                    _englishList.Add("VHC-BLC-01", "Invalid Vehicle-ID.");
                    _englishList.Add("6.95. VhcValidateDisableVehicle", " ");
                    // VHC-DIS-OK has its own wording instead of the shared 'Disabled. ' status
                    // text used by the other disable keys.
                    _englishList.Add("VHC-DIS-OK", "The vehicle has been disabled. ");
                    _englishList.Add("VHC-DIS-01", "Invalid Vehicle-ID.");
                    _englishList.Add("6.96. VhcValidateGetVehicle", "");
                    _englishList.Add("VHC-GET-OK", "Your request was successful.");
                    _englishList.Add("6.97. VhcValidateGetVehicleObuorder", "");
                    _englishList.Add("VHC-GOO-OK", "Your request was successful.");
                    _englishList.Add("6.98. VhcValidateResetVehicle", "");
                    _englishList.Add("VHC-RES-OK", "Reset. ");
                    _englishList.Add("VHC-RES-01", "Invalid Vehicle-ID.");
                    _englishList.Add("6.99. VhcValidateSetVehicle", "");
                    _englishList.Add("VHC-SET-OK", "Vehicle data has been stored.");
                    _englishList.Add("6.100. VhcValidateSetVehicleObuorder", "");
                    _englishList.Add("VHC-SOO-OK", "OBU order has been stored.");
                    _englishList.Add("6.101. WltValidateCheckoutCustomer", " ");
                    // Ends with an ellipsis character and an escaped U+200B zero-width space. The
                    // space is invisible when displayed but is part of the string, so any length
                    // check or equality test against a typed literal has to include it.
                    _englishList.Add("WLT-COC-OK", "You are being redirected to LogPay Financial Services GmbH…\u200B");
                    _englishList.Add("WLT-COC-01", "The service has not been enabled for B2B merchants. ");
                    _englishList.Add("6.102. WltValidateCheckoutPayment", "");
                    _englishList.Add("WLT-COP-OK", "You are being redirected to LogPay Financial Services GmbH…\u200B");
                    // WLT-COP-01 has the same text as PAY-VAL-04, so the two codes produce
                    // identical output.
                    _englishList.Add("WLT-COP-01", "The authorisation amount of exceeds the maximum allowable amount for MNO payments.");
                    _englishList.Add("6.103. WltValidateConfirmCustomer", "");
                    _englishList.Add("WLT-CNC-OK", "Your payment method has been confirmed. ");
                    _englishList.Add("WLT-CNC-01", "Invalid Customer-ID.");
                    _englishList.Add("WLT-CNC-02", "No favoured payment type for Customer-ID $ {value}. ");
                    _englishList.Add("6.104. WltValidateConfirmPayment", "");
                    _englishList.Add("WLT-CNP-OK", "Your payment order has been confirmed.");
                    // WLT-CNP-03 and -05 contain brackets and are wrapped. WLT-CNP-04 is plain and
                    // is returned directly.
                    _englishList.Add("WLT-CNP-01", "Payment-ID has been already confirmed.");
                    _englishList.Add("WLT-CNP-02", "Unverified Payment-ID.");
                    _englishList.Add("WLT-CNP-03", "A reservation for Payment-ID exists: the field [Payment::purchase] must not be blank.");
                    _englishList.Add("WLT-CNP-04", "A reservation for Payment-ID exists: the reservation and purchase merchants do not match.");
                    _englishList.Add("WLT-CNP-05", "A reservation for Payment-ID exists: the [accounting] values must match. ");
                    // WLT-CNP-06 to -11 differ only in the reservation period they name. None is
                    // bracketed.
                    _englishList.Add("WLT-CNP-06", "A reservation for Payment-ID exists: the maximum reservation period of 1 hour has expired. ");
                    _englishList.Add("WLT-CNP-07", "A reservation for Payment-ID exists: the maximum reservation period of 1 day has expired.");
                    _englishList.Add("WLT-CNP-08", "A reservation for Payment-ID exists: the maximum reservation period of 3 days has expired. ");
                    _englishList.Add("WLT-CNP-09", "A reservation for Payment-ID exists: the maximum reservation period of 1 week has expired. ");
                    _englishList.Add("WLT-CNP-10", "A reservation for Payment-ID exists: the maximum reservation period of 2 weeks has expired.");
                    _englishList.Add("WLT-CNP-11", "A reservation for Payment-ID exists: the maximum reservation period of 1 month has expired.");
                    _englishList.Add("WLT-CNP-12", "Invalid Payment-ID.");
                    // No section key appears in both tables, because only the German ones start
                    // with '//'. A section key passed as errorCode therefore finds an entry in at
                    // most one language.
                    _englishList.Add("6.105. WltValidateDisablePaymethod", " ");
                    _englishList.Add("WLT-DIS-OK", "This payment method has been disabled.");
                    _englishList.Add("WLT-DIS-01", "Invalid Customer-ID.");
                    _englishList.Add("WLT-DIS-02", "Invalid Paymethod-ID. ");
                    _englishList.Add("WLT-DIS-03", "Invalid Paymethod-ID. ");
                    // WLT-DIS-04 is the only WLT-DIS error with distinct wording; -02 and -03
                    // share the invalid Paymethod-ID text.
                    _englishList.Add("WLT-DIS-04", "The favorite payment method can not be disabled. ");
                    _englishList.Add("6.106. WltValidateFavourPaymethod", "");
                    _englishList.Add("WLT-FAV-OK", "This has been saved as the new preferred payment method.");
                    _englishList.Add("WLT-FAV-01", "Invalid Customer-ID.");
                    _englishList.Add("WLT-FAV-02", "Invalid Paymethod-ID. ");
                    _englishList.Add("WLT-FAV-03", "Invalid Paymethod-ID. ");
                    _englishList.Add("WLT-FAV-04", "Invalid Paymethod-ID. ");
                    _englishList.Add("6.107. WltValidateGetBooking", " ");
                    _englishList.Add("WLT-BOK-OK", "Your request was successful.");
                    _englishList.Add("WLT-BOK-01", "Invalid Customer-ID.");
                    _englishList.Add("WLT-BOK-02", "Invalid Customer-ID.");
                    _englishList.Add("6.108. WltValidateGetCustomer", "");
                    _englishList.Add("WLT-GET-OK", "Your request was successful.");
                    _englishList.Add("WLT-GET-01", "Invalid Device-ID. ");
                    _englishList.Add("WLT-GET-02", "Blocked Device-ID. ");
                    _englishList.Add("WLT-GET-03", "Invalid Customer-ID.");
                    // WLT-GET-04 and -05 are plain sentences returned as written, each ending in a
                    // space.
                    _englishList.Add("WLT-GET-04", "The key figures for Customer-ID can not be determined. ");
                    _englishList.Add("WLT-GET-05", "The favorite payment method for Customer-ID can not be determined. ");
                    _englishList.Add("WLT-GET-06", "Your customer has been rejected.");
                    _englishList.Add("6.109. WltValidateGetCustomerId", " ");
                    _englishList.Add("WLT-GID-OK", "Your request was successful.");
                    _englishList.Add("WLT-GID-01", "Blocked Device-ID. ");
                    _englishList.Add("WLT-GID-02", "Invalid Customer-ID.");
                    _englishList.Add("6.110. WltValidateReversePayment", "");
                    _englishList.Add("WLT-RVP-OK", "The payment was successfully assigned to reverse.");
                    _englishList.Add("WLT-RVP-01", "Invalid Payment-ID.");
                    // The keys jump from WLT-RVP-01 to WLT-RVP-03. A WLT-RVP-02 code matches
                    // nothing and is shown as the provider-error sentence with the code appended.
                    _englishList.Add("WLT-RVP-03", "The reverse amount must not be negative.");
                    _englishList.Add("WLT-RVP-04", "The reverse amount must not be larger than the original payment amount.");
                    _englishList.Add("WLT-RVP-05", "The sum of the partial reversal amounts may not be larger than the original payment amount.");
                    _englishList.Add("WLT-RVP-06", "The PSP-Transaction-ID does not match the id of the original payment amount.");
                    _englishList.Add("WLT-RVP-07", "Invalid Payment-ID.");
                    _englishList.Add("6.111. WltValidateSetCustomer", "");
                    _englishList.Add("WLT-SET-OK", "Your customer data has been stored at LogPay Financial Services GmbH. ");
                    _englishList.Add("6.112. WltValidateValidateBankdetails", " ");
                    _englishList.Add("WLT-VAB-OK", "The bank account is valid.");
                    _englishList.Add("6.113. WltValidateValidateCreditcard", "");
                    _englishList.Add("WLT-VAC-OK", "The credit card is valid.");
                    // WLT-VRY-RV and -PC are success keys. WLT-VRY-03 is the only bracketed entry
                    // of this group, and its text lists several wallet types inside one bracket
                    // pair.
                    _englishList.Add("6.114. WltValidateVerifyPayment", " ");
                    _englishList.Add("WLT-VRY-RV", "Your reservation request has been verified.");
                    _englishList.Add("WLT-VRY-PC", "Your payment order has been verified.");
                    _englishList.Add("WLT-VRY-01", "Invalid Device-ID. ");
                    _englishList.Add("WLT-VRY-02", "Blocked Device-ID. ");
                    _englishList.Add("WLT-VRY-03", "If [VerifyPayment::wallet::type=PASSCC, PAYDIR, GIRPAY, SOFUEB, PAYPAL, MNOINV, GOOGLE], then the fields [VerifyPayment::url_to_initiator, ::url_to_cancel] must not be blank. ");
                    _englishList.Add("WLT-VRY-04", "Your payment method has been locked by our financial services provider!");
                    _englishList.Add("WLT-VRY-05", "Your customer account has been locked by our financial services provider!");
                    // WLT-VRY-06 and -07 are returned as plain sentences. This class only returns
                    // them and applies no limit itself.
                    _englishList.Add("WLT-VRY-06", "Payment amount exceeds permissible risk limit for direct debit payments. ");
                    _englishList.Add("WLT-VRY-07", "Payment amount exceeds permissible risk limit for creditcard payments.");
                    _englishList.Add("WLT-VRY-08", "Your payment has been rejected.");
                }

                // Returns the cached instance on every call after the first. The property is
                // private, so only this class can reach the live dictionary.
                return _englishList;
            }
        }

        /// <summary>
        /// German counterpart of EnglishList, built lazily in the same way on first read. Its
        /// section keys all begin with '//', and it has no key for the first section. The same Add
        /// uniqueness rule applies: a repeated key would throw ArgumentException out of this
        /// getter.
        /// </summary>
        private static Dictionary<string, string> GermanList
        {
            get
            {
                // Lazy fill, as for the English table. German lookups never build the English
                // table, and English lookups never build this one.
                if (_germanList == null)
                {
                    // Assigned before filling. A throw from any Add below would leave a partly
                    // filled table, which later reads would return without retrying.
                    _germanList = new Dictionary<string, string>();
                    // The German entries begin without a preceding section key. COM-ACC-01 ends
                    // with two trailing spaces, which reach the caller untrimmed.
                    _germanList.Add("COM-ACC-01", "Ihr LogPay Account ist nur für das-Portal zugelassen.  ");
                    _germanList.Add("COM-ACC-02", "Ihre hinterlegte Zahlart ist nicht aktiviert. Kontaktieren Sie bitte Ihren Key-Account Manager oder unseren Customer Care & Services.");
                    _germanList.Add("COM-ACC-03", "Es ist keine Zahlart hinterlegt. Kontaktieren Sie bitte Ihren Key-Account Manager oder unseren Customer Care & Services. ");
                    _germanList.Add("COM-ACC-04", "Ihr LogPay Account ist noch nicht von uns aktiviert worden. Die Bearbeitung Ihres Antrages läuft noch. Bei Rückfragen kontaktieren Sie bitte Ihren Key-Account Manager oder unseren Customer Care & Services.");
                    _germanList.Add("COM-ACC-05", "Ihr LogPay Account ist gesperrt. Bei Rückfragen kontaktieren Sie bitte Ihren Key-Account Manager oder unseren Customer Care & Services. ");
                    _germanList.Add("COM-ACC-06", "Ihr LogPay Account ist deaktiviert. Bei Rückfragen kontaktieren Sie bitte Ihren Key-Account Manager oder unseren Customer Care & Services. ");
                    _germanList.Add("COM-ACC-07", "Kennwort ist ungültig.");
                    _germanList.Add("COM-ACC-08", "Zur Anmeldung ist eine LogPay Card Nummer erforderlich.");
                    _germanList.Add("COM-ACC-09", "Bitte geben Sie das Gültigkeitsdatum ein.  ");
                    // COM-ACC-10 to -14 share one text here too, matching the English grouping.
                    _germanList.Add("COM-ACC-10", "LogPay Card ist ungültig.");
                    _germanList.Add("COM-ACC-11", "LogPay Card ist ungültig.");
                    _germanList.Add("COM-ACC-12", "LogPay Card ist ungültig.");
                    _germanList.Add("COM-ACC-13", "LogPay Card ist ungültig.");
                    _germanList.Add("COM-ACC-14", "LogPay Card ist ungültig.");
                    _germanList.Add("COM-ACC-15", "Benutzer ist ungültig.");
                    // German section keys begin with '//' and hold an empty string, one space or
                    // two spaces. Passed as errorCode, one of these returns that whitespace
                    // unchanged, since it contains no '['.
                    _germanList.Add("//6.2. ComValidateArticle", " ");
                    _germanList.Add("COM-ART-01", "Die Prüfsumme ist ungültig.");
                    _germanList.Add("COM-ART-02", "Die Prüfsumme ist ungültig.");
                    _germanList.Add("COM-ART-03", "Die Menge muss größer 0 sein.  ");
                    _germanList.Add("//6.3. ComValidateBankdetails", "");
                    _germanList.Add("COM-BDT-01", "Der Kontoinhaber enthält ungültige Zeichen.");
                    // Values in this table often end in trailing spaces: one here, and two at
                    // COM-BDT-05 to -07. GetErrorMessage returns them as stored, so any comparison
                    // against these texts has to allow for the whitespace.
                    _germanList.Add("COM-BDT-02", "Der IBAN ist im Format ungültig. Muss mind. 15 und darf max. 34 Zeichen lang sein und muss mit zwei Buchstaben beginnen. ");
                    _germanList.Add("COM-BDT-03", "Der IBAN entpricht nicht der Zeichenlänge des jeweiligen SEPA-Teilnehmerlandes.");
                    _germanList.Add("COM-BDT-04", "Der IBAN hat eine ungültige Prüfziffer. ");
                    _germanList.Add("COM-BDT-05", "Der BIC konnte bei einer deutschen Bankverbindung (DE-IBAN) nicht ermittelt werden.  ");
                    _germanList.Add("COM-BDT-06", "Der BIC ist bei einer nicht-deutschen Bankverbindung (NON-DE-IBAN) zwingend erforderlich.  ");
                    _germanList.Add("COM-BDT-07", "Der BIC ist im Format ungültig. Muss genau 8 oder 11 Zeichen lang sein.  ");
                    _germanList.Add("COM-BDT-08", "Die Ländercodes von BIC und IBAN stimmen nicht überein.");
                    _germanList.Add("COM-BDT-09", "Der BIC ist unzulässig. Keine Bank hinterlegt.");
                    _germanList.Add("COM-BDT-10", "SEPA Credit Transfer wird von der Bank nicht unterstützt. ");
                    _germanList.Add("COM-BDT-11", "SEPA Lastschrift mit B2B-Mandat wird von der Bank nicht unterstützt.  ");
                    _germanList.Add("COM-BDT-12", "SEPA Lastschrift mit B2C-CORE-Mandat wird von der Bank nicht unterstützt.");
                    _germanList.Add("//6.4. ComValidateCard", " ");
                    _germanList.Add("COM-CRD-01", "Die Card-ID ist ungültig.");
                    _germanList.Add("COM-CRD-02", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("COM-CRD-03", "Das Gültigkeitsdatum ist im Format ungültig.  ");
                    _germanList.Add("COM-CRD-04", "Mindestens eine Akzeptanz (Tanken, Maut, E-Payment) muss aktiviert sein. ");
                    // The German limit texts vary in trailing whitespace from entry to entry
                    // (none, one or two spaces). None contains '[', so all are returned directly.
                    _germanList.Add("COM-CRD-05", "Das Tanken-Tageslimit darf die Höchstgrenze von EUR nicht übersteigen.");
                    _germanList.Add("COM-CRD-06", "Das Tanken-Wochenlimit darf die Höchstgrenze von EUR nicht übersteigen.  ");
                    _germanList.Add("COM-CRD-07", "Das Tanken-Monatslimit darf die Höchstgrenze von EUR nicht übersteigen.  ");
                    _germanList.Add("COM-CRD-08", "Das Maut-Tageslimit darf die Höchstgrenze von EUR nicht übersteigen.  ");
                    _germanList.Add("COM-CRD-09", "Das Maut-Wochenlimit darf die Höchstgrenze von EUR nicht übersteigen. ");
                    _germanList.Add("COM-CRD-10", "Das Maut-Monatslimit darf die Höchstgrenze von EUR nicht übersteigen. ");
                    _germanList.Add("COM-CRD-11", "Das E-Payment-Tageslimit darf die Höchstgrenze von EUR nicht übersteigen.");
                    _germanList.Add("COM-CRD-12", "Das E-Payment-Wochenlimit darf die Höchstgrenze von EUR nicht übersteigen.  ");
                    _germanList.Add("COM-CRD-13", "Das E-Payment-Monatslimit darf die Höchstgrenze von EUR nicht übersteigen.  ");
                    _germanList.Add("//6.5. ComValidateCreditcard", " ");
                    // As in English, COM-CCD-01 and -02 contain '[' and are wrapped, here with the
                    // German apology sentence and the German quoting prefix.
                    _germanList.Add("COM-CCD-01", "Es dürfen nicht beide Werte [Creditcard::pan] und [Creditcard::crn] leer sein. ");
                    _germanList.Add("COM-CCD-02", "Es dürfen nicht beide Werte [Creditcard::pan] und [Creditcard::crn] gemeldet werden. ");
                    _germanList.Add("COM-CCD-03", "Die Kartenbezeichnung enthält ungültige Zeichen. ");
                    _germanList.Add("COM-CCD-04", "Die Kartennummer ist im Format ungültig. Für American Express sind 15, für Mastercard und VISA genau 16 Zeichen zulässig.");
                    _germanList.Add("COM-CCD-05", "Die Kartennummer hat eine ungültige Prüfziffer.  ");
                    _germanList.Add("COM-CCD-06", "Das Gültigkeitsdatum ist im Format ungültig.  ");
                    _germanList.Add("COM-CCD-07", "Das Gültigkeitsdatum ist abgelaufen. ");
                    _germanList.Add("COM-CCD-08", "Der Sicherheitscode (CAVV) ist im Format ungültig. Bei American Express finden Sie ihn auf der Vorderseite mit 4 Ziffern. Bei Mastercard und VISA finden Sie ihn auf der Rückseite mit 3 Ziffern.");
                    _germanList.Add("COM-CCD-09", "Für die Kreditkarte konnte keine Kartenersatznummer ermittelt werden. ");
                    _germanList.Add("COM-CCD-10", "Für die Kreditkartenautorisierung sind nur EURO-Zahlungen zulässig.");
                    _germanList.Add("COM-CCD-11", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    _germanList.Add("COM-CCD-12", "Die Bezahlung mit 3-D Secure Autorisierung ist nicht möglich.");
                    _germanList.Add("COM-CCD-13", "Die Kreditkarte ist nicht autorisiert.  ");
                    _germanList.Add("//6.//6. ComValidateCustomer", " ");
                    _germanList.Add("COM-CST-01", "Die Customer-ID ist ungültig.  ");
                    // Most COM-CST texts here contain '[', and the split between bracketed and
                    // plain entries matches the English group. COM-CST-04, -05 and -08 use a plain
                    // hyphen where the English texts have an en dash.
                    _germanList.Add("COM-CST-02", "Wenn [Customer::type=PRIVATE], dann darf [Customer::person] nicht leer sein.");
                    _germanList.Add("COM-CST-03", "Wenn [Customer::type=COMPANY], dann dürfen [Customer::person, ::company] nicht leer sein.  ");
                    _germanList.Add("COM-CST-04", "Kunde darf nicht von Externen zurückgesetzt werden - nur von LogPay.  ");
                    _germanList.Add("COM-CST-05", "Kunde darf nicht von Externen gesperrt werden - nur von LogPay. ");
                    _germanList.Add("COM-CST-06", "Wenn [Customer::is_account=Y], dann darf [Customer::user_id] nicht leer sein.  ");
                    _germanList.Add("COM-CST-07", "Das Feld [Customer::ref_id_mrc] darf bei externen Clients nicht leer sein.  ");
                    _germanList.Add("COM-CST-08", "Kunde darf nicht von Externen entsperrt werden - nur von LogPay.");
                    _germanList.Add("COM-CST-09", "Ihr LogPay Account ist deaktiviert. Zur Änderung Ihrer Daten ist eine Aktivierung erforderlich.  ");
                    _germanList.Add("COM-CST-10", "Kunde ist noch nicht bei LogPay registriert, dann darf [Customer::type] nicht leer sein.");
                    _germanList.Add("COM-CST-11", "Kunde ist noch nicht bei LogPay registriert, dann dürfen [Customer::user_id, ::is_account, ::contact, ::person, ::address_residence, ::paymethod] nicht leer oder unvollständig sein bei einem neuen Privatkunden (B2C) von einem internen Client.  ");
                    _germanList.Add("COM-CST-12", "Kunde ist noch nicht bei LogPay registriert, dann dürfen [Customer::user_id, ::is_account, ::contact, ::person, ::company, ::address_residence] nicht leer oder unvollständig sein bei einem neuen Firmenkunden (B2B) von einem internen Client. ");
                    _germanList.Add("COM-CST-13", "Kunde ist noch nicht bei LogPay registriert, dann dürfen [Customer::user_id, ::is_account, ::contact, ::person, ::address_residence] nicht leer oder unvollständig sein bei einem neuen Privatkunden (B2C) von einem externen Client.");
                    _germanList.Add("COM-CST-14", "Kunde ist noch nicht bei LogPay registriert, dann dürfen [Customer::user_id, ::is_account, ::contact, ::person, ::company, ::address_residence] nicht leer oder unvollständig sein bei einem neuen Firmenkunden (B2B) von einem externen Client. ");
                    _germanList.Add("COM-CST-15", "Für die gewählte Zahlungsmethode müssen Sie mindestens Jahre alt sein.");
                    _germanList.Add("COM-CST-16", "Das Feld [Customer::person::birth] darf bei einem Privatkunden (B2C) für eine neue Zahlart im Formular [Customer::paymethod] nicht leer sein. ");
                    _germanList.Add("COM-CST-17", "Das Feld [Customer::user_id] kann zur bestehenden Customer-ID nicht mehr verändert werden. ");
                    _germanList.Add("COM-CST-18", "Die Felder [Customer::master_id, ::ref_id_gep, ::ref_id_deb, ::acc_balance_time, ::acc_balance_value] sind gesperrt und können nicht verändert werden. ");
                    _germanList.Add("COM-CST-19", "Ihr Kundenantrag wurde abgelehnt.");
                    // This section key stores two spaces, where the matching English key stores a
                    // single space.
                    _germanList.Add("//6.7. ComValidateDevice", "  ");
                    _germanList.Add("COM-DVE-01", "Ihr Gerät ist für Zahlungen gesperrt.");
                    _germanList.Add("//6.8. ComValidateHead", " ");
                    _germanList.Add("COM-HAD-01", "Zugang verweigert für Service-ID. ");
                    _germanList.Add("COM-HAD-02", "Die Service-ID ist nicht aktiviert.  ");
                    _germanList.Add("COM-HAD-03", "Die Client-ID ist nicht aktiviert.");
                    _germanList.Add("COM-HAD-04", "Der Wert von [Head::req_client_sign] ist ungültig.  ");
                    _germanList.Add("COM-HAD-05", "Zugang verweigert für Merchant-ID.");
                    _germanList.Add("COM-HAD-06", "Die Merchant-ID ist nicht aktiviert. ");
                    _germanList.Add("COM-HAD-07", "Die Merchant-ID ist ungültig.  ");
                    // COM-HAD-08 and -12 start with a bracket, so the wrapped output puts the
                    // apology in front of them, as in English.
                    _germanList.Add("COM-HAD-08", "[Head::req_merchant_id] darf nicht leer sein. ");
                    _germanList.Add("COM-HAD-09", "Zugang verweigert für Agent-ID.");
                    _germanList.Add("COM-HAD-10", "Die Agent-ID ist nicht aktiviert. ");
                    _germanList.Add("COM-HAD-11", "Die Agent-ID ist ungültig.  ");
                    _germanList.Add("COM-HAD-12", "[Head::req_agent_id] darf nicht leer sein. ");
                    _germanList.Add("COM-HAD-13", "Die User-ID ist ungültig.");
                    _germanList.Add("COM-HAD-14", "Die Client-ID ist ungültig. ");
                    _germanList.Add("COM-HAD-15", "Die Request-ID ist schon vergeben.");
                    _germanList.Add("COM-HAD-16", "Ihr TAN-Verfahren wurde wegen falscher Eingaben gesperrt. ");
                    _germanList.Add("COM-HAD-17", "Die eingegebene TAN ist ungültig. ");
                    _germanList.Add("//6.9. ComValidateLimit", "");
                    _germanList.Add("COM-LIM-01", "Ihr Limit reicht zur Zahlungsabwicklung nicht aus. Bitte wählen Sie eine andere Zahlart oder kontaktieren Sie uns zur Anpassung Ihres Limits. ");
                    _germanList.Add("//6.10. ComValidateLunchPlan", " ");
                    _germanList.Add("COM-LUP-01", "Die LunchPlan-ID ist ungültig. ");
                    _germanList.Add("//6.11. ComValidateLunchVoting", "  ");
                    _germanList.Add("COM-LUV-01", "Die LunchPlan-ID ist ungültig. ");
                    _germanList.Add("//6.12. ComValidateMerchant", "  ");
                    _germanList.Add("COM-MRC-01", "Die Merchant-ID ist ungültig.  ");
                    _germanList.Add("//6.13. ComValidateObuorder", "  ");
                    _germanList.Add("COM-OBU-01", "Die OBU-Order-ID ist ungültig. ");
                    _germanList.Add("COM-OBU-02", "Die Vehicle-ID ist ungültig.");
                    _germanList.Add("//6.14. ComValidatePayment", "");
                    _germanList.Add("COM-PAY-01", "Wenn [Payment::type=RSV], dann darf [Payment::reservation] nicht leer sein. ");
                    _germanList.Add("COM-PAY-02", "Wenn [Payment::type=PUR], dann darf [Payment::purchase] nicht leer sein. ");
                    _germanList.Add("COM-PAY-03", "Es dürfen nicht beide Formulare [Payment::reservation] und [Payment::purchase] gemeldet werden.  ");
                    // COM-PAY-04 and the similar 'not enabled for this merchant' texts
                    // (COM-PYM-13, -14 and COM-WLT-17 to -19) are plain sentences returned
                    // directly.
                    _germanList.Add("COM-PAY-04", "Reservierungen sind für den Händler derzeit nicht freigeschaltet. Freigabe ist zwischen Händler und LogPay zu klären. ");
                    _germanList.Add("//6.15. ComValidatePaymethod", " ");
                    _germanList.Add("COM-PYM-01", "Wenn [Paymethod::type=POSTDD], dann darf [Paymethod::directdebit] nicht leer sein.");
                    _germanList.Add("COM-PYM-02", "Wenn [Paymethod::type=POSTCC], dann darf [Paymethod::creditcard] nicht leer sein. ");
                    _germanList.Add("COM-PYM-03", "Wenn [Paymethod::type=PREPAY], dann müssen [Paymethod::directdebit, ::creditcard] leer sein.  ");
                    _germanList.Add("COM-PYM-04", "Die Zahlart darf vom Händler nicht zurückgesetzt werden - nur von LogPay.");
                    _germanList.Add("COM-PYM-05", "Die Zahlart darf vom Händler nicht gesperrt werden - nur von LogPay.  ");
                    _germanList.Add("COM-PYM-06", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("COM-PYM-07", "Ihre Zahlart ist zurückgesetzt. Zur Änderung Ihrer Daten ist eine Aktivierung erforderlich.");
                    _germanList.Add("COM-PYM-08", "Ihre Zahlart ist gesperrt. Zur Änderung Ihrer Daten ist eine Aktivierung erforderlich.  ");
                    _germanList.Add("COM-PYM-09", "Ihre Zahlart ist deaktiviert. Zur Änderung Ihrer Daten ist eine Aktivierung erforderlich.  ");
                    // COM-PYM-10 and -11 are bracketed and wrapped, like the English entries at
                    // the same keys.
                    _germanList.Add("COM-PYM-10", "Zur bestehenden Zahlart ist das Feld [Customer::paymethod::type] gesperrt. Änderung wird verweigert. Bitte erfassen Sie eine neue Zahlart. ");
                    _germanList.Add("COM-PYM-11", "Zur bestehenden Zahlart ist das Feld [Customer::paymethod::creditcard::issuer] gesperrt. Änderung wird verweigert. Bitte erfassen Sie eine neue Zahlart.  ");
                    _germanList.Add("COM-PYM-12", "Das Feld [Customer::paymethod::type] darf nicht leer sein bei einer neuen Zahlart.");
                    _germanList.Add("COM-PYM-13", "Der Zahlart-Typ ist für den Händler derzeit nicht freigeschaltet. Freigabe ist zwischen Händler und LogPay zu klären. ");
                    _germanList.Add("COM-PYM-14", "Der Kreditkarten-Typ ist für den Händler derzeit nicht freigeschaltet. Freigabe ist zwischen Händler und LogPay zu klären.  ");
                    _germanList.Add("COM-PYM-15", "Wenn [Paymethod::type=POSTCC], dann dürfen die Felder [Paymethod::url_to_initiator, ::url_to_cancel] nicht leer sein. ");
                    _germanList.Add("//6.1//6. ComValidatePerson", "  ");
                    _germanList.Add("COM-PRS-01", "Ihr Geburtsdatum liegt außerhalb der zulässigen Altersbegrenzung.  ");
                    _germanList.Add("COM-PRS-02", "Ihr Geburtsdatum liegt außerhalb der zulässigen Altersbegrenzung.  ");
                    _germanList.Add("//6.17. ComValidatePrepay", " ");
                    _germanList.Add("COM-PPY-01", "Die User-ID ist ungültig.");
                    _germanList.Add("COM-PPY-02", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("COM-PPY-03", "Ihre Einzahlung muss mindestens betragen.  ");
                    _germanList.Add("COM-PPY-04", "Ihre Einzahlung darf höchstens betragen.");
                    // COM-PPY-05 and -06 contain brackets and are wrapped; -07 to -09 are plain.
                    _germanList.Add("COM-PPY-05", "Wenn [Prepay::wallet] nicht befüllt ist, dann müssen die Felder [Prepay::url_to_initiator, ::url_to_cancel] leer sein.");
                    _germanList.Add("COM-PPY-06", "Wenn [Prepay::wallet] befüllt ist, dann dürfen die Felder [Prepay::url_to_initiator, ::url_to_cancel] nicht leer sein.");
                    _germanList.Add("COM-PPY-07", "Gewählter Zahlungsdienst ist zum Aufladen nicht zugelassen.  ");
                    _germanList.Add("COM-PPY-08", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    // COM-PPY-09 here is shorter than its English counterpart and has no trailing
                    // space. The two tables are maintained separately, so wording and whitespace
                    // can differ per code.
                    _germanList.Add("COM-PPY-09", "Ihr Prepay-Guthaben reicht zur Bezahlung nicht aus. Bitte laden Sie Ihr Guthaben auf oder wählen Sie eine andere Zahlart.");
                    _germanList.Add("//6.18. ComValidatePspEPSPAY", " ");
                    // The IBAN-based service groups, 6.18 to 6.23, repeat the same German
                    // sentences for format, validity and bank lookup. Only the service name and
                    // the country rule change between groups.
                    _germanList.Add("COM-EPS-01", "Der IBAN hat ein ungültiges Format.  ");
                    _germanList.Add("COM-EPS-02", "Für eps-Überweisung sind nur österreichische Bankverbindungen zugelassen.");
                    _germanList.Add("COM-EPS-03", "Der IBAN ist ungültig.");
                    _germanList.Add("COM-EPS-04", "Die Bank konnte aus Ihrem IBAN nicht ermittelt werden. ");
                    _germanList.Add("COM-EPS-05", "Für eps-Überweisung sind nur EURO-Zahlungen zulässig.  ");
                    _germanList.Add("COM-EPS-06", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    _germanList.Add("COM-EPS-07", "Der Autorisierungsbetrag muss das Mindestlimit erfüllen.  ");
                    _germanList.Add("COM-EPS-08", "Über eps-Überweisung gestatten wir nur Überweisungen, keine Lastschrifteinzüge.");
                    _germanList.Add("COM-EPS-09", "Die Autorisierung mit eps-Überweisung ist nicht möglich.  ");
                    _germanList.Add("COM-EPS-10", "Die Bezahlung mit eps-Überweisung ist nicht möglich.");
                    _germanList.Add("//6.19. ComValidatePspGIRPAY", " ");
                    _germanList.Add("COM-GPY-01", "Der IBAN hat ein ungültiges Format.  ");
                    _germanList.Add("COM-GPY-02", "Für Giropay sind nur deutsche Bankverbindungen zugelassen.");
                    _germanList.Add("COM-GPY-03", "Der IBAN ist ungültig.");
                    _germanList.Add("COM-GPY-04", "Die Bank konnte aus Ihrem IBAN nicht ermittelt werden. ");
                    _germanList.Add("COM-GPY-05", "Für Giropay sind nur EURO-Zahlungen zulässig. ");
                    _germanList.Add("COM-GPY-06", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    _germanList.Add("COM-GPY-07", "Der Autorisierungsbetrag muss das Mindestlimit erfüllen.  ");
                    _germanList.Add("COM-GPY-08", "Über Giropay gestatten wir nur Überweisungen, keine Lastschrifteinzüge.  ");
                    _germanList.Add("COM-GPY-09", "Die Autorisierung mit Giropay ist nicht möglich. ");
                    _germanList.Add("COM-GPY-10", "Die Bezahlung mit Giropay ist nicht möglich.  ");
                    // COM-MNO-01 and -06 share a text here as well.
                    _germanList.Add("//6.20. ComValidatePspMNOINV", " ");
                    _germanList.Add("COM-MNO-01", "Die Autorisierung mit Mobilfunkabrechnung ist nicht möglich. ");
                    _germanList.Add("COM-MNO-02", "Für Mobilfunkabrechnung sind nur EURO-Zahlungen zulässig. ");
                    _germanList.Add("COM-MNO-03", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    _germanList.Add("COM-MNO-04", "Der Autorisierungsbetrag muss das Mindestlimit erfüllen.  ");
                    _germanList.Add("COM-MNO-05", "Über Mobilfunkabrechnung gestatten wir nur Überweisungen, keine Lastschrifteinzüge.  ");
                    _germanList.Add("COM-MNO-06", "Die Autorisierung mit Mobilfunkabrechnung ist nicht möglich. ");
                    _germanList.Add("COM-MNO-07", "Die Bezahlung mit Mobilfunkabrechnung ist nicht möglich.  ");
                    _germanList.Add("COM-MNO-08", "Die Stornierung mit Mobilfunkabrechnung ist nicht möglich.");
                    _germanList.Add("//6.21. ComValidatePspPAYDIR", " ");
                    _germanList.Add("COM-PDR-01", "Der IBAN hat ein ungültiges Format.  ");
                    _germanList.Add("COM-PDR-02", "Für Paydirekt sind nur deutsche Bankverbindungen zugelassen. ");
                    _germanList.Add("COM-PDR-03", "Der IBAN ist ungültig.");
                    _germanList.Add("COM-PDR-04", "Die Bank konnte aus Ihrem IBAN nicht ermittelt werden. ");
                    _germanList.Add("COM-PDR-05", "Für Paydirekt sind nur EURO-Zahlungen zulässig.  ");
                    _germanList.Add("COM-PDR-06", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    _germanList.Add("COM-PDR-07", "Der Autorisierungsbetrag muss das Mindestlimit erfüllen.  ");
                    _germanList.Add("COM-PDR-08", "Über Paydirekt gestatten wir nur Überweisungen, keine Lastschrifteinzüge.");
                    _germanList.Add("COM-PDR-09", "Die Autorisierung mit Paydirekt ist nicht möglich.  ");
                    _germanList.Add("COM-PDR-10", "Die Bezahlung mit Paydirekt ist nicht möglich.");
                    _germanList.Add("//6.22. ComValidatePspPAYPAL", " ");
                    _germanList.Add("COM-PPL-01", "Für PayPal sind nur EURO-Zahlungen zulässig.  ");
                    _germanList.Add("COM-PPL-02", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    _germanList.Add("COM-PPL-03", "Der Autorisierungsbetrag muss das Mindestlimit erfüllen.  ");
                    _germanList.Add("COM-PPL-04", "Über PayPal gestatten wir nur Überweisungen, keine Lastschrifteinzüge.");
                    _germanList.Add("COM-PPL-05", "Die Autorisierung mit PayPal ist nicht möglich.  ");
                    _germanList.Add("COM-PPL-06", "Die Bezahlung mit PayPal ist nicht möglich.");
                    _germanList.Add("COM-PPL-07", "Die Stornierung über PayPal ist nicht möglich.");
                    _germanList.Add("//6.23. ComValidatePspSOFUEB", " ");
                    _germanList.Add("COM-SOF-01", "Der IBAN hat ein ungültiges Format.  ");
                    _germanList.Add("COM-SOF-02", "Für Sofortüberweisung sind nur deutsche Bankverbindungen zugelassen.  ");
                    _germanList.Add("COM-SOF-03", "Der IBAN ist ungültig.");
                    _germanList.Add("COM-SOF-04", "Die Bank konnte aus Ihrem IBAN nicht ermittelt werden. ");
                    _germanList.Add("COM-SOF-05", "Für Sofortüberweisung sind nur EURO-Zahlungen zulässig.");
                    _germanList.Add("COM-SOF-06", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    _germanList.Add("COM-SOF-07", "Der Autorisierungsbetrag muss das Mindestlimit erfüllen.  ");
                    _germanList.Add("COM-SOF-08", "Über Sofortüberweisung gestatten wir nur Überweisungen, keine Lastschrifteinzüge. ");
                    _germanList.Add("COM-SOF-09", "Die Autorisierung mit Sofortüberweisung ist nicht möglich.");
                    _germanList.Add("COM-SOF-10", "Die Bezahlung mit Sofortüberweisung ist nicht möglich. ");
                    _germanList.Add("COM-SOF-11", "Die Benachrichtigung von Sofortüberweisung kann nicht verarbeitet werden.");
                    _germanList.Add("COM-SOF-12", "Die Stornierung über Sofortüberweisung ist nicht möglich. ");
                    // COM-GGL, and the COM-APL entries after it, follow without IBAN checks, as in
                    // English.
                    _germanList.Add("//6.24. ComValidatePspGOOGLE", " ");
                    _germanList.Add("COM-GGL-01", "Für GooglePay sind nur EURO-Zahlungen zulässig.  ");
                    _germanList.Add("COM-GGL-02", "Der Autorisierungsbetrag muss größer 0 sein.  ");
                    _germanList.Add("COM-GGL-03", "Über GooglePay gestatten wir nur Überweisungen, keine Lastschrifteinzüge.");
                    _germanList.Add("COM-GGL-04", "Die Autorisierung mit GooglePay ist nicht möglich.  ");
                    _germanList.Add("COM-GGL-05", "Die Bezahlung mit GooglePay ist nicht möglich.");
                    _germanList.Add("COM-GGL-06", "Die Stornierung über GooglePay ist nicht möglich.");
                    _germanList.Add("COM-APL-01", "Für ApplePay sind nur EURO-Zahlungen zulässig.");
                    _germanList.Add("COM-APL-02", "Der Autorisierungsbetrag ${value} muss größer 0 sein.");
                    _germanList.Add("COM-APL-03", "Über ApplePay gestatten wir nur Überweisungen, keine Lastschrifteinzüge.");
                    _germanList.Add("COM-APL-04", "Die Autorisierung mit ApplePay ist nicht möglich.");
                    _germanList.Add("COM-APL-05", "Die Bezahlung mit ApplePay ist nicht möglich.");
                    _germanList.Add("COM-APL-06", "Die Stornierung über ApplePay ist nicht möglich.");
                    // COM-PUR-03 to -06 are bracketed and wrapped; the rest of the group is plain.
                    _germanList.Add("//6.25. ComValidatePurchase", "  ");
                    _germanList.Add("COM-PUR-01", "Die Rechnungsanschrift fehlt und muss bei Zahlungen angegeben werden. ");
                    _germanList.Add("COM-PUR-02", "Die Lieferanschrift fehlt und muss bei Zahlungen angegeben werden. ");
                    _germanList.Add("COM-PUR-03", "Zur Purchase-ID darf das Feld [Purchase::total_sum] nicht 0 sein.  ");
                    _germanList.Add("COM-PUR-04", "Zur Purchase-ID darf das Feld [Purchase::total_sum] nicht negativ sein.  ");
                    _germanList.Add("COM-PUR-05", "Zur Purchase-ID darf das Feld [Purchase::total_net] nicht negativ sein.  ");
                    _germanList.Add("COM-PUR-06", "Zur Purchase-ID darf das Feld [Purchase::total_vat] nicht negativ sein.  ");
                    _germanList.Add("COM-PUR-07", "Die Prüfsumme ist ungültig.");
                    _germanList.Add("COM-PUR-08", "Die Purchase-ID ist schon vergeben.  ");
                    _germanList.Add("COM-PUR-09", "Zur Purchase-ID dürfen für den Händler keine OFFLINE-Transaktionen gemeldet werden.  ");
                    _germanList.Add("//6.2//6. ComValidateReservation", "");
                    // COM-RSV-01 and -02 are bracketed and -03 is plain, matching the English
                    // group.
                    _germanList.Add("COM-RSV-01", "Zur Reservation-ID darf das Feld [Reservation::value] nicht 0 sein.");
                    _germanList.Add("COM-RSV-02", "Zur Reservation-ID darf das Feld [Reservation::value] nicht negativ sein.");
                    _germanList.Add("COM-RSV-03", "Die Reservation-ID ist schon vergeben.  ");
                    _germanList.Add("//6.27. ComValidateSearch", " ");
                    _germanList.Add("COM-SRH-01", "Das Feld [Search::page_limit] darf nicht negativ sein. ");
                    _germanList.Add("COM-SRH-02", "Das Feld [Search::page_offset] darf nicht negativ sein.");
                    _germanList.Add("//6.28. ComValidateUser", "");
                    _germanList.Add("COM-USR-01", "Die Card-ID ist ungültig.");
                    _germanList.Add("COM-USR-02", "Die Master-User-ID ist ungültig.  ");
                    _germanList.Add("COM-USR-03", "Wenn [User::tfa_type=SMS], dann darf [User::tfa_mobile] nicht leer sein. ");
                    _germanList.Add("//6.29. ComValidateVehicle", "");
                    _germanList.Add("COM-VHC-01", "Die Vehicle-ID ist ungültig.");
                    _germanList.Add("COM-VHC-02", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("//6.30. ComValidateWallet", " ");
                    // The COM-WLT bracketed rules use the same bracketed field names as the
                    // English texts. The quoted part of the wrapped German output therefore
                    // contains those names unchanged.
                    _germanList.Add("COM-WLT-01", "Wenn [Wallet::type=LOGPAY], dann darf [Wallet::verify_logpay_account] oder [Wallet::customer_id] für 'one-time-authorisation' nicht leer sein.");
                    _germanList.Add("COM-WLT-02", "Wenn [Wallet::type=LOGPAY], dann dürfen nicht [Wallet::verify_logpay_account] und [Wallet::customer_id] gemeinsam gemeldet werden.");
                    _germanList.Add("COM-WLT-03", "Wenn [Wallet::type=PASSCC], dann darf [Wallet::verify_creditcard] nicht leer sein.");
                    _germanList.Add("COM-WLT-04", "Wenn [Wallet::type=PAYDIR], dann darf [Wallet::verify_psp_paydir] oder [Wallet::transaction_id] für 'clearing only' nicht leer sein. ");
                    _germanList.Add("COM-WLT-05", "Wenn [Wallet::type=PAYDIR], dann dürfen nicht [Wallet::verify_psp_paydir] und [Wallet::transaction_id] gemeinsam gemeldet werden. ");
                    _germanList.Add("COM-WLT-06", "Wenn [Wallet::type=EPSPAY], dann darf [Wallet::verify_psp_epspay] oder [Wallet::transaction_id] für 'clearing only' nicht leer sein. ");
                    _germanList.Add("COM-WLT-07", "Wenn [Wallet::type=EPSPAY], dann dürfen nicht [Wallet::verify_psp_epspay] und [Wallet::transaction_id] gemeinsam gemeldet werden. ");
                    _germanList.Add("COM-WLT-08", "Wenn [Wallet::type=GIRPAY], dann darf [Wallet::verify_psp_girpay] oder [Wallet::transaction_id] für 'clearing only' nicht leer sein. ");
                    _germanList.Add("COM-WLT-09", "Wenn [Wallet::type=GIRPAY], dann dürfen nicht [Wallet::verify_psp_girpay] und [Wallet::transaction_id] gemeinsam gemeldet werden. ");
                    _germanList.Add("COM-WLT-10", "Wenn [Wallet::type=SOFUEB], dann darf [Wallet::verify_psp_sofueb] oder [Wallet::transaction_id] für 'clearing only' nicht leer sein. ");
                    _germanList.Add("COM-WLT-11", "Wenn [Wallet::type=SOFUEB], dann dürfen nicht [Wallet::verify_psp_sofueb] und [Wallet::transaction_id] gemeinsam gemeldet werden. ");
                    _germanList.Add("COM-WLT-12", "Wenn [Wallet::type=PAYPAL], dann darf [Wallet::verify_psp_paypal] oder [Wallet::transaction_id] für 'clearing only' nicht leer sein. ");
                    _germanList.Add("COM-WLT-13", "Wenn [Wallet::type=PAYPAL], dann dürfen nicht [Wallet::verify_psp_paypal] und [Wallet::transaction_id] gemeinsam gemeldet werden. ");
                    _germanList.Add("COM-WLT-14", "Wenn [Wallet::type=MNOINV], dann darf [Wallet::verify_psp_mnoinv] oder [Wallet::transaction_id] für 'clearing only' nicht leer sein. ");
                    _germanList.Add("COM-WLT-15", "Wenn [Wallet::type=MNOINV], dann dürfen nicht [Wallet::verify_psp_mnoinv] und [Wallet::transaction_id] gemeinsam gemeldet werden. ");
                    _germanList.Add("COM-WLT-16", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("COM-WLT-17", "Der Zahlart-Typ mit Autorisierung ist für den Händler derzeit nicht freigeschaltet. Freigabe ist zwischen Händler und LogPay zu klären. ");
                    _germanList.Add("COM-WLT-18", "Der Zahlart-Typ mit Clearing only ist für den Händler derzeit nicht freigeschaltet. Freigabe ist zwischen Händler und LogPay zu klären. ");
                    _germanList.Add("COM-WLT-19", "Der Kreditkarten-Typ ist für den Händler derzeit nicht freigeschaltet. Freigabe ist zwischen Händler und LogPay zu klären.  ");
                    _germanList.Add("COM-WLT-20", "Mit der Zahlart ist das Ausgleichen von Gutschriften und Stornos des Händlers nicht möglich.  ");
                    _germanList.Add("COM-WLT-21", "Mit der Zahlart ist eine Reservierung des Händlers nicht möglich.  ");
                    _germanList.Add("COM-WLT-22", "Wenn [Wallet::type=GOOGLE], dann darf [Wallet::verify_psp_google] oder [Wallet::transaction_id] für 'clearing only' nicht leer sein. ");
                    _germanList.Add("COM-WLT-23", "Wenn [Wallet::type=GOOGLE], dann dürfen nicht [Wallet::verify_psp_google] und [Wallet::transaction_id] gemeinsam gemeldet werden. ");
                    // From here the German table mirrors the English second half: success '-OK'
                    // keys mixed with numbered errors, all looked up by exact key.
                    _germanList.Add("//6.31. ActValidateChargeAccountConfirm", "  ");
                    _germanList.Add("ACT-CAC-OK", "Ihr Zahlungsauftrag wurde erfolgreich bestätigt. ");
                    _germanList.Add("ACT-CAC-01", "Die Booking-ID ist nicht verifiziert.");
                    _germanList.Add("ACT-CAC-02", "Die Booking-ID ist ungültig.");
                    _germanList.Add("//6.32. ActValidateChargeAccountVerify", "");
                    // ACT-CAV-PP and ACT-CAV-ST must be passed exactly as written, as in the
                    // English table.
                    _germanList.Add("ACT-CAV-PP", "Ihr Zahlungsauftrag wurde erfolgreich verifiziert.  ");
                    _germanList.Add("ACT-CAV-ST", "Wir haben Ihnen eine E-Mail mit unserer Bankverbindung zur Einzahlung auf Ihr LogPay Account zugeschickt. Bitte überprüfen Sie Ihr Postfach und ggf. Ihr Spam-Verzeichnis.  ");
                    _germanList.Add("//6.33. ActValidateDelegateBooking", " ");
                    _germanList.Add("ACT-DGT-OK", "Die Delegation zum Initiator ist gültig.");
                    _germanList.Add("ACT-DGT-01", "Die Booking-ID ist ungültig.");
                    _germanList.Add("//6.34. ActValidateValidateAccountPrepay", " ");
                    // ACT-VAP-OK is a success text. ACT-VAP-01 and -02 below are bracketed, as in
                    // English, and so are wrapped.
                    _germanList.Add("ACT-VAP-OK", "Die Zahlung gegen das Prepay-Account ist zulässig.  ");
                    _germanList.Add("ACT-VAP-01", "Das Feld [pay_amount] darf nicht 0 sein.");
                    _germanList.Add("ACT-VAP-02", "Das Feld [pay_amount] darf nicht negativ sein.");
                    _germanList.Add("ACT-VAP-03", "Das verfügbare Guthaben reicht zur Bezahlung nicht aus.");
                    _germanList.Add("ACT-VAP-04", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("//6.35. CrdValidateActivateCard", " ");
                    // The German status texts use 'ausgeführt' forms for activate, block, disable
                    // and reset across CRD, CST, PYM, USR and VHC. Each is a separate key and can
                    // be edited on its own.
                    _germanList.Add("CRD-ACT-OK", "Aktivierung ausgeführt.  ");
                    _germanList.Add("CRD-ACT-01", "Die Card-ID ist ungültig.");
                    _germanList.Add("//6.3//6. CrdValidateBlockCard", "  ");
                    _germanList.Add("CRD-BLC-OK", "Sperre ausgeführt. ");
                    _germanList.Add("CRD-BLC-01", "Die Card-ID ist ungültig.");
                    _germanList.Add("//6.37. CrdValidateDisableCard", "  ");
                    _germanList.Add("CRD-DIS-OK", "Deaktivierung ausgeführt.");
                    _germanList.Add("CRD-DIS-01", "Die Card-ID ist ungültig.");
                    _germanList.Add("//6.38. CrdValidateGetCard", "");
                    _germanList.Add("CRD-GET-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.39. CrdValidateOrderCard", " ");
                    _germanList.Add("CRD-ORD-OK", "Ihre Bestellung wurde beauftragt. ");
                    _germanList.Add("//6.40. CrdValidateResetCard", " ");
                    _germanList.Add("CRD-RES-OK", "Zurücksetzen ausgeführt. ");
                    _germanList.Add("CRD-RES-01", "Die Card-ID ist ungültig.");
                    _germanList.Add("//6.41. CrdValidateSetCard", "");
                    _germanList.Add("CRD-SET-OK", "LogPay Card Daten wurden gespeichert.");
                    _germanList.Add("//6.42. CstValidateActivateCustomer", "");
                    _germanList.Add("CST-ACT-OK", "Aktivierung ausgeführt.  ");
                    _germanList.Add("CST-ACT-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("//6.43. CstValidateBlockCustomer", "");
                    _germanList.Add("CST-BLC-OK", "Sperre ausgeführt. ");
                    _germanList.Add("CST-BLC-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("//6.44. CstValidateConfirmCustomer", " ");
                    _germanList.Add("CST-CNF-OK", "Die Zahlart wurde bestätigt.");
                    _germanList.Add("CST-CNF-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("CST-CNF-02", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("//6.45. CstValidateDelegateCustomer", "");
                    _germanList.Add("CST-DGT-OK", "Die Delegation zum Initiator ist gültig.");
                    _germanList.Add("CST-DGT-01", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("//6.4//6. CstValidateDisableCustomer", "  ");
                    _germanList.Add("CST-DIS-OK", "Deaktivierung ausgeführt.");
                    _germanList.Add("CST-DIS-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("//6.47. CstValidateGetCheckoutCustomer", "");
                    _germanList.Add("CST-CHK-OK", "Ihre Anfrage war erfolgreich.  ");
                    // CST-CHK-01 to -05 share one text, so the code cannot be recovered from the
                    // message.
                    _germanList.Add("CST-CHK-01", "Die Bearbeitung der Customer-ID ist unzulässig.  ");
                    _germanList.Add("CST-CHK-02", "Die Bearbeitung der Customer-ID ist unzulässig.  ");
                    _germanList.Add("CST-CHK-03", "Die Bearbeitung der Customer-ID ist unzulässig.  ");
                    _germanList.Add("CST-CHK-04", "Die Bearbeitung der Customer-ID ist unzulässig.  ");
                    _germanList.Add("CST-CHK-05", "Die Bearbeitung der Customer-ID ist unzulässig.  ");
                    _germanList.Add("//6.48. CstValidateGetCustomer", "  ");
                    _germanList.Add("CST-GET-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.49. CstValidateResetCustomer", "");
                    _germanList.Add("CST-RES-OK", "Zurücksetzen ausgeführt. ");
                    _germanList.Add("CST-RES-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("//6.50. CstValidateSetCustomer", "  ");
                    _germanList.Add("CST-SET-OK", "Kundendaten wurden gespeichert.");
                    _germanList.Add("CST-SET-01", "Das LogPay Account mit der User-ID ist bereits registriert. Bitte verwenden Sie das Login zum Ändern Ihrer Daten.  ");
                    _germanList.Add("CST-SET-02", "Wenn [User::tfa_type=SMS], dann darf [User::tfa_mobile] nicht leer sein. ");
                    _germanList.Add("//6.51. LunValidateGetLunchPlan", " ");
                    _germanList.Add("LUN-GLP-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.52. LunValidateGetLunchRating", "  ");
                    _germanList.Add("LUN-GLR-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.53. LunValidateLoginLunchSubscriber", "  ");
                    // LUN-LLS-OK and USR-LIN-OK share the logged-in text in this table.
                    _germanList.Add("LUN-LLS-OK", "Der Benutzer ist angemeldet.");
                    _germanList.Add("//6.54. LunValidateVoteLunch", " ");
                    _germanList.Add("LUN-VOL-OK", "Vielen Dank für Ihre Abstimmung.  ");
                    _germanList.Add("//6.55. MsgValidateSendContact", "  ");
                    _germanList.Add("MSG-CON-OK", "Vielen Dank für Ihre Nachricht.");
                    _germanList.Add("//6.5//6. MsgValidateSendEmail", "  ");
                    _germanList.Add("MSG-EML-OK", "E-Mail erfolgreich versendet.  ");
                    _germanList.Add("//6.57. MsgValidateSendSms", "");
                    _germanList.Add("MSG-SMS-OK", "SMS erfolgreich versendet.  ");
                    // MSG-SMS-01 is the only MSG error; the other MSG keys are success texts,
                    // returned just like errors.
                    _germanList.Add("MSG-SMS-01", "SMS konnte nicht versendet werden.");
                    _germanList.Add("//6.58. PayValidateDelegatePayment", " ");
                    _germanList.Add("PAY-DGT-OK", "Die Delegation zum Initiator ist gültig.");
                    _germanList.Add("PAY-DGT-01", "Die Payment-ID ist ungültig.");
                    _germanList.Add("//6.59. PayValidateGetCheckoutPayment", " ");
                    _germanList.Add("PAY-CHK-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("PAY-CHK-01", "Die Payment-ID ist ungültig.");
                    _germanList.Add("PAY-CHK-02", "Die Payment-ID ist ungültig.");
                    _germanList.Add("PAY-CHK-03", "Die Payment-ID ist ungültig.");
                    _germanList.Add("PAY-CHK-04", "Die Payment-ID ist ungültig.");
                    _germanList.Add("//6.60. PayValidateNotifyPayment", "");
                    _germanList.Add("PAY-NFY-OK", "Die Benachrichtigung war erfolgreich.");
                    // PAY-NFY-01 contains '[Payment]' and is wrapped with the German apology.
                    _germanList.Add("PAY-NFY-01", "Zur PSP-ID wurde kein Eintrag in [Payment] gefunden.");
                    _germanList.Add("//6.61. PayValidateValidatePayment", " ");
                    _germanList.Add("PAY-VAL-OK", "Die gewählte Zahlart ist gültig.  ");
                    _germanList.Add("PAY-VAL-01", "Die Payment-ID ist ungültig.");
                    _germanList.Add("PAY-VAL-02", "Die Payment-ID ist ungültig.");
                    _germanList.Add("PAY-VAL-03", "Es liegen unvollständige Angaben bei einer Neukundenregistrierung vor.");
                    _germanList.Add("PAY-VAL-04", "Der Autorisierungsbetrag überschreitet den zulässigen Höchstbetrag für MNO-Zahlungen.");
                    _germanList.Add("//6.62. PayValidateVerifyPayment", "");
                    _germanList.Add("PAY-VRY-OK", "Die gewählte Zahlart ist gültig.  ");
                    _germanList.Add("PAY-VRY-01", "Die Payment-ID ist ungültig.");
                    _germanList.Add("PAY-VRY-02", "Die Payment-ID ist ungültig.");
                    _germanList.Add("PAY-VRY-03", "Es liegen unvollständige Angaben bei einer Neukundenregistrierung vor.");
                    _germanList.Add("PAY-VRY-04", "Ihr Prepay-Guthaben reicht zur Bezahlung nicht aus. Bitte laden Sie Ihr Guthaben auf oder wählen Sie eine andere Zahlart.");
                    _germanList.Add("PAY-VRY-05", "Ihre Zahlart wurde von unserem Finanzdienstleister gesperrt! ");
                    // PAY-VRY-05 and -06 reappear as WLT-VRY-04 and -05, including the trailing
                    // space after '!'.
                    _germanList.Add("PAY-VRY-06", "Ihr Kundenkonto wurde von unserem Finanzdienstleister gesperrt! ");
                    _germanList.Add("//6.63. PymValidateActivatePaymethod", "  ");
                    _germanList.Add("PYM-ACT-OK", "Aktivierung ausgeführt.  ");
                    _germanList.Add("PYM-ACT-01", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("//6.64. PymValidateBlockPaymethod", "  ");
                    _germanList.Add("PYM-BLC-OK", "Sperre ausgeführt. ");
                    _germanList.Add("PYM-BLC-01", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("//6.65. PymValidateDisablePaymethod", "");
                    _germanList.Add("PYM-DIS-OK", "Deaktivierung ausgeführt.");
                    _germanList.Add("PYM-DIS-01", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("//6.6//6. PymValidateFavourPaymethod", "  ");
                    _germanList.Add("PYM-FAV-OK", "Die Zahlart wurde als neuer Favorit gespeichert. ");
                    _germanList.Add("PYM-FAV-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("PYM-FAV-02", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("PYM-FAV-03", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("//6.67. PymValidateGetPaymethod", " ");
                    _germanList.Add("PYM-GET-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.68. PymValidateResetPaymethod", "  ");
                    _germanList.Add("PYM-RES-OK", "Zurücksetzen ausgeführt. ");
                    _germanList.Add("PYM-RES-01", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("//6.69. RegValidateGetBank", "");
                    _germanList.Add("REG-BNK-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.70. RegValidateGetBooking", "");
                    _germanList.Add("REG-BOK-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.71. RegValidateGetInvoice", "");
                    _germanList.Add("REG-INV-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.72. RegValidateGetLookup", " ");
                    _germanList.Add("REG-LUP-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.73. RegValidateGetParameter", " ");
                    _germanList.Add("REG-PAR-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("REG-PAR-01", "Das Attribut ist ungültig.  ");
                    _germanList.Add("//6.74. RegValidateGetPartner", "");
                    _germanList.Add("REG-PTN-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.75. RegValidateGetPost", "");
                    _germanList.Add("REG-PST-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.7//6. RegValidateGetStart", "");
                    _germanList.Add("REG-SRT-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("REG-SRT-01", "Die User-ID ist ungültig.");
                    _germanList.Add("//6.77. RegValidateGetTicket", " ");
                    _germanList.Add("REG-TIC-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.78. RegValidateGetTransaction", "  ");
                    _germanList.Add("REG-TRX-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.79. SesValidateGetSession", "");
                    _germanList.Add("SES-GET-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.80. SesValidateTraceSession", " ");
                    _germanList.Add("SES-TRC-OK", "Session-Knoten wurde aufgezeichnet.  ");
                    _germanList.Add("//6.81. UsrValidateActivateUser", " ");
                    _germanList.Add("USR-ACT-OK", "Aktivierung ausgeführt.  ");
                    _germanList.Add("USR-ACT-01", "Die User-ID ist ungültig.");
                    _germanList.Add("//6.82. UsrValidateBlockUser", " ");
                    _germanList.Add("USR-BLC-OK", "Sperre ausgeführt. ");
                    _germanList.Add("USR-BLC-01", "Die User-ID ist ungültig.");
                    _germanList.Add("//6.83. UsrValidateChallengeTan", " ");
                    _germanList.Add("USR-CTN-OK", "TAN erfolgreich generiert.  ");
                    // The USR-CTN texts differ slightly in wording from the English ones, but
                    // lookup is the same: exact key, returned directly.
                    _germanList.Add("USR-CTN-01", "Kein gültiges Mobile-TAN-Verfahren für User-ID hinterlegt.");
                    _germanList.Add("USR-CTN-02", "Keine Mobile-TAN-Generierung für User-ID möglich.");
                    _germanList.Add("USR-CTN-03", "Kein gültiges TAN-Verfahren für User-ID hinterlegt. ");
                    _germanList.Add("USR-CTN-04", "Die User-ID ist ungültig.");
                    _germanList.Add("//6.84. UsrValidateConfirmMobile", "");
                    _germanList.Add("USR-CMB-OK", "TAN erfolgreich generiert.  ");
                    _germanList.Add("USR-CMB-01", "Keine Mobile-TAN-Generierung für Mobilfunknummer möglich. ");
                    _germanList.Add("//6.85. UsrValidateDisableUser", "  ");
                    _germanList.Add("USR-DIS-OK", "Deaktivierung ausgeführt.");
                    _germanList.Add("USR-DIS-01", "Die User-ID ist ungültig.");
                    _germanList.Add("//6.8//6. UsrValidateGetUser", " ");
                    _germanList.Add("USR-GET-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.87. UsrValidateLoginUser", " ");
                    _germanList.Add("USR-LIN-OK", "Der Benutzer ist angemeldet.");
                    _germanList.Add("//6.88. UsrValidateLogoutUser", "");
                    _germanList.Add("USR-LON-OK", "Der Benutzer ist abgemeldet.");
                    _germanList.Add("USR-LON-01", "Die User-ID ist ungültig.");
                    _germanList.Add("//6.89. UsrValidateResetPassword", "");
                    // Success text for the password reset. Like the English one, it is returned
                    // directly.
                    _germanList.Add("USR-RPW-OK", "Das Kennwort wurde zurückgesetzt. Bitte überprüfen Sie Ihr Postfach und ggf. Ihr Spam-Verzeichnis.  ");
                    _germanList.Add("USR-RPW-01", "Das Kennwort konnte nicht zurückgesetzt werden. Bitte kontaktieren Sie bei Fragen unseren Customer Care & Services.");
                    _germanList.Add("USR-RPW-02", "Das Kennwort konnte nicht zurückgesetzt werden. Bitte kontaktieren Sie bei Fragen unseren Customer Care & Services.");
                    _germanList.Add("USR-RPW-03", "Das Kennwort konnte nicht zurückgesetzt werden. Bitte kontaktieren Sie bei Fragen unseren Customer Care & Services.");
                    _germanList.Add("USR-RPW-04", "Das Kennwort konnte nicht zurückgesetzt werden. Bitte kontaktieren Sie bei Fragen unseren Customer Care & Services.");
                    _germanList.Add("//6.90. UsrValidateResetUser", " ");
                    _germanList.Add("USR-RES-OK", "Zurücksetzen ausgeführt. ");
                    _germanList.Add("USR-RES-01", "Die User-ID ist ungültig.");
                    _germanList.Add("//6.91. UsrValidateSetPassword", "  ");
                    // USR-SPW-NW and -MD are the success keys, followed by the -01 and -02 errors,
                    // as in English.
                    _germanList.Add("USR-SPW-NW", "Das Kennwort wurde erfolgreich erstellt.");
                    _germanList.Add("USR-SPW-MD", "Das Kennwort wurde erfolgreich geändert.");
                    _germanList.Add("USR-SPW-01", "Der Link zum Erstellen eines Kennwortes ist leider abgelaufen. Bitte setzen Sie Ihr Kennwort erneut zurück und erstellen zeitnah ein neues.");
                    _germanList.Add("USR-SPW-02", "Der Link ist ungültig. Bitte überprüfen Sie Ihre Angaben im Browser oder setzen Sie Ihr Kennwort erneut zurück und erstellen zeitnah ein neues.  ");
                    _germanList.Add("//6.92. UsrValidateSetUser", "");
                    _germanList.Add("USR-SET-OK", "Benutzerdaten wurden gespeichert. ");
                    _germanList.Add("//6.93. VhcValidateActivateVehicle", " ");
                    _germanList.Add("VHC-ACT-OK", "Aktivierung ausgeführt.  ");
                    _germanList.Add("VHC-ACT-01", "Die Vehicle-ID ist ungültig.");
                    _germanList.Add("//6.94. VhcValidateBlockVehicle", " ");
                    _germanList.Add("VHC-BLC-OK", "Sperre ausgeführt. ");
                    _germanList.Add("VHC-BLC-01", "Die Vehicle-ID ist ungültig.");
                    _germanList.Add("//6.95. VhcValidateDisableVehicle", "  ");
                    _germanList.Add("VHC-DIS-OK", "Das Fahrzeug wurde deaktiviert.");
                    _germanList.Add("VHC-DIS-01", "Die Vehicle-ID ist ungültig.");
                    _germanList.Add("//6.9//6. VhcValidateGetVehicle", " ");
                    _germanList.Add("VHC-GET-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.97. VhcValidateGetVehicleObuorder", " ");
                    _germanList.Add("VHC-GOO-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("//6.98. VhcValidateResetVehicle", " ");
                    _germanList.Add("VHC-RES-OK", "Zurücksetzen ausgeführt. ");
                    _germanList.Add("VHC-RES-01", "Die Vehicle-ID ist ungültig.");
                    _germanList.Add("//6.99. VhcValidateSetVehicle", "");
                    _germanList.Add("VHC-SET-OK", "Fahrzeugdaten wurden gespeichert. ");
                    _germanList.Add("//6.100. VhcValidateSetVehicleObuorder", "");
                    _germanList.Add("VHC-SOO-OK", "OBU-Bestellung wurde gespeichert. ");
                    _germanList.Add("//6.101. WltValidateCheckoutCustomer", "  ");
                    // Same ellipsis and escaped U+200B as the English text, followed here by an
                    // extra trailing space.
                    _germanList.Add("WLT-COC-OK", "Sie werden zu LogPay Financial Services GmbH weitergeleitet…\u200B ");
                    _germanList.Add("WLT-COC-01", "Der Service ist nur für B2C-Händler zugelassen.  ");
                    _germanList.Add("//6.102. WltValidateCheckoutPayment", "");
                    _germanList.Add("WLT-COP-OK", "Sie werden zu LogPay Financial Services GmbH weitergeleitet…\u200B ");
                    _germanList.Add("WLT-COP-01", "Der Autorisierungsbetrag überschreitet den zulässigen Höchstbetrag für MNO-Zahlungen.");
                    _germanList.Add("//6.103. WltValidateConfirmCustomer", "");
                    _germanList.Add("WLT-CNC-OK", "Ihre Zahlart wurde bestätigt.  ");
                    _germanList.Add("WLT-CNC-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("WLT-CNC-02", "Keine favorisierte Zahlart für Customer-ID hinterlegt. ");
                    _germanList.Add("//6.104. WltValidateConfirmPayment", " ");
                    _germanList.Add("WLT-CNP-OK", "Ihr Zahlungsauftrag wurde bestätigt. ");
                    _germanList.Add("WLT-CNP-01", "Die Payment-ID wurde bereits bestätigt. ");
                    _germanList.Add("WLT-CNP-02", "Die Payment-ID ist nicht verifiziert.");
                    // WLT-CNP-03 and -05 contain brackets and are wrapped; -04 is plain.
                    _germanList.Add("WLT-CNP-03", "Zur Payment-ID liegt eine Reservierung vor: Das Feld [Payment::purchase] darf nicht leer sein.");
                    _germanList.Add("WLT-CNP-04", "Zur Payment-ID liegt eine Reservierung vor: Der Händler von Reservierung und Kauf stimmt nicht überein.");
                    _germanList.Add("WLT-CNP-05", "Zur Payment-ID liegt eine Reservierung vor: Die Werte von [accounting] müssen übereinstimmen. ");
                    // WLT-CNP-06 to -11 differ only in the reservation period named. None contains
                    // '[', so all are returned directly.
                    _germanList.Add("WLT-CNP-06", "Zur Payment-ID liegt eine Reservierung vor: Die Reservierungsdauer von max. 1 Stunde ist abgelaufen.");
                    _germanList.Add("WLT-CNP-07", "Zur Payment-ID liegt eine Reservierung vor: Die Reservierungsdauer von max. 1 Tag ist abgelaufen.");
                    _germanList.Add("WLT-CNP-08", "Zur Payment-ID liegt eine Reservierung vor: Die Reservierungsdauer von max. 3 Tagen ist abgelaufen. ");
                    _germanList.Add("WLT-CNP-09", "Zur Payment-ID liegt eine Reservierung vor: Die Reservierungsdauer von max. 1 Woche ist abgelaufen. ");
                    _germanList.Add("WLT-CNP-10", "Zur Payment-ID liegt eine Reservierung vor: Die Reservierungsdauer von max. 2 Wochen ist abgelaufen.");
                    _germanList.Add("WLT-CNP-11", "Zur Payment-ID liegt eine Reservierung vor: Die Reservierungsdauer von max. 1 Monat ist abgelaufen. ");
                    _germanList.Add("WLT-CNP-12", "Die Payment-ID ist ungültig.");
                    // Two German section keys in this area end in the same name but differ earlier
                    // in the string, so Add accepts both. A new section key identical to an
                    // existing one would make Add throw.
                    _germanList.Add("//6.105. WltValidateFavourPaymethod", "");
                    _germanList.Add("WLT-DIS-OK", "Die Zahlart wurde deaktiviert. ");
                    _germanList.Add("WLT-DIS-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("WLT-DIS-02", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("WLT-DIS-03", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("WLT-DIS-04", "Die bevorzugte Zahlart kann nicht deaktiviert werden.  ");
                    _germanList.Add("//6.10//6. WltValidateFavourPaymethod", " ");
                    _germanList.Add("WLT-FAV-OK", "Die Zahlart wurde als neuer Favorit gespeichert. ");
                    _germanList.Add("WLT-FAV-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("WLT-FAV-02", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("WLT-FAV-03", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("WLT-FAV-04", "Die Paymethod-ID ist ungültig. ");
                    _germanList.Add("//6.107. WltValidateGetBooking", "  ");
                    _germanList.Add("WLT-BOK-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("WLT-BOK-01", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("WLT-BOK-02", "Die Customer-ID ist ungültig.  ");
                    _germanList.Add("//6.108. WltValidateGetCustomer", " ");
                    _germanList.Add("WLT-GET-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("WLT-GET-01", "Die Device-ID ist ungültig. ");
                    _germanList.Add("WLT-GET-02", "Die Device-ID ist gesperrt. ");
                    _germanList.Add("WLT-GET-03", "Die Customer-ID ist ungültig.  ");
                    // WLT-GET-04 and -05 here end without trailing spaces, unlike their English
                    // counterparts.
                    _germanList.Add("WLT-GET-04", "Die Kennzahlen zur Customer-ID können nicht ermittelt werden.");
                    _germanList.Add("WLT-GET-05", "Die bevorzugte Zahlart kann zur Customer-ID nicht ermittelt werden.");
                    _germanList.Add("WLT-GET-06", "Ihr Kunde wurde abgelehnt. ");
                    _germanList.Add("//6.109. WltValidateGetCustomerId", "  ");
                    _germanList.Add("WLT-GID-OK", "Ihre Anfrage war erfolgreich.  ");
                    _germanList.Add("WLT-GID-01", "Die Device-ID ist gesperrt. ");
                    _germanList.Add("WLT-GID-02", "Die Kunden-ID ist ungültig. ");
                    _germanList.Add("//6.110. WltValidateReversePayment", " ");
                    _germanList.Add("WLT-RVP-OK", "Die Zahlung wurde zur Stornierung erfolgreich beauftragt. ");
                    _germanList.Add("WLT-RVP-01", "Die Payment-ID ist ungültig.");
                    // As in English, the keys jump from WLT-RVP-01 to WLT-RVP-03. A WLT-RVP-02
                    // code falls back with the code appended in the German suffix.
                    _germanList.Add("WLT-RVP-03", "Der Stornobetrag darf nicht negativ sein.  ");
                    _germanList.Add("WLT-RVP-04", "Der Stornobetrag darf nicht größer als der originäre Zahlbetrag sein. ");
                    _germanList.Add("WLT-RVP-05", "Die Summe der Teil-Stornobeträge darf nicht größer als der originäre Zahlbetrag sein.");
                    // WLT-RVP-06 is longer than the English text at the same key; wording is
                    // independent per table.
                    _germanList.Add("WLT-RVP-06", "Die PSP-Transaktions-ID stimmt nicht mit der PSP-Transaktions-ID der originären Zahlung überein. ");
                    _germanList.Add("WLT-RVP-07", "Die Payment-ID ist ungültig.");
                    _germanList.Add("//6.111. WltValidateSetCustomer", " ");
                    _germanList.Add("WLT-SET-OK", "Ihre Kundendaten wurden bei LogPay Financial Services GmbH gespeichert.  ");
                    _germanList.Add("//6.112. WltValidateValidateBankdetails", "  ");
                    _germanList.Add("WLT-VAB-OK", "Die Bankverbindung ist gültig. ");
                    _germanList.Add("//6.113. WltValidateValidateCreditcard", "");
                    _germanList.Add("WLT-VAC-OK", "Die Kreditkarte ist gültig. ");
                    // WLT-VRY-03 is the only bracketed member of this group; all others are
                    // returned directly.
                    _germanList.Add("//6.114. WltValidateVerifyPayment", "  ");
                    _germanList.Add("WLT-VRY-RV", "Ihre Reservierungsanfrage wurde verifiziert.  ");
                    _germanList.Add("WLT-VRY-PC", "Ihr Zahlungsauftrag wurde erfolgreich verifiziert.  ");
                    _germanList.Add("WLT-VRY-01", "Die Device-ID ist ungültig. ");
                    _germanList.Add("WLT-VRY-02", "Die Device-ID ist gesperrt. ");
                    _germanList.Add("WLT-VRY-03", "Wenn [VerifyPayment::wallet::type=PASSCC, PAYDIR, GIRPAY, SOFUEB, PAYPAL, MNOINV, GOOGLE], dann dürfen die Felder [VerifyPayment::url_to_initiator, ::url_to_cancel] nicht leer sein.");
                    _germanList.Add("WLT-VRY-04", "Ihre Zahlart wurde von unserem Finanzdienstleister gesperrt! ");
                    _germanList.Add("WLT-VRY-05", "Ihr Kundenkonto wurde von unserem Finanzdienstleister gesperrt! ");
                    _germanList.Add("WLT-VRY-06", "Zahlung überschreitet zulässiges Risikolimit für Zahlart Lastschrift. ");
                    _germanList.Add("WLT-VRY-07", "Zahlung überschreitet zulässiges Risikolimit für Zahlart Kreditkarte. ");
                    // Last German entry. WLT-VRY-08 ends with a trailing space that is returned to
                    // the caller.
                    _germanList.Add("WLT-VRY-08", "Ihre Zahlung wurde abgelehnt. ");
                }

                // Returns the cached German table, so later German lookups reuse it without
                // rebuilding.
                return _germanList;
            }
        }
    }
}
