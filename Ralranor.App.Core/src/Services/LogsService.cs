/*
 * Keeps, merges and mails the app's error and crash log files, which live in two folders under the
 * user's documents directory named by IAppLog. GetLogsFromSpecificType finds one folder and
 * reports whether it holds files, and GetLogs combines both folders. GetTextFilePath concatenates
 * every .txt in a folder into one merged file and reads it back, and SendLogsViaMail builds both
 * merged files, hands them to IServiceHelper.WriteEmail and deletes them afterwards. DeleteOldLogs
 * trims each folder to the newest timestamped files and removes leftover merged files.
 * DeleteOldLogs, GetTextFilePath and GetLogsFromSpecificType catch and log exceptions;
 * SendLogsViaMail has no such guard around the mail call or its deletions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Services
{
    public interface ILogsServiceMailSubjectFormatProvider
    {
        string MailSubjectFormat();
    }

    /// <summary>
    /// Calls the stored delegate on every request, so the subject format is read fresh for each
    /// mail.
    /// </summary>
    public class LogsServiceMailSubjectFormatProvider : ILogsServiceMailSubjectFormatProvider
    {
        private readonly Func<string> _mailSubjectFormat;
        
        public LogsServiceMailSubjectFormatProvider(Func<string> mailSubjectFormat)
        {
            _mailSubjectFormat = mailSubjectFormat;
        }
        
        public string MailSubjectFormat()
        {
            return _mailSubjectFormat();
        }
    }
    
    public class LogsService : ILogsService
    {
        /// <summary>
        /// Per folder, the number of timestamped log files DeleteOldLogs keeps.
        /// </summary>
        private const int MaxNumberOfLogFiles = 7;
        private const string LogFilesTimeFormat = "yyyyMMddHHmmss";
        private const string MailSubject = "Crash Report for ";
        private const string FullErrorLogsTxtFileName = "FullErrorLogs.txt";
        private const string FullCrashLogsTxtFileName = "FullCrashLogs.txt";

        private readonly ICoreApp _coreApp;
        private readonly IAppLog _appLog;
        private readonly IServiceHelper _serviceHelper;
        private readonly ILogsServiceMailSubjectFormatProvider _mailSubjectFormat;

        public LogsService(ICoreApp coreApp, IAppLog appLog, IServiceHelper serviceHelper, ILogsServiceMailSubjectFormatProvider logsServiceMailSubjectFormatProvider)
        {
            _coreApp = coreApp;
            _appLog = appLog;
            _serviceHelper = serviceHelper;
            _mailSubjectFormat = logsServiceMailSubjectFormatProvider;
        }

        /// <summary>
        /// Cleans the error folder, then the crash folder, with the same steps. It first deletes
        /// the merged file. Only if more than MaxNumberOfLogFiles files remain does it parse a
        /// timestamp from each name, delete the oldest parsed files beyond the limit and delete
        /// every file whose name doesn't parse. One try covers both folders, so an exception in the
        /// error folder also skips the crash folder.
        /// </summary>
        public void DeleteOldLogs()
        {
            try
            {
                var myDocumentsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

                var errorLogsBasePath = Path.Combine(myDocumentsDirectory, _appLog.ErrorLogsBaseFolder);
                if (Directory.Exists(errorLogsBasePath))
                {
                    // Merged files from GetTextFilePath go first, so they neither count toward the
                    // limit nor go through timestamp parsing.
                    var errorFullLogs = Directory.GetFiles(errorLogsBasePath, FullErrorLogsTxtFileName);

                    foreach (var errorFullLog in errorFullLogs)
                    {
                        File.Delete(errorFullLog);
                    }

                    var errorLogFiles = Directory.GetFiles(errorLogsBasePath);

                    // The threshold is checked against all files, but the count deleted below uses
                    // parseable ones only. Example: 10 files, 9 with a timestamp: 9 - 7 = 2 oldest
                    // are deleted plus the unparseable one, leaving 7. With 8 files of which 2
                    // don't parse, 6 - 7 is negative, so only those 2 are deleted.
                    if (errorLogFiles.Length > MaxNumberOfLogFiles)
                    {
                        IEnumerable<(string Path, DateTime Date)> logsStampedFiles = new List<(string Path, DateTime Date)>();
                        IEnumerable<string> oldLogsPaths = new List<string>();
                        
                        var timeFormat = _appLog.LogsDateFormat;
                        
                        foreach (var path in errorLogFiles)
                        {
                            var fileName = Path.GetFileName(path);
                                
                            // The timestamp is read at an offset equal to the base file name's
                            // length, for as many characters as the format string has, in
                            // invariant culture. A name shorter than that makes Substring throw;
                            // the outer catch logs it and the rest of the cleanup stops.
                            if (!DateTime.TryParseExact(fileName.Substring(_appLog.ErrorLogsBaseFileName.Length, timeFormat.Length), timeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                            {
                                // Names without a parseable timestamp are collected here and
                                // deleted after the trimming.
                                oldLogsPaths = oldLogsPaths.Append(path);
                                continue;
                            }

                            logsStampedFiles = logsStampedFiles.Append((path, date));
                        }
                        
                        // Order oldest first
                        var orderedListOfLogFileItems = logsStampedFiles
                            .OrderBy(e => e.Date);

                        var numberOfItemsToDelete = logsStampedFiles.Count() - MaxNumberOfLogFiles;

                        if (numberOfItemsToDelete > 0)
                        {
                            for (var i = 0; i < numberOfItemsToDelete; i++)
                            {
                                // ElementAt indexes the date-sorted sequence, so index 0 is the
                                // oldest file.
                                var (item1, _) = orderedListOfLogFileItems.ElementAt(i);

                                File.Delete(item1);
                                _appLog.Info($"--------------- alte ErrorLogs gelöscht: {item1}");
                            }
                        }
                        
                        foreach (var oldLogsPath in oldLogsPaths)
                        {
                            File.Delete(oldLogsPath);
                            _appLog.Info($"--------------- alte ErrorLogs (altes Format) gelöscht: {oldLogsPath}");
                        }
                    }
                }

                // Same procedure as the error folder, using the crash folder and the crash base
                // file name.
                var crashLogsBasePath = Path.Combine(myDocumentsDirectory, _appLog.CrashLogsBaseFolder);

                if (Directory.Exists(crashLogsBasePath))
                {
                    var crashFullLogs = Directory.GetFiles(crashLogsBasePath, FullCrashLogsTxtFileName);
                    foreach (var crashFullLog in crashFullLogs)
                    {
                        File.Delete(crashFullLog);
                    }
                    
                    var crashLogFiles = Directory.GetFiles(crashLogsBasePath);

                    if (crashLogFiles.Length > MaxNumberOfLogFiles)
                    {
                        IEnumerable<(string Path, DateTime Date)> logsStampedFiles = new List<(string Path, DateTime Date)>();
                        IEnumerable<string> oldLogsPaths = new List<string>();
                        
                        var timeFormat = _appLog.LogsDateFormat;
                        
                        // Build tuple list of all log file paths and a parsed date time
                        foreach (var path in crashLogFiles)
                        {
                            var fileName = Path.GetFileName(path);
                            
                            if (!DateTime.TryParseExact(fileName.Substring(_appLog.CrashLogsBaseFileName.Length, timeFormat.Length), timeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                            {
                                oldLogsPaths = oldLogsPaths.Append(path);
                                continue;
                            }
                            
                            logsStampedFiles = logsStampedFiles.Append((path, date));
                        }
                        
                        // Order oldest first
                        var orderedListOfLogFileItems = logsStampedFiles
                            .OrderBy(e => e.Date);

                        var numberOfItemsToDelete = logsStampedFiles.Count() - MaxNumberOfLogFiles;

                        if (numberOfItemsToDelete > 0)
                        {
                            for (var i = 0; i < numberOfItemsToDelete; i++)
                            {
                                var (item1, _) = orderedListOfLogFileItems.ElementAt(i);
                                
                                File.Delete(item1);
                                _appLog.Info($"--------------- alte CrashLogs gelöscht: {item1}");
                            }
                        }
                        
                        foreach (var oldLogsPath in oldLogsPaths)
                        {
                            File.Delete(oldLogsPath);
                            _appLog.Info($"--------------- alte CrashLogs (altes Format) gelöscht: {oldLogsPath}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only logs; files deleted before the exception stay deleted.
                _appLog.Error($"Error deleting old logs for ErrorAndCrashReportService {ex}");
            }
        }

        /// <summary>
        /// For Both, each folder is asked separately and the results are merged. HasLogs is true if
        /// either folder has files, and each folder path comes from its own lookup. An unlisted
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        public ErrorLogsResult GetLogs(LogsType type)
        {
            switch (type)
            {
                case LogsType.Both:
                    var crashData = GetLogsFromSpecificType(LogsType.Crashes);
                    // A folder that doesn't exist leaves its path null and HasLogs false in its
                    // partial result.
                    var errorData = GetLogsFromSpecificType(LogsType.Errors);

                    var result = new ErrorLogsResult
                    {
                        HasLogs        = crashData.HasLogs || errorData.HasLogs,
                        CrashesFolder  = crashData.CrashesFolder,
                        LogsFolder      = errorData.LogsFolder
                    };

                    return result;
                case LogsType.Errors:
                    return GetLogsFromSpecificType(LogsType.Errors);
                case LogsType.Crashes:
                    return GetLogsFromSpecificType(LogsType.Crashes);
                default:
                    throw new ArgumentOutOfRangeException(nameof(LogsType));
            }
        }

        /// <summary>
        /// Builds FullErrorLogs.txt and/or FullCrashLogs.txt inside the log folders and returns
        /// their paths and contents. Nothing is written when GetLogs finds no files or the matching
        /// folder path is empty. Each source file is written as its name without extension, a
        /// newline, its text and a newline; e.g. ErrorLog1.txt holding "x" adds "ErrorLog1",
        /// newline, "x", newline. An I/O exception is logged and the partly filled result returned.
        /// </summary>
        public ErrorLogsTextResult GetTextFilePath(LogsType type)
        {
            var result = new ErrorLogsTextResult();
            var checkificcheck = GetLogs(type);
            
            try
            {
                if (checkificcheck.HasLogs)
                {
                    if (type == LogsType.Errors || type == LogsType.Both)
                    {
                        if (!string.IsNullOrWhiteSpace(checkificcheck.LogsFolder))
                        {
                            var fullLogsTxtPath = Path.Combine(checkificcheck.LogsFolder, FullErrorLogsTxtFileName);

                            // The merged file is itself a .txt in this folder, so a leftover copy
                            // would be read into its own output; it is removed before merging.
                            File.Delete(fullLogsTxtPath);
                            // Only .txt files are merged; other files in the folder count toward
                            // HasLogs but are left out here.
                            var logsPaths = Directory.GetFiles(checkificcheck.LogsFolder, "*.txt");
                            
                            foreach (var path in logsPaths)
                            {
                                var text = File.ReadAllText(path);
                                File.AppendAllText(fullLogsTxtPath, $"{Path.GetFileNameWithoutExtension(path)}{Environment.NewLine}" + text + Environment.NewLine);
                            }

                            // The merged text is read back from disk, so the returned text matches
                            // the file that gets attached.
                            result.LogsFilePath = fullLogsTxtPath;
                            result.LogText      = File.ReadAllText(fullLogsTxtPath);
                        }
                    }

                    if (type == LogsType.Crashes || type == LogsType.Both)
                    {
                        if (!string.IsNullOrWhiteSpace(checkificcheck.CrashesFolder))
                        {
                            var fullCrashLogsTxtPath = Path.Combine(checkificcheck.CrashesFolder, FullCrashLogsTxtFileName);
                            // Removed before merging for the same reason as the error file above.
                            File.Delete(fullCrashLogsTxtPath);

                            var crashPaths = Directory.GetFiles(checkificcheck.CrashesFolder, "*.txt");
                            
                            foreach (var path in crashPaths)
                            {
                                var text = File.ReadAllText(path);
                                File.AppendAllText(fullCrashLogsTxtPath, $"{Path.GetFileNameWithoutExtension(path)}{Environment.NewLine}" + text + Environment.NewLine);   
                            }

                            result.CrashesFilePath = fullCrashLogsTxtPath;
                            result.CrashesText     = File.ReadAllText(fullCrashLogsTxtPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _appLog.Error($"Error creating TextFilePath for ErrorAndCrashReportService {ex}");
            }

            return result;
        }

        /// <summary>
        /// Returns false without sending when neither folder has files. Otherwise it builds the
        /// merged files and formats the subject with the app name as argument {0}, empty if unset.
        /// Whichever merged files exist are attached and deleted once WriteEmail completes, while
        /// the original log files stay. Returns true whenever logs existed and WriteEmail didn't
        /// throw.
        /// </summary>
        public async Task<bool> SendLogsViaMail(string[] recipients, string additionalText = null)
        {
            var logs = GetLogs(LogsType.Both);

            if (logs.HasLogs)
            {
                var logsTextfilePath = GetTextFilePath(LogsType.Both);
                
                var appName = _coreApp.GetService<IConfiguration>().AppName ?? "";

                // The format is asked from the provider at send time.
                var subject = string.Format(_mailSubjectFormat.MailSubjectFormat(), appName);

                var text = additionalText;

                var files = new List<string>();

                // A path left null by GetTextFilePath fails File.Exists, so a missing part is
                // simply not attached.
                if (File.Exists(logsTextfilePath.LogsFilePath))
                {
                    files.Add(logsTextfilePath.LogsFilePath);
                }

                if (File.Exists(logsTextfilePath.CrashesFilePath))
                {
                    files.Add(logsTextfilePath.CrashesFilePath);
                }

                await _serviceHelper.WriteEmail(recipients, subject, text, files.ToArray());

                // Only the merged files are deleted here, not the source logs.
                foreach (var path in files)
                {
                    File.Delete(path);    
                }
                
                return true;
            }

            return false;
        }

        #region Helper

        /// <summary>
        /// Returns null for Both, so callers ask for Errors and Crashes separately, as GetLogs
        /// does. The folder path is set only when the directory exists, and HasLogs counts every
        /// file in it, including a merged file left behind.
        /// </summary>
        private ErrorLogsResult GetLogsFromSpecificType(LogsType type)
        {
            if (type == LogsType.Both)
            {
                return null;
            }

            var result = new ErrorLogsResult();

            try
            {
                var myDocumentsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                var specificLogsBaseFolder = type == LogsType.Errors
                    ? _appLog.ErrorLogsBaseFolder
                    : _appLog.CrashLogsBaseFolder;

                var specificLogsBasePath = Path.Combine(myDocumentsDirectory, specificLogsBaseFolder);

                if (Directory.Exists(specificLogsBasePath))
                {
                    var files = Directory.GetFiles(specificLogsBasePath);

                    var hasLogs = files.Length != 0;

                    result.HasLogs = hasLogs;

                    if (type == LogsType.Errors)
                    {
                        result.LogsFolder = specificLogsBasePath;
                    }
                    else if (type == LogsType.Crashes)
                    {
                        result.CrashesFolder = specificLogsBasePath;
                    }
                }
            }
            catch (Exception ex)
            {
                _appLog.Error($"Error getting LogsFromSpecificType for ErrorAndCrashReportService {ex}");
            }

            return result;
        }

        #endregion
    }
}
