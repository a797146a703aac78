/*
 * Deserializes a ProductPresentation document with XmlSerializer and checks that attributes,
 * nested arrays and defaults come through. The second group sets only Pos, so its other values
 * show the defaults the model declares.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Ralranor.App.Module.PurchaseConfiguration;
using Xunit;

namespace Ralranor.Tests.PurchaseConfiguration
{
    public class ProductPresentationReadingTests
    {
        /// <summary>
        /// Parses the UTF-8 bytes of the string, and the stream is disposed once the object is
        /// read.
        /// </summary>
        private static T Read<T>(string xml)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        [Fact]
        public void ReadsGroupsWithTheirAttributesAndDefaults()
        {
            var presentation = Read<ProductPresentation>(
                "<ProductPresentation AppName=\"App\" AppVersion=\"1.2\" Language=\"en\">" +
                "<Groups><Group Pos=\"1\" MaxEntries=\"4\" Priority=\"7\" PvFilter=\"PV1\"><ProductGroupRefs><ProductGroupRef/><ProductGroupRef/></ProductGroupRefs></Group>" +
                "<Group Pos=\"2\"/></Groups>" +
                "<Tariffs><Tariff/></Tariffs></ProductPresentation>");

            Assert.Equal("App", presentation.AppName);
            Assert.Equal("1.2", presentation.AppVersion);
            Assert.Equal(ProductPresentationLanguage.en, presentation.Language);
            // AppOS is absent from the root element, so the serializer leaves its Specified flag
            // false.
            Assert.False(presentation.AppOSSpecified);
            Assert.Single(presentation.Tariffs);
            Assert.Equal(2, presentation.Groups.Length);

            var first = presentation.Groups[0];
            Assert.Equal(1, first.Pos);
            Assert.Equal(4, first.MaxEntries);
            Assert.Equal(7, first.Priority);
            Assert.Equal("PV1", first.PvFilter);
            Assert.Equal(2, first.ProductGroupRefs.Length);

            var second = presentation.Groups[1];
            // Type, MaxEntries and Priority are not in the XML, so these are the model's defaults.
            Assert.Equal(ProductPresentationGroupType.@static, second.Type);
            Assert.Equal(1, second.MaxEntries);
            Assert.Equal(2, second.Priority);
        }
    }
}
