/*
 * Builds a test overlay whose header, detail text and button rows are all chosen by one
 * TestOverlayType given to the constructor. SetOverlayText pairs a short or long header with a
 * short or long detail text. SetDatasource adds zero, one or five rows of the same command-less
 * button. For example, LargeHeaderDetailAndDatasource yields the long header, the long detail text
 * and five buttons, while NoDatasource yields the short texts and no added rows.
 */
using System.Collections.Generic;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays
{
    /// <summary>
    /// Overlay for checking layout with long or short texts and differing numbers of buttons,
    /// chosen by TestOverlayType.
    /// </summary>
    public class CiboTestOverlay : BaseCiboOverlay
    {
        /// <summary>
        /// Short header, used where the case under test is the detail text or the missing
        /// datasource.
        /// </summary>
        private const string DefaultHeader = "Default Header";
        /// <summary>
        /// Sentence-length header, used by the three cases that test a long header.
        /// </summary>
        private const string LargeHeaderText = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Quisque quis.";

        /// <summary>
        /// Detail text a few sentences long, paired with the long header or with the no-datasource
        /// case.
        /// </summary>
        private const string DefaultDetailText =
            @"Lorem ipsum dolor sit amet, consectetur adipiscing elit.Cras bibendum facilisis magna sed dapibus.Pellentesque velit justo, consequat sit amet venenatis sit amet, gravida sit amet odio. Fusce ut auctor.";

        /// <summary>
        /// Detail text several hundred words long, used by the cases that test a long detail area.
        /// </summary>
        private const string LargeDetailText =
            @"Lorem ipsum dolor sit amet, consectetur adipiscing elit. Nulla tempor metus a consequat luctus. Nullam aliquet dui a elementum rutrum. Quisque eu euismod est. Nunc aliquet, elit vel pulvinar cursus, velit velit auctor sem, eu commodo mauris elit at nisl. Etiam malesuada vehicula tempus. Class aptent taciti sociosqu ad litora torquent per conubia nostra, per inceptos himenaeos. Vivamus congue, quam sit amet viverra egestas, nulla magna gravida lacus, vel porttitor orci metus id mauris. Fusce feugiat efficitur felis congue ultricies. Curabitur fringilla vitae diam euismod porta. Vestibulum commodo velit at tempus consectetur. Interdum et malesuada fames ac ante ipsum primis in faucibus. Aliquam nisl orci, consequat vitae turpis in, eleifend finibus ipsum. Vivamus elementum orci in commodo posuere. Nulla facilisi. Curabitur pharetra felis lacus, ac consequat neque condimentum pellentesque.Duis gravida, dui in commodo bibendum, lorem neque semper enim, laoreet tincidunt odio tellus eget dolor. Sed vehicula orci vel lectus gravida, in fermentum massa auctor.Fusce hendrerit facilisis molestie. Nullam in elit pretium, tincidunt ipsum at, auctor velit. Aliquam at tincidunt eros. Mauris vehicula erat non fermentum tincidunt. Pellentesque a fringilla quam. Phasellus cursus a nulla maximus tempor. Sed sagittis nec quam id aliquam. Cras sit amet ullamcorper magna.Vivamus fringilla faucibus lectus, sed posuere tortor dictum sit amet.Quisque eget odio neque. Suspendisse potenti. Praesent at tortor feugiat tortor ornare mattis.Mauris scelerisque eros id dui laoreet, et viverra quam faucibus. Aenean sed nisl sit amet lorem porta pellentesque quis vel enim.Proin dignissim, nibh sit amet vulputate mattis.";

        /// <summary>
        /// Type is assigned first because both setup calls switch on it.
        /// </summary>
        public CiboTestOverlay(IAppContext app, TestOverlayType type) : base(app)
        {
            Type = type;
            SetOverlayText();
            SetDatasource();
        }

        public TestOverlayType Type { get; }

        /// <summary>
        /// Picks one of four header and detail pairs; a Type with no case here leaves both texts
        /// unset.
        /// </summary>
        private void SetOverlayText()
        {
            switch (Type)
            {
                case TestOverlayType.LargeHeaderText:
                    HeaderText = LargeHeaderText;
                    DetailText = DefaultDetailText;
                    break;
                case TestOverlayType.LargeDetailText:
                    HeaderText = DefaultHeader;
                    DetailText = LargeDetailText;
                    break;
                // Both large types share the long texts; they differ only in their buttons.
                case TestOverlayType.LargeHeaderAndDetailText:
                case TestOverlayType.LargeHeaderDetailAndDatasource:
                    HeaderText = LargeHeaderText;
                    DetailText = LargeDetailText;
                    break;
                // NoDatasource gets short texts and no buttons, since SetDatasource has no case
                // for it.
                case TestOverlayType.NoDatasource:
                    HeaderText = DefaultHeader;
                    DetailText = DefaultDetailText;
                    break;
            }
        }

        /// <summary>
        /// Builds the button rows after the texts are set. NoDatasource, and any Type not covered
        /// below, add nothing to DatasourceList.
        /// </summary>
        private void SetDatasource()
        {
            // This button has no command, so pressing it does nothing.
            var button = new StyledButtonMenuItem(CoreApp, PrimaryButtonColors) {Title = "Test Button"};

            // Row count by Type: one row for the three cases that test only long texts, five rows
            // for LargeHeaderDetailAndDatasource, and none otherwise.
            switch (Type)
            {
                case TestOverlayType.LargeHeaderText:
                case TestOverlayType.LargeDetailText:
                case TestOverlayType.LargeHeaderAndDetailText:
                    // A single row is enough here, since these cases test only the text areas.
                    DatasourceList.Add(button);
                    break;
                case TestOverlayType.LargeHeaderDetailAndDatasource:
                    // The same item instance is added five times to fill the list; all five rows
                    // share one object.
                    DatasourceList.AddRange(new List<StyledButtonMenuItem>
                        {button, button, button, button, button});
                    break;
            }
        }
    }
}
