using System;
using System.Collections.Generic;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Dordalio.Theme;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.App.Dordalio.Settings
{
   /// <summary>
   /// Supplies converters that map transport modes and location types to Dordalio icons.
   /// </summary>
   public class DordalioTypeConverter : IPlatformTypeConverterProvider{

    public IEnumerable<PlatformTypeConverter> ProvidePlatformConverters() {
        yield return new PlatformTypeConverter<MoTTypeEnum, IImage>(ConvertMotToWtaImage);
        yield return new PlatformTypeConverter<TypedLocationTypeEnum, IImage>(ConvertTypedLocationTypeToWtaImage);
    }

    private IImage ConvertMotToWtaImage(MoTTypeEnum value)
    {
        // Several modes share an icon: all, regional bus and rail replacement show the bus icon.
        // TravelEnquiry has no members for the older aircraft, state train, EC/IC and tourist bus.
        switch (value)
        {
            case MoTTypeEnum.UnknownOrAll:
                return DordalioImageRessource.ICON_MOT_BUS;
            case MoTTypeEnum.Underground:
                return DordalioImageRessource.ICON_MOT_UNDERGROUND;
            case MoTTypeEnum.SuburbanTrain:
                return DordalioImageRessource.ICON_MOT_TRAIN;
            case MoTTypeEnum.Tram:
                return DordalioImageRessource.ICON_MOT_TRAM;
            case MoTTypeEnum.HighSpeedTrain:
                return DordalioImageRessource.ICON_MOT_HIGHSPEEDTRAIN;
            case MoTTypeEnum.RegionalBus:
                return DordalioImageRessource.ICON_MOT_BUS;
            case MoTTypeEnum.RailReplacementService:
                return DordalioImageRessource.ICON_MOT_BUS;
            case MoTTypeEnum.AirportShuttle:
                return DordalioImageRessource.ICON_MOT_AIRPORTSHUTTLE;
            case MoTTypeEnum.Ferry:
                return DordalioImageRessource.ICON_MOT_FERRY;
            case MoTTypeEnum.OnDemandTraffic:
                return DordalioImageRessource.ICON_MOT_ONDEMAND;
            case MoTTypeEnum.Walk:
                return DordalioImageRessource.ICON_WALK;
            case MoTTypeEnum.FunicularService:
                return DordalioImageRessource.ICON_MOT_FUNICULARSERVICE;
            case MoTTypeEnum.Ropeway:
                return DordalioImageRessource.ICON_MOT_ROPEWAY;
            case MoTTypeEnum.Trolleybus:
                return DordalioImageRessource.ICON_MOT_TROLLEYBUS;
            // Any enum value without a case, including one added later, throws instead of falling
            // back to a default icon.
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }

    private IImage ConvertTypedLocationTypeToWtaImage(TypedLocationTypeEnum value) {
        switch (value)
        {
            // Location types with no icon of their own (unknown, city) show the unknown icon.
            // TravelEnquiry has no members for the older parking zones, region and feature.
            case TypedLocationTypeEnum.UnknownOrAll:
                return DordalioImageRessource.ICON_UNKNOWN;
            case TypedLocationTypeEnum.Stop:
                return DordalioImageRessource.ICON_STOP;
            case TypedLocationTypeEnum.Address:
                return DordalioImageRessource.ICON_ADDRESS;
            case TypedLocationTypeEnum.POI:
                return DordalioImageRessource.ICON_POI;
            case TypedLocationTypeEnum.Coordinate:
                return DordalioImageRessource.ICON_COORDINATE;
            case TypedLocationTypeEnum.City:
                return DordalioImageRessource.ICON_UNKNOWN;
            // Unlisted location types throw in the same way as unlisted transport modes.
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
}
