/*
 * Extension method that turns an AdapterConfigurationEnum into the customization data of its
 * matching adapter configuration class. Most configurations are built without arguments. A few
 * receive the client settings, or the settings' tariff calculator config, and some Melravex Trias
 * cases get a fixed MIME type or a fixed calculator string. Default and any unlisted value return
 * a fresh CustomizationData with its defaults.
 */
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Client;

namespace Ralranor.TravelEnquiry.Custom
{
	// AbellioNasaHafasXmlAdapterConfig
	// MrbAdapterConfig
	// TelviliaEfaAdapterConfig
	// VmsEfaAdapterConfig
	// VvvEfaAdapterConfig
	// DorlerixEfaAdapterConfig
	// MvvEfaAdapterConfig
	// WftEfaAdapterConfig
	// WftTrias11AdapterConfig
	// MelravexTrias12AdapterConfig
	// OtonTrias12AdapterConfig
	// DorlerixTriasAdapterConfig
	// BrbBobMeridianDefasAdapterConfig
	// HeagHafasXmlAdapterConfig
	// MelravexEfaAdapterConfig

	public static class AdapterConfigurationUtil
	{
		/// <summary>
		/// Each listed case creates a new configuration object, so every call returns a newly built
		/// CustomData instance.
		/// </summary>
		public static ICustomizationData GetCustomizationData(this AdapterConfigurationEnum config, TravelEnquiryClientSettings settings)
		{
			IAdapterConfiguration customConfig = null;

			switch (config)
			{
				case AdapterConfigurationEnum.Multi_Mrb:
					customConfig = new MrbAdapterConfig();
					break;
				case AdapterConfigurationEnum.Efa_Telvilia:
					customConfig = new TelviliaEfaAdapterConfig();
					break;
				case AdapterConfigurationEnum.Efa_Vms:
					customConfig = new VmsEfaAdapterConfig();
					break;
				case AdapterConfigurationEnum.Efa_Vvv:
					customConfig = new VvvEfaAdapterConfig();
					break;
				case AdapterConfigurationEnum.Efa_Dorlerix:
					// Only some configurations take the client settings; those passing
					// settings.WelveRelTarifrechnerConfig read a member of settings, so settings must
					// not be null for them.
					customConfig = new DorlerixEfaAdapterConfig(settings);
					break;
				case AdapterConfigurationEnum.Efa_Mvv:
					customConfig = new MvvEfaAdapterConfig();
					break;
				case AdapterConfigurationEnum.Efa_Wft:
					customConfig = new WftEfaAdapterConfig();
					break;
				case AdapterConfigurationEnum.Efa_Melravex:
					customConfig = new MelravexEfaAdapterConfig();
					break;
				case AdapterConfigurationEnum.Trias11_Wft:
					customConfig = new WftTrias11AdapterConfig();
					break;
				case AdapterConfigurationEnum.Trias12_Melravex:
					// Dereferences settings, so a null settings object fails here, unlike the
					// cases that pass settings through unchanged.
					customConfig = new MelravexTrias12AdapterConfig(AdapterConfigurationEnum.Trias12_Melravex, settings.WelveRelTarifrechnerConfig);
					break;
				case AdapterConfigurationEnum.Trias12_Bw:
					customConfig = new OtonTrias12AdapterConfig();
					break;
				case AdapterConfigurationEnum.Trias12_Melravex_MimeTypeTextXml:
					// Same class as Trias12_Melravex, with "text/xml" given as a third argument.
					customConfig = new MelravexTrias12AdapterConfig(AdapterConfigurationEnum.Trias12_Melravex_MimeTypeTextXml, settings.WelveRelTarifrechnerConfig, "text/xml");
					break;
				case AdapterConfigurationEnum.Trias12_Melravex_TcTest:
					// Passes a fixed MIME type and a fixed calculator string instead of the
					// settings' config, so settings is not read in this case.
					customConfig = new MelravexTrias12AdapterConfig(AdapterConfigurationEnum.Trias12_Melravex_TcTest, "text/xml", "https://tarifrechner-test.example/app|YOUR_AUTH_TOKEN");
					break;
				case AdapterConfigurationEnum.Trias12_Melravex_Tc:
					customConfig = new MelravexTrias12AdapterConfig(AdapterConfigurationEnum.Trias12_Melravex_Tc, "text/xml", "https://tarifrechner-api.example/tc|");
					break;
				case AdapterConfigurationEnum.Trias12_Dorlerix:
					customConfig = new DorlerixTriasAdapterConfig(settings);
					break;
				case AdapterConfigurationEnum.Defas_BrbBobMeridian:
					customConfig = new BrbBobMeridianDefasAdapterConfig();
					break;
				case AdapterConfigurationEnum.HafasXml_Heag:
					customConfig = new HeagHafasXmlAdapterConfig(settings);
					break;
				case AdapterConfigurationEnum.HafasXml_Nasa:
					customConfig = new AbellioNasaHafasXmlAdapterConfig();
					break;
				case AdapterConfigurationEnum.WebItGatWay_Melravex:
					// Reuses the HafasXml_Nasa configuration, so the returned AdapterConfiguration
					// is HafasXml_Nasa, not WebItGatWay_Melravex.
					customConfig = new AbellioNasaHafasXmlAdapterConfig();
					break;

				// Returns immediately, skipping the final null check, because no configuration
				// object is created.
				case AdapterConfigurationEnum.Default:
				default:
					return new CustomizationData();
			}
			// Every listed case assigns customConfig, so the fallback applies only if that stops
			// being true.
			return customConfig != null ? customConfig.CustomData : new CustomizationData();
		}
	}
}
