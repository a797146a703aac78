/*
 * Pairs a display name with a list of transport mode types, so that several modes can be offered
 * as one named group.
 */
using System.Collections.Generic;

using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.App.Common.Enquiry.Configs
{
    public class GroupedModesOfTransport
    {
        public GroupedModesOfTransport(
            ITextResource name,
            List<MoTTypeEnum> types)
        {
            Name = name;
            Types = types;
        }

        public List<MoTTypeEnum> Types { get; }

        public ITextResource Name { get; }
    }
}
