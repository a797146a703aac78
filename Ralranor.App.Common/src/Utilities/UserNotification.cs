/*
 * Key-value database entry holding the Guid string of a customer notification that has already
 * been displayed.
 */
using System;
using System.Net.Http;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Information;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Common.Utilities
{
    public class UserNotification : IKeyValueDatabaseEntry
    {
        public string Guid { get; set; }
    }
}
