using System;
using Android.Content;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Droid.Utilities
{
    /// <summary>
    /// The file of one of the app's databases, in the app's database folder.
    /// </summary>
    public class DatabaseHelper
    {
        private DatabaseHelper(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// Makes the database folder when it is missing; the database opens the file itself.
        /// </summary>
        public static DatabaseHelper CreateDatabase(Context context, string databaseName, IAppLog appLog)
        {
            var file = context.GetDatabasePath(databaseName);
            var folder = file.ParentFile;
            if (folder != null && !folder.Exists())
            {
                folder.Mkdirs();
            }

            appLog?.Info(() => "Database " + databaseName + ": " + file.AbsolutePath);
            return new DatabaseHelper(file.AbsolutePath);
        }
    }
}
