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
        // Several modes share an icon: ALL, aircraft, regional bus, rail replacement and tourist
        // bus all show the bus icon, and state and EC/IC trains show the train icon.
        switch (value)
        {
            case MoTTypeEnum.ALL:
                return DordalioImageRessource.ICON_MOT_BUS;
            case MoTTypeEnum.Aircraft:
                return DordalioImageRessource.ICON_MOT_BUS;
            case MoTTypeEnum.City_Rail:
                return DordalioImageRessource.ICON_MOT_UNDERGROUND;
            case MoTTypeEnum.Commuter_Train:
                return DordalioImageRessource.ICON_MOT_TRAIN;
            case MoTTypeEnum.Light_rail:
                return DordalioImageRessource.ICON_MOT_TRAM;
            case MoTTypeEnum.High_speed_train:
                return DordalioImageRessource.ICON_MOT_HIGHSPEEDTRAIN;
            case MoTTypeEnum.Bus_regional_train:
                return DordalioImageRessource.ICON_MOT_BUS;
            case MoTTypeEnum.State:
                return DordalioImageRessource.ICON_MOT_TRAIN;
            case MoTTypeEnum.EC_IC:
                return DordalioImageRessource.ICON_MOT_TRAIN;
            case MoTTypeEnum.Rail_replacement_transport:
                return DordalioImageRessource.ICON_MOT_BUS;
            case MoTTypeEnum.Tourist_bus:
                return DordalioImageRessource.ICON_MOT_BUS;
            case MoTTypeEnum.AirportShuttle:
                return DordalioImageRessource.ICON_MOT_AIRPORTSHUTTLE;
            case MoTTypeEnum.Ship:
                return DordalioImageRessource.ICON_MOT_FERRY;
            case MoTTypeEnum.Train_Taxi:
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
            // Location types with no icon of their own (none, parking zones, region, feature,
            // city) all show the unknown icon.
            case TypedLocationTypeEnum.CP_NONE:
                return DordalioImageRessource.ICON_UNKNOWN;
            case TypedLocationTypeEnum.CP_STOP:
                return DordalioImageRessource.ICON_STOP;
            case TypedLocationTypeEnum.CP_ADDRESS:
                return DordalioImageRessource.ICON_ADDRESS;
            case TypedLocationTypeEnum.CP_POI:
                return DordalioImageRessource.ICON_POI;
            case TypedLocationTypeEnum.CP_PARKINGZONES:
                return DordalioImageRessource.ICON_UNKNOWN;
            case TypedLocationTypeEnum.CP_COORD:
                return DordalioImageRessource.ICON_COORDINATE;
            case TypedLocationTypeEnum.CP_REGION:
                return DordalioImageRessource.ICON_UNKNOWN;
            case TypedLocationTypeEnum.CP_FEATURE:
                return DordalioImageRessource.ICON_UNKNOWN;
            case TypedLocationTypeEnum.CP_CITY:
                return DordalioImageRessource.ICON_UNKNOWN;
            // Unlisted location types throw in the same way as unlisted transport modes.
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
}
