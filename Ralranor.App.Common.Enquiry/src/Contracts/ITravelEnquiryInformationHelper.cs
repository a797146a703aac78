using System.Collections.Generic;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts
{
    /// <summary>
    /// Finds travel information on connections and sections. For CheckSectionForInformation an
    /// empty filter means every information type is checked, while informationTypesToIgnore removes
    /// types afterwards. The important and normal type lists split the information types so
    /// disruption and emergency can be shown apart from the rest.
    /// </summary>
    public interface ITravelEnquiryInformationHelper
    {
        /// <summary>
        /// Checks the connection for information
        /// </summary>
        /// <returns><c>true</c>, if connection for information was checked, <c>false</c> otherwise.</returns>
        /// <param name="connectionToCheck">Connection to check.</param>
        bool CheckConnectionForInformation(Connection connectionToCheck);

        /// <summary>
        /// Checks a section for information.
        /// </summary>
        /// <returns><c>true</c>, if section for information was checked, <c>false</c> otherwise.</returns>
        /// <param name="sectionToCheck">Section to check.</param>
        /// <param name="filter">Things to check for. If none is given, all information are checked</param>
        /// <param name="informationTypesToIgnore">Information types which information will be ignored.</param>
        bool CheckSectionForInformation(Section sectionToCheck, List<InformationType> filter, List<InformationType> informationTypesToIgnore);

        /// <summary>
        /// Gets all information from the given connection.
        /// This method iterates across all sections and events and collects all distinct information.
        /// Each section is checked for information and all information are added to the returning list.
        /// </summary>
        /// <returns>The all information for connection.</returns>
        /// <param name="connection">Connection.</param>
        List<TravelInformation> GetAllInformationForConnection(Connection connection);

        /// <summary>
        /// Gets all information for a section.
        /// </summary>
        /// <returns>The all information for section.</returns>
        /// <param name="section">Section to get the informations for.</param>
        List<TravelInformation> GetAllInformationForSection(Section section);

        /// <summary>
        /// Gets the important information types. Normally these are: Disruption and Emergency
        /// </summary>
        /// <returns>The important information types.</returns>
        List<InformationType> GetImportantInformationTypes();

        /// <summary>
        /// Gets the normal information types. Normally these are: Notice, Help, Junction, Route, Sales, Transport.
        /// </summary>
        /// <returns>The normal information types.</returns>
        List<InformationType> GetNormalInformationTypes();
    }
}
