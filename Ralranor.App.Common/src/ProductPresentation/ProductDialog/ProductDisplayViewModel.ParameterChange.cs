/*
 * Handles a change to one product parameter in the product dialog and rebuilds ProductItem from
 * it. Buying is switched off first, then the parameter's type picks one parameter command, which
 * returns the updated item. The product service then re-enables the remaining parameters and
 * validates the item, and IsBuyingEnabled is announced again. ProductItem and WebApiProducts are
 * shared with the rest of the partial class. Start and destination changes also replace
 * WebApiProducts, so the enabling and validation steps work on the narrowed product list.
 */
using Ralranor.App.Module.Ticketing;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    [System.Diagnostics.DebuggerDisplay("PDVW {Title}")]
    public partial class ProductDisplayViewModel : ViewModel, IProductDisplayViewModel
    {
        public async Task SelectedParameterValueChanged(object[] param)
        {
            // Only the first argument is read. A null array, an empty array or a first element of
            // another type all give null, and the method then returns before changing any state.
            ProductParameterApp productParameterApp = param?.FirstOrDefault() as ProductParameterApp;

            if (productParameterApp is null) return;

            // Buying is turned off before the first await, so the item cannot be bought while it
            // is being recomputed. The change is announced at once, and again after validation at
            // the end.
            ProductItem.CanBeBoughtOrActivated = false;
            OnManyPropertiesChanged(nameof(IsBuyingEnabled));

            // Each handled type replaces ProductItem with the item its command returns. A type
            // with no case leaves the item as it is, but it still goes through enabling and
            // validation below.
            switch (productParameterApp.Type)
            {
                case ParamOnScreenTypeType.Validity:
                    ProductItem = await _productParameterCommands.SelectValidityParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.PriceLevel:
                    ProductItem = await _productParameterCommands.SelectPriceLevelParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.TariffClass:
                    ProductItem = await _productParameterCommands.SelectTariffClassParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.Start:
                    // The dialog's flag is copied into a local and can only be raised here. For
                    // example, if _fromActiveBundleTicket is false and the selected start has two
                    // possible stations, true is passed on. The field itself is never changed.
                    bool fromActiveBundleTicket = _fromActiveBundleTicket;
                    if (productParameterApp.SelectedValue is StartParameter opt
                        && !fromActiveBundleTicket)
                        fromActiveBundleTicket = opt.PossibleStationIfopts.Count > 0;

                    ProductItem = await _productParameterCommands.SelectStartParameter(productParameterApp,
                        _productGroupType, ProductItem, fromActiveBundleTicket, WebApiProducts);

                    // The priced products of the new relation container replace WebApiProducts, or
                    // null if the item has no container. The enabling and validation calls below
                    // receive this list.
                    WebApiProducts = ProductItem.ProductRelationContainer?.PricedProducts;
                    break;
                case ParamOnScreenTypeType.Dest:
                    bool opt2FromActiveBundleTicket = _fromActiveBundleTicket;
                    if (productParameterApp.SelectedValue is DestParameter opt2
                        && !opt2FromActiveBundleTicket)
                        opt2FromActiveBundleTicket = opt2.PossibleStationIfopts.Count > 0;

                    ProductItem = await _productParameterCommands.SelectDestParameter(productParameterApp,
                        _productGroupType, ProductItem, opt2FromActiveBundleTicket, WebApiProducts);

                    WebApiProducts = ProductItem.ProductRelationContainer?.PricedProducts;
                    break;
                case ParamOnScreenTypeType.Komfort:
                    // The comfort class command gets only the current item; the changed parameter
                    // and the product list are not passed.
                    ProductItem = await _productParameterCommands.SelectComfortClassParameter(
                        ProductItem);
                    break;
                case ParamOnScreenTypeType.Begin:
                    ProductItem = await _productParameterCommands.SelectBeginParameter(productParameterApp,
                        _productGroupType, 
                        ProductItem,WebApiProducts);
                    break;
                case ParamOnScreenTypeType.Via:
                    ProductItem = await _productParameterCommands.SelectViaParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.Geburtsdatum:
                    // A birth date needs a session with an email. Without one, login is attempted,
                    // and if it navigated and an email now exists, the stored birth date is copied
                    // into the selected value.
                    if (_ticketingService.Session?.Credentials?.Email is null)
                    {
                        var (navigated, success) = await _loginHelper.EnsureLogin();
                        if (navigated && _ticketingService.Session?.Credentials?.Email != null)
                        {
                            if (_ticketingService.Session?.User?.BirthDate != null)
                            {
                                if (productParameterApp.SelectedValue is BirthDateParameter bdOption)
                                    bdOption.BirthDate = _ticketingService.Session.User.BirthDate;
                            }
                        }

                        // This break runs whether or not the login worked. The birth date command
                        // is skipped for this change, but enabling and validation below still run.
                        break;
                    }

                    ProductItem = await _productParameterCommands.SelectBirthDateParameter(productParameterApp,
                        _productGroupType, ProductItem);
                    break;
                case ParamOnScreenTypeType.ApprenticeCard:
                    // This follows the same login step as the birth date case, but fills in an
                    // identification number instead.
                    if (_ticketingService.Session?.Credentials?.Email is null)
                    {
                        var (navigated, success) = await _loginHelper.EnsureLogin();
                        if (navigated && _ticketingService.Session?.Credentials?.Email != null)
                        {
                            if (productParameterApp.SelectedValue is IdentificationParameter idOption)
                            {
                                // The SocialPass entitlement takes the user's social pass number.
                                // Every other entitlement type takes the apprentice card number,
                                // which may be null if the session has no user.
                                if (idOption.Type == PricedProductRefTypeOffEntitlementRequired.SocialPass)
                                {
                                    idOption.IdentificationNumber = _ticketingService.Session?.User?.SocialPassNumber;
                                }
                                else
                                {
                                    idOption.IdentificationNumber = _ticketingService.Session?.User?.ApprenticeCardNumber;
                                }
                            }
                        }
                        // As in the birth date case, the identification command does not run after
                        // a login attempt. Only enabling and validation follow.
                        break;
                    }
                    
                    ProductItem = await _productParameterCommands.SelectIdentificationParameter(productParameterApp,
                        _productGroupType, ProductItem);
                    break;
                case ParamOnScreenTypeType.Passenger:
                    ProductItem = await _productParameterCommands.SelectPassengerParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.Gattung:
                    ProductItem = await _productParameterCommands.SelectGattungsParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.OClass:
                    ProductItem = await _productParameterCommands.SelectServiceClassParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.Reduction:
                    ProductItem = await _productParameterCommands.SelectReductionParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.Lastdate:
                    ProductItem = await _productParameterCommands.SelectReturnDateParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
                case ParamOnScreenTypeType.TicketSubscriber:
                    ProductItem = await _productParameterCommands.SelectTicketHolderParameter(productParameterApp,
                        _productGroupType, ProductItem, WebApiProducts);
                    break;
            }

            // Whether the web API is used for enabling depends on where the dialog came from. From
            // a favourite it is never used. From an active bundle ticket it is turned off only
            // when the ProductParametersNotChangeableOnActiveBundleTicket flag is set. In every
            // other case it is used.
            if (!_fromFavourite)
            {
                var useWebApi = true;

                if (_fromActiveBundleTicket)
                {
                    if (_featureFlags.ProductParametersNotChangeableOnActiveBundleTicket)
                    {
                        useWebApi = false;
                    }
                }

                ProductItem = await _productService.EnableProductParameters(ProductItem,
                    _productGroupType, useWebApi, WebApiProducts);
            }
            else
            {
                ProductItem = await _productService.EnableProductParameters(ProductItem,
                    _productGroupType, false, WebApiProducts);
            }

            // Validation runs after enabling and uses the same WebApiProducts. For start and
            // destination changes, this is the list that was replaced above.
            ProductItem = await _productService.Validate(ProductItem, WebApiProducts);

            // This second notification lets the view read IsBuyingEnabled again after validation,
            // matching the earlier one that announced the disabled state.
            OnManyPropertiesChanged(nameof(IsBuyingEnabled));
        }
    }
}
