/*
 * Merges configured additional parameters into a request's parameter dictionary, keeping only
 * those whose UseForRequests includes the given request type. The passed dictionary is modified in
 * place, and configured values replace existing entries that have the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Client;

namespace Ralranor.TravelEnquiry.Utilities
{
    public class RequestHelper
    {
        public static void ApplyIndividualParameters(Dictionary<string, string> currentParameterSet, TravelEnquiryClientSettings settings, RequestTypeEnum requestType)
        {
            if (settings.AdditionalParameters != null && settings.AdditionalParameters.Count != 0)
            {
                var parameters = settings.AdditionalParameters.Where(p => p.UseForRequests.Contains(requestType))?.ToList();
                if (parameters != null && parameters.Count > 0)
                {
                    foreach (var p in parameters)
                    {
                        // Removing before Add replaces the existing value, because Add alone
                        // throws on a duplicate key. When two configured parameters share a name,
                        // the later one in list order wins.
                        if (currentParameterSet.ContainsKey(p.ParameterName))
                        {
                            currentParameterSet.Remove(p.ParameterName);
                        }

                        currentParameterSet.Add(p.ParameterName, p.ParameterValue);
                    }
                }
            }
        }
    }
}
