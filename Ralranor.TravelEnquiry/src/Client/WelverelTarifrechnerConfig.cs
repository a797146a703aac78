/*
 * Plain settable settings: endpoint URL and path, authentication value, optional timeout, proxy
 * address and proxy credentials.
 */
using System;

namespace Ralranor.TravelEnquiry.Client
{
    public class WelverelTarifrechnerConfig
    {
        public string Url { get; set; }
        public string Path { get; set; }
        public string Authentication { get; set; }
        public TimeSpan? Timeout { get; set; }
        public string Proxy { get; set; }
        public string ProxyUserName { get; set; }
        public string ProxyPassword { get; set; }
    }
}
