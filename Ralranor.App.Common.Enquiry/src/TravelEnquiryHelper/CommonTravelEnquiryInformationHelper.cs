/*
 * Finds and collects travel notices on connections and their sections, counting a notice only when
 * its Content holds non-whitespace text. The constructor sorts every InformationType value once
 * into two lists: RELATED_SECTION_INFORMATION and ICE_RECOMMENDATION_NOTICE as important, and all
 * others as normal. The two getters hand out those same list instances, which callers can pass
 * back as filters to CheckSectionForInformation. Because the class is one shared instance,
 * changing a returned list changes it for every later caller.
 */
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Enquiry.TravelEnquiryHelper
{
    /// <inheritdoc />
    public class CommonTravelEnquiryInformationHelper : ITravelEnquiryInformationHelper
    {
        private readonly List<InformationType> _normalInformationTypes = new List<InformationType>();
        private readonly List<InformationType> _importantInformationTypes = new List<InformationType>();

        public CommonTravelEnquiryInformationHelper()
        {

            // Each enum value lands in exactly one of the two lists, so any InformationType not
            // named in the condition below counts as normal.
            foreach (InformationType informationType in Enum.GetValues(typeof(InformationType)))
            {
                if (informationType != InformationType.RELATED_SECTION_INFORMATION && informationType != InformationType.ICE_RECOMMENDATION_NOTICE)
                {
                    _normalInformationTypes.Add(informationType);
                }
                else
                {
                    _importantInformationTypes.Add(informationType);
                }
            }
        }

        /// <inheritdoc />
        public bool CheckConnectionForInformation(Connection connectionToCheck)
        {
            // Null or empty Information gives false without querying, and a list holding only
            // blank notices also gives false.
            if (connectionToCheck.Information != null && connectionToCheck.Information.Count > 0)
            {
                return connectionToCheck.Information.Any(singleInformation => !string.IsNullOrWhiteSpace(singleInformation.Content));
            }

            return false;
        }

        /// <inheritdoc />
        public bool CheckSectionForInformation(Section sectionToCheck, List<InformationType> filter, List<InformationType> informationTypesToIgnore)
        {
            // The ignored types are removed from a copy of the filter, so the caller's list, such as
            // the shared type lists of this singleton, stays as it was.
            if (informationTypesToIgnore?.Count > 0)
            {
                filter = new List<InformationType>(filter);
                foreach (InformationType informationTypeToIgnore in informationTypesToIgnore)
                {
                    // Remove deletes only the first match, so a type listed twice in the filter
                    // stays in it once after being ignored.
                    filter.Remove(informationTypeToIgnore);
                }
            }


            if (sectionToCheck.Information != null)
            {
                // The filter must be non-null. An empty filter matches no notice, so the whole
                // method then returns false.
                List<TravelInformation> InformationTravelInformations = sectionToCheck.Information.Where(i => filter.Contains(i.Type)).ToList();

                if (InformationTravelInformations != null && InformationTravelInformations.Count > 0)
                {
                    // Section notices that exist but are all blank do not end the check, and the
                    // course notices below are still tried.
                    if (InformationTravelInformations.Any(information => !string.IsNullOrWhiteSpace(information.Content)))
                    {
                        return true; // travel information found 
                    }

                }
            }


            // A section without a course, such as a walk, has no course notices to check.
            if (sectionToCheck.Course?.Information != null)
            {
                List<TravelInformation> InformationCourseInformations = sectionToCheck.Course.Information.Where(i => filter.Contains(i.Type)).ToList();
                if (InformationCourseInformations != null && InformationCourseInformations.Count > 0)
                {
                    // Example: with filter {A}, a section with only a blank A notice and a course
                    // with a filled A notice returns true from here.
                    return InformationCourseInformations.Any(information => !string.IsNullOrWhiteSpace(information.Content));
                }
            }



            return false;
        }

        /// <inheritdoc />
        public List<TravelInformation> GetAllInformationForConnection(Connection connection)
        {
            List<TravelInformation> connectionInformation = connection?.Information != null ? connection.Information.ToList() : new List<TravelInformation>();
            return connectionInformation.Where(information => !string.IsNullOrWhiteSpace(information.Content)).ToList();

        }

        /// <inheritdoc />
        public List<TravelInformation> GetAllInformationForSection(Section section)
        {
            List<TravelInformation> connectionInformation = section?.Information != null ? section.Information.ToList() : new List<TravelInformation>();
            // Section notices come before course notices in the result, and nothing is removed as
            // a duplicate, so a notice present on both appears twice.
            connectionInformation.AddRange(section?.Course?.Information ?? new List<TravelInformation>());

            return connectionInformation.Where(information => !string.IsNullOrWhiteSpace(information.Content)).ToList();

        }

        public List<InformationType> GetImportantInformationTypes()
        {
            return _importantInformationTypes;
        }

        public List<InformationType> GetNormalInformationTypes()
        {
            return _normalInformationTypes;
        }
    }
}
