using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using System.Collections.Generic;

namespace Ralranor.App.Common.Wallet.Helper
{
    /// <summary>
    /// Turns an online ticket plus its order and sale data into a wallet entry; tickets that fail
    /// the checks below produce no entry instead of an error.
    /// </summary>
    public class WalletItemCreator : IWalletItemCreator
    {
        private readonly IWalletItemValidator _walletItemValidator;

        public WalletItemCreator(IWalletItemValidator walletItemValidator)
        {
            _walletItemValidator = walletItemValidator;
        }

        public WalletItem CreateWalletItem(WalletItemCreationModel creationModel)
        {
            // Stays null unless every check passes, so callers must treat null as "skip this
            // ticket".
            WalletItem walletItem = null;

            // HasValidDates reads CommonLayoutData before the null-conditional checks below, so a
            // null OnlineTicket or CommonLayoutData fails here rather than being caught by them.
            if (_walletItemValidator.HasValidDates(creationModel.OnlineTicket.CommonLayoutData))
            {
                // TicketId is required because duplicates are later grouped by it; ValidTo feeds
                // the maximum validity date.
                if (creationModel.OnlineTicket?.CommonLayoutData?.TicketId != null && creationModel.OnlineTicket?.CommonLayoutData?.ValidTo != null)
                {
                    // A ticket without a barcode cannot be shown for inspection, so it is dropped.
                    if (!string.IsNullOrWhiteSpace(creationModel.OnlineTicket?.Barcode))
                    {
                        var maxDate = WalletHelper.GetMaximumValidToDate(creationModel.OnlineTicket.CommonLayoutData);
                        // Adds a 30 minute grace period: a ticket whose latest ValidTo is 10:00
                        // stays in the wallet until ValidToMax 10:30.
                        var validToMax = maxDate.AddMinutes(WalletHelper.AdditionalTimeValidToInMinutes);

                        var tariffVersion = creationModel.TariffVersion;

                        // Station and zone ids prefer the product relation and fall back to the
                        // sale's tariff point relation, then to an empty string; the payment type
                        // is cast through int, so both enums must keep matching numeric values.
                        walletItem = new WalletItem(creationModel.ServerTime, creationModel.OnlineTicket.CommonLayoutData)
                        {
                            Barcode = creationModel.OnlineTicket.Barcode,
                            User = creationModel.User,
                            IsExpired = false,
                            IsCancelled = creationModel.Order.CancellationState == Module.VasWebApi.Models.ProductSearch.CancellationStateEnum.Canceled,
                            OrderNumber = creationModel.Order.OrderNumber,
                            ExternalTicketId = creationModel.OnlineTicket.ExternalTicketId,
                            ReceiptReferenceNumber = creationModel.Sale.ReceiptReferenceNumber,
                            ValidToMax = validToMax,
                            IsRefunded = creationModel.Sale.IsRefunded,
                            BoughtInSystem = creationModel.TargetSystem,
                            PriceLevelId = creationModel.Sale.Product.Price.PriceLevelIdent,
                            GattungsId = creationModel.Sale.Product.IdentExternal,
                            TariffId = creationModel.Sale.Product.Pv,
                            TariffVersion = tariffVersion,
                            MaxEntitlements = creationModel.Sale.Product.EntitlementQuantity,
                            Entitlement = creationModel.NumberOfEntitlement,
                            StartStationId = string.IsNullOrWhiteSpace(creationModel.Sale.Product.Relation?.From?.Station?.Ident) ? creationModel.Sale.TariffPointRelation?.TariffPointStart?.Station?.Ident ?? "" : creationModel.Sale.Product.Relation?.From?.Station?.Ident,
                            StartTariffZoneId = string.IsNullOrWhiteSpace(creationModel.Sale.Product.Relation?.From?.Tariffzone?.Ident) ? creationModel.Sale.TariffPointRelation?.TariffPointStart?.Tariffzone?.Ident ?? "" : creationModel.Sale.Product.Relation?.From?.Tariffzone?.Ident,
                            DestStationId = string.IsNullOrWhiteSpace(creationModel.Sale.Product.Relation?.To?.Station?.Ident) ? creationModel.Sale.TariffPointRelation?.TariffPointEnd?.Station?.Ident ?? "" : creationModel.Sale.Product.Relation?.To?.Station?.Ident,
                            DestTariffZoneId = string.IsNullOrWhiteSpace(creationModel.Sale.Product.Relation?.To?.Tariffzone?.Ident) ? creationModel.Sale.TariffPointRelation?.TariffPointEnd?.Tariffzone?.Ident ?? "" : creationModel.Sale.Product.Relation?.To?.Tariffzone?.Ident,
                            TicketStatus = creationModel.OnlineTicket.TicketStatus,
                            DateUpdated = creationModel.ServerTime,
                            PayMethodInfo = creationModel.Order.PayMethod?.Info,
                            PayMethodMode = creationModel.Order.PayMethod?.PayMethodMode ?? Module.VasWebApi.Contracts.Payment.PayMethodModeEnum.InMemory,
                            PayMethodType = (Module.Ticketing.Contracts.GenericPayment.ChargeCardType)(int)(creationModel.Order.PayMethod?.ChargeCardType ?? Module.VasWebApi.Contracts.Payment.ChargeCardTypeEnum.Unknown),
                            RedeemUntil = creationModel.Sale.RedeemUntil,
                            TravellerCount = creationModel.TravellerCount
                        };
                    }
                }
            }

            return walletItem;
        }

        /// <summary>
        /// Builds entries for all models, silently dropping those that yield null; the result may
        /// be shorter than the input or empty.
        /// </summary>
        public List<WalletItem> CreateWalletItems(List<WalletItemCreationModel> creationModels)
        {
            var list = new List<WalletItem>();

            foreach (var creationModel in creationModels)
            {
                var wallet = CreateWalletItem(creationModel);

                if (wallet != null)
                {
                    list.Add(wallet);
                }
            }

            return list;
        }
    }
}
