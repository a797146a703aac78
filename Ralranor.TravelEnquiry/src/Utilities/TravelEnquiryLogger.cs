/*
 * Writes log lines through the LogFunction delegate in LoggingConfig. The log level and a set of
 * include flags decide whether each kind of message is written. Communication logging shares one
 * formatter that skips empty data, and object logging serializes to indented JSON first.
 * Exceptions from the delegate are caught and discarded.
 */
using Ralranor.TravelEnquiry.Models;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Ralranor.TravelEnquiry.Utilities
{
    public class TravelEnquiryLogger
    {
        public LoggingConfig Config { get; set; }

        public TravelEnquiryLogger()
        {
            Config = new LoggingConfig();
        }

        public TravelEnquiryLogger(LoggingConfig config)
        {
            Config = config;
        }

        public void DoLog(int minLevel, string id, string text)
        {
            try
            {
                // A null Config makes the lifted comparison false, so nothing is logged.
                if (minLevel <= Config?.LogLevel)
                    WriteLog(id + " " + text);
            }
            catch (Exception)
            {
            }
        }

        public Stopwatch DoStartMeasure()
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            return stopWatch;
        }

        public void DoLogDuration(Stopwatch stopWatch, string id, string processDescription)
        {
            // The stopwatch is only stopped when duration logging is on; otherwise it keeps
            // running after this call.
            if (Config != null && Config.IncludeRequestDuration && stopWatch != null)
            {
                stopWatch.Stop();
                WriteLog($"{id} Duration of {processDescription ?? ""}: {stopWatch.ElapsedMilliseconds} ms");
            }     
        }

        private void DoLogCommunication(bool doLog, string id, string dataDescriptor, string data)
        {
            if (!string.IsNullOrEmpty(data) && doLog)
                WriteLog($"{id} {dataDescriptor}: {data}");
        }

        public void DoLogNativeCommunication(string id, string dataDescriptor, string data)
        {
            try
            {
                // A null Config throws here and is caught, so the message is dropped quietly.
                this.DoLogCommunication(Config.IncludeNativeCommunication, id, dataDescriptor, data);
            }
            catch (Exception)
            {
            }
        }

        public void DoLogTravelEnquiryObjects<T>(string id, string dataDescriptor, T dataObject) where T : class
        {
            if (Config != null && Config.IncludeTravelEnquiryObjects && dataObject != null)
            {
                string serialized = "";
                // Strings pass through unchanged, so they are not JSON-quoted.
                if (typeof(T) == typeof(string))
                {
                    serialized = dataObject as string;
                }
                else
                {
                    try
                    {
                        serialized = Newtonsoft.Json.JsonConvert.SerializeObject(dataObject, Newtonsoft.Json.Formatting.Indented);
                    }
                    catch (Exception)
                    {
                        // A serialization failure drops this message quietly.
                        return;
                    }
                }

                this.DoLogCommunication(Config.IncludeTravelEnquiryObjects, id, dataDescriptor, serialized);
            }
        }

        public void DoLogWebApiObjects(string id, string dataDescriptor, string data)
        {
            try
            {
                this.DoLogCommunication(Config.IncludeWebApiObjects, id, dataDescriptor, data);
            }
            catch (Exception)
            {
            }
        }

        public void DoLogWebServiceObjects(string id, string dataDescriptor, string data)
        {
            try
            {
                this.DoLogCommunication(Config.IncludeWebServiceObjects, id, dataDescriptor, data);
            }
            catch (Exception)
            {
            }
        }
     
        private void WriteLog(string log)
        {
            try
            {
                // Any exception thrown by the delegate is caught, so a failing sink cannot break
                // the enquiry flow that called it.
                if (Config?.LogFunction != null)
                    Config?.LogFunction(log);
            }
            catch (Exception)
            {
            }
        }
    }
}
