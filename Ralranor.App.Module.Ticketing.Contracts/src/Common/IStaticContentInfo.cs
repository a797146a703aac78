/*
 * Static content as a data stream with an optional last-modified time.
 */
using System;
using System.IO;

namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    public interface IStaticContentInfo
    {
        Stream Data { get; }

        DateTimeOffset? LastModified { get; }
    }
}
