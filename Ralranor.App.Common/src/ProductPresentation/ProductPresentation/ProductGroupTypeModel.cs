/*
 * Presents one product group, or one concrete product within it, as a menu entry of the product
 * shop. The constructor stores the tariff and group data, resolves its services from the app, and
 * then builds the entitlement slots and subtitle texts once, so those values stay fixed for the
 * instance. The image is resolved lazily on first read, either as a small icon or as a large shop
 * image looked up through the product service's tariffs. The product name is split into segments,
 * which are laid out on one line for the big layout and on two lines for the small one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.PurchaseConfiguration;

using ProductItem = Ralranor.App.Common.ProductPresentation.ProductParameter.ProductItem;
using EntitlementContainerConfig = Ralranor.App.Common.Models.EntitlementContainerConfig;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Extensions;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using Ralranor.App.Core;



namespace Ralranor.App.Common.ProductPresentation.ProductPresentation
{
    public class ProductGroupTypeModel : MenuItem
    {

        private readonly ICoreApp _coreApp;
        private readonly IProductService _productService;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly EntitlementContainerConfig _entitlementContainerConfig;
        /// <summary>
        /// Priority 1 selects the big layout and 2 the small icon. Image treats every value other
        /// than 2 as the big shop-image case.
        /// </summary>
        private readonly int _priority;
        /// <summary>
        /// Cache for Image. Null means no image has been found yet, so the lookup runs again on
        /// each read until it yields one.
        /// </summary>
        private IImage _image;

        public ProductGroupTypeModel(ICoreApp coreApp, ProductGroupType productGroupRefType, string tariffId, DateTime tariffVersion, int priority, ProductPresentationGroupType groupType = ProductPresentationGroupType.Default, ProductItem productItem = null)
        {
            _coreApp = coreApp;
            TariffId = tariffId;
            TariffVersion = tariffVersion;
            _priority = priority;
            ProductGroupRefType = productGroupRefType;
            GroupType = groupType;
            ProductItem = productItem;
            // The untranslated title value is used as the UI test automation id; it is null when
            // the group or its title is missing.
            TestAutomationId = ProductGroupRefType?.Title?.Value;
            // True only for priority 1.
            IsBigImage = _priority - 1 == 0;

            // Services are resolved before InitEntitlements, which reads the entitlement config
            // and the resource cache; calling it earlier would leave both null.
            _entitlementContainerConfig = coreApp.GetService<EntitlementContainerConfig>();
            _productService = coreApp.GetService<IProductService>();
            _resourcesCacheService = coreApp.GetService<IResourcesCacheService>();

            InitEntitlements(groupType, productItem);
        }

        public string TariffId { get; }

        public DateTime TariffVersion { get; }

        public IImage PriceLevelImage { get; set; }

        public IImage Image
        {
            get
            {
                if (_image == null)
                {
                    // Priority 2 looks only at the group's icon resource. If there is none, or it
                    // maps to no known image, Image stays null for this priority and does not fall
                    // back to the shop image.
                    if (_priority == 2) //Small image => get icon image
                    {
                        RessourceMapTypeNamedRessource namedRessource = ProductGroupRefType?.Images?.NamedRessource?.FirstOrDefault(n => n.Name == NamedRessourceName.ICON_IMAGE);

                        //Bestimmte GLYPH in der resource. Der Name wird mit einer fixen Enum vom Typ IImage verglichen,
                        //um die entsprechende Appication Base - mapping zu verwenden.
                        if (namedRessource != null &&
                            StaticCommonProductPresentationUtil.GetImageEnum(namedRessource.Res.Value,
                                out IImage imaleColor))
                        {
                            _image = imaleColor;
                        }
                    }
                    else //Big image get shop image
                    {

                        // Without a product item the product-specific lookup is skipped and the
                        // group's own shop image is used. With one, the tariff must match the
                        // item's id and its resolved version, or only the version when the id is
                        // blank; if nothing matches, the first tariff of the presentation is
                        // taken.
                        if (ProductItem != null)
                        {
                            //needed to get latest tariff
                            var possibleTariffVersion = _productService.GetPossibleTariffVersion(ProductItem.TariffId, ProductItem.TariffVersion);

                            //Get presentation from tariff, first by tariff id, if not set first by version
                            var tariff = string.IsNullOrWhiteSpace(ProductItem.TariffId)
                                ? _productService.ProductPresentation.Tariffs.FirstOrDefault(t => t.Version == possibleTariffVersion)
                                    ?? _productService.ProductPresentation.Tariffs.First()
                                : _productService.ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == ProductItem.TariffId && t.Version == possibleTariffVersion)
                                    ?? _productService.ProductPresentation.Tariffs.First();
                            if (tariff != null)
                            {
                                //find priced product in tariff
                                var product = tariff.Products.FirstOrDefault(p => p.Id == ProductItem.ProductRefId);

                                if (product != null)
                                {
                                    // Only the product's SHOP_IMAGE named resource is consulted
                                    // here.
                                    RessourceMapTypeNamedRessource namedRessource = product.Images?.NamedRessource?.FirstOrDefault(n => n.Name == NamedRessourceName.SHOP_IMAGE);

                                    if (namedRessource != null)
                                    {
                                        // The resource value with a _SHOP suffix is tried before
                                        // the plain value, so a value X first looks for X_SHOP and
                                        // uses X only if that name is unknown.
                                        if (StaticCommonProductPresentationUtil.GetImageEnum(namedRessource.Res.Value + "_SHOP", out IImage image))
                                        {
                                            _image = image;
                                        }
                                        else if (StaticCommonProductPresentationUtil.GetImageEnum(namedRessource.Res.Value, out IImage imageColor))
                                        {
                                            _image = imageColor;
                                        }
                                    }
                                }
                            }
                        }

                        // Reached when no product item is given, when the tariff has no product
                        // with the item's ProductRefId, or when its resource maps to no image.
                        if (_image == null)
                        {
                            _image = LoadStandardLargeImage();
                        }
                    }
                }
                return _image;
            }
        }


        /// <summary>
        /// Thin wrappers over the resource cache: GetResString serves general app texts and
        /// GetTariffResString serves tariff-specific ones.
        /// </summary>
        string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        string GetTariffResString(ITextResource textResource)
        {
            return _resourcesCacheService.GetTariffResString(textResource);
        }

        /// <summary>
        /// Uses the same _SHOP-then-plain lookup as Image, but on the group's own SHOP_IMAGE
        /// resource. Returns null when the group has no such resource or when neither name is a
        /// known image.
        /// </summary>
        IImage LoadStandardLargeImage()
        {
            IImage image = null;
            RessourceMapTypeNamedRessource namedRessource = ProductGroupRefType.Images?.NamedRessource?.FirstOrDefault(n => n.Name == NamedRessourceName.SHOP_IMAGE);

            if (namedRessource != null)
            {
                if (StaticCommonProductPresentationUtil.GetImageEnum(namedRessource.Res.Value + "_SHOP", out IImage largeImage))
                {
                    image = largeImage;
                }
                else if (StaticCommonProductPresentationUtil.GetImageEnum(namedRessource.Res.Value, out IImage imageColor))
                {
                    image = imageColor;
                }
            }

            return image;

        }


        public bool IsBigImage { get; }

        public bool IsSmallImage => !IsBigImage;

        public ProductGroupType ProductGroupRefType { get; }

        public ProductPresentationGroupType GroupType { get; }

        public ProductItem ProductItem { get; }

        /// <summary>
        /// Resolves the title label through the tariff resources and falls back to the label
        /// itself. It is empty when the title is missing or blank.
        /// </summary>
        public string ProductName => StaticCommonProductPresentationUtil.GetString(ProductGroupRefType?.Title?.Value, _resourcesCacheService, TariffId);

        /// <summary>
        /// The first name segment as split by ProductPresentationUtil, or empty for a blank name.
        /// </summary>
        private string Line1 => !string.IsNullOrWhiteSpace(ProductName) ? ProductPresentationUtil.GetSubstring(ProductName, 0) : "";

        /// <summary>
        /// All segments after the first, joined without a separator. With three segments this is
        /// segment 1 followed directly by segment 2; with one segment or none it is empty.
        /// </summary>
        private string Line2
        {
            get
            {
                int count = ProductPresentationUtil.CountSubstrings(ProductName);

                if (count > 1)
                {
                    string tmp = ProductPresentationUtil.GetSubstring(ProductName, 1);

                    if (count > 2)
                    {
                        for (int i = 2; i < count; i++)
                        {
                            tmp += ProductPresentationUtil.GetSubstring(ProductName, i);
                        }
                    }

                    return tmp;
                }
                return "";
            }
        }
        /// <summary>
        /// The big layout puts the whole name on one line and collapses each run of whitespace to a
        /// single space without trimming, so Line1 "A" with an empty Line2 gives "A ". The small
        /// layout shows only the first segment here.
        /// </summary>
        public string ProductNameLine1
        {
            get
            {
                if (IsBigImage)
                {
                    string result = Line1 + " " + Line2;
                    if (string.IsNullOrWhiteSpace(result))
                    {
                        return "";
                    }
                    return Regex.Replace(Line1 + " " + Line2, @"\s+", " ");
                }
                else return Line1;
            }
        }

        /// <summary>
        /// Only the small layout uses a second line. It is always empty for the big layout, which
        /// makes ProductNameLine2Visible false there.
        /// </summary>
        public string ProductNameLine2
        {
            get
            {
                if (!IsBigImage) return Line2;
                else return "";
            }
        }

        public bool ProductNameLine2Visible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ProductNameLine2);
            }
        }

        /// <summary>
        /// All entitlement slots. EntitlementsPartOne and EntitlementsPartTwo hold the same slots
        /// split into two chunks.
        /// </summary>
        public IDataSource<EntitlementsModel> Entitlements
        {
            get { return Get<IDataSource<EntitlementsModel>>(); }
            set { Set(value); }
        }

        public IDataSource<EntitlementsModel> EntitlementsPartOne
        {
            get { return Get<IDataSource<EntitlementsModel>>(); }
            set { Set(value); }
        }

        public IDataSource<EntitlementsModel> EntitlementsPartTwo
        {
            get { return Get<IDataSource<EntitlementsModel>>(); }
            set { Set(value); }
        }

        public string Subtitle { get; private set; }

        public string InfoText { get; private set; }

        public string LongSubtitle { get; set; }

        /// <summary>
        /// Only a product item inside a Produkt group gets slots, a parameter-based subtitle, a
        /// redeem date and a long subtitle. Any other group takes its subtitle from its group
        /// description resources.
        /// </summary>
        private void InitEntitlements(ProductPresentationGroupType groupType,ProductItem productItem)
        {
            var entitlementsModel = new List<EntitlementsModel>();

            if(productItem != null && groupType == ProductPresentationGroupType.Produkt)
            { 
                for (int i = 0; i < productItem.MaxEntitlements; i++)
                {
                    // Slots below the number already activated show as used and the rest show as
                    // active. For example, with 4 slots and 1 activated, slot 1 is used and slots
                    // 2 to 4 are active.
                    bool activ = productItem.EntitlementsActivated <=  i;
                    int number = i + 1;

                    var entitlement = new EntitlementsModel(activ, number, _entitlementContainerConfig);
                    entitlementsModel.Add(entitlement);
                }
            }

            // A single slot, or none, takes the else branch, so all three sources are empty and no
            // slot is shown.
            if (entitlementsModel.Count > 1)
            {
                // The chunk size is half the slot count rounded up, so 5 slots give 3 and 4 slots
                // give 2.
                int divisor = (int) Math.Ceiling(entitlementsModel.Count / 2f);
                var chunks = entitlementsModel.ChunkBy(divisor);

                Entitlements = new InMemoryDataSource<EntitlementsModel>(entitlementsModel);
                EntitlementsPartOne = new InMemoryDataSource<EntitlementsModel>(chunks[0]);
                EntitlementsPartTwo = new InMemoryDataSource<EntitlementsModel>(chunks[1]);
            }
            else
            {
                Entitlements = new InMemoryDataSource<EntitlementsModel>(new List<EntitlementsModel>());
                EntitlementsPartOne = new InMemoryDataSource<EntitlementsModel>(new List<EntitlementsModel>());
                EntitlementsPartTwo = new InMemoryDataSource<EntitlementsModel>(new List<EntitlementsModel>());
            }

            if (productItem != null && groupType == ProductPresentationGroupType.Produkt) 
            {
                // The price level is cast directly. The Via parameter is accepted as either a
                // ViaParameter or a PriceLevelParameter and is null when it is neither.
                var priceLevel = (PriceLevelParameter)productItem.GetParameter(ParamOnScreenTypeType.Pricelevel);
                var via = productItem.GetParameter(ParamOnScreenTypeType.Via) as ViaParameter ??
                          productItem.GetParameter(ParamOnScreenTypeType.Via) as PriceLevelParameter;

                PriceLevelImage = priceLevel?.PriceLevelIcon;

                var tariffClass = (TariffClassParameter)productItem.GetParameter(ParamOnScreenTypeType.Tariffclass);
                // Subtitle priority is tariff class, then price level, then via. The tariff class
                // falls back from its title only when the title is null and gets the price level
                // appended after " - "; the price level and via fall back to their selected item
                // text when their title is blank.
                if (tariffClass != null)
                {
                    Subtitle = tariffClass?.Title ?? tariffClass?.SelectedItemAsString;

                    if (priceLevel != null)
                    {
                        Subtitle += " - "+(string.IsNullOrWhiteSpace(priceLevel.Title) ? priceLevel.SelectedItemAsString : priceLevel.Title);
                    }
                }
                else if (priceLevel != null)
                {
                    Subtitle = string.IsNullOrWhiteSpace(priceLevel?.Title) ? priceLevel?.SelectedItemAsString : priceLevel.Title;
                }
                else if (via != null)
                {
                    Subtitle = string.IsNullOrWhiteSpace(via?.Title) ? via?.SelectedItemAsString : via.Title;
                }

                // InfoText stays null when the product has no redeem date.
                if (productItem.RedeemUntil != null)
                {
                    InfoText = string.Format(GetResString(Module.Ticketing.Text.REDEEM_UNTIL_INFO_FORMAT),
                        productItem.RedeemUntil.Value.ToString("dd.MM.yyyy"));
                }

                // Each parameter adds at most one line to LongSubtitle. Appending starts from the
                // current value, which is null at first and is concatenated as an empty string.
                foreach (ProductParameterApp param in productItem.Parameters)
                {
                    if (param.Type == ParamOnScreenTypeType.Start)
                    {
                        if (param.SelectedValue is StartParameter startParameter)
                        {
                            if (!string.IsNullOrWhiteSpace(startParameter.Station?.Name) ||
                                !string.IsNullOrWhiteSpace(startParameter.TariffZone?.Name))
                            {
                                // The station name is used when it is not null, otherwise the
                                // tariff zone name.
                                var stationName = startParameter.Station?.Name ?? startParameter.TariffZone?.Name;
                                LongSubtitle += GetResString(Module.Ticketing.Text.FROM) + " " + stationName +
                                                Environment.NewLine;
                                // continue stops a named start parameter from also being added by
                                // the generic branch below. A start parameter with no name falls
                                // through to that branch.
                                continue;
                            }
                        }
                    }

                    if (param.Type == ParamOnScreenTypeType.Dest)
                    {
                        if (param.SelectedValue is DestParameter destParameter)
                        {
                            if (!string.IsNullOrWhiteSpace(destParameter.Station?.Name) ||
                                !string.IsNullOrWhiteSpace(destParameter.TariffZone?.Name))
                            {
                                var stationName = destParameter.Station?.Name ?? destParameter.TariffZone?.Name;
                                LongSubtitle += GetResString(Module.Ticketing.Text.TO) + " " + stationName +
                                                Environment.NewLine;
                                continue;
                            }
                        }
                    }

                    // Via lines get the VIA prefix. Any other non-empty parameter with a selected
                    // value, except the price level description, adds its value text alone.
                    if (param.Type == ParamOnScreenTypeType.Via &&
                        param.SelectedValue != null)
                     {
                        LongSubtitle += GetResString(Module.Ticketing.Text.VIA) + " " + param.SelectedValue.SelectedItemAsString +
                                        Environment.NewLine;
                    }
                    else if (!param.IsEmpty &&
                             param.Type != Module.PurchaseConfiguration.ParamOnScreenTypeType.Priceleveldescription &&
                             param.SelectedValue != null )
                    {
                        LongSubtitle += param.SelectedValue.SelectedItemAsString + Environment.NewLine;
                    }
                }

                // Drops the single trailing newline left by the last appended line.
                if (!string.IsNullOrEmpty(LongSubtitle) && LongSubtitle.EndsWith(Environment.NewLine))
                {
                    LongSubtitle = LongSubtitle.Remove(LongSubtitle.Length - Environment.NewLine.Length);
                }
            }
            else
            {
                if (ProductGroupRefType?.TextElements?.NamedRessource != null)
                {
                    // Every GROUP_DESCRIPTION resource with mime Item0 overwrites Subtitle, so the
                    // last match wins.
                    foreach (RessourceMapTypeNamedRessource namedRessource in ProductGroupRefType.TextElements.NamedRessource)
                    {
                        if (namedRessource.Name == NamedRessourceName.GROUP_DESCRIPTION && namedRessource.Res != null && namedRessource.Res.Mime == RessourceRefTypeMime.Item0)
                        {
                            string text;
                            //Versuch Language-Konstante aus GUIKonstante zu übersetzen
                            var textRessource = StaticCommonProductPresentationUtil.GetTextResource(_coreApp,
                                namedRessource.Res.Value, TariffId);
                            // A text resource from the tariff text cache is preferred; otherwise
                            // the label goes through GetString, which falls back to the label
                            // itself.
                            if (textRessource != null)
                            {
                                text = GetTariffResString(textRessource);
                            }
                            else
                            {
                                text = StaticCommonProductPresentationUtil.GetString(namedRessource.Res.Value,
                                    _resourcesCacheService, TariffId);
                            }
                            Subtitle = ProductPresentationUtil.RemoveDelimiter(text, true);
                        }
                    }
                }
            }
        }
    }
}
