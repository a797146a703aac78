/*
 * Carries display settings for a section: an info image and a list of InformationType values to
 * leave out.
 */
using System.Collections.Generic;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.App.Common.Enquiry.Models {
    public class SectionModelConfig {
        public IImage InfoImage { get; set; }

        public List<InformationType> IgnoreInformationTypes { get; set; }
    }
}
