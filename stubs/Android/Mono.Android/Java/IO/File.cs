// Stand-in for Mono.Android's Java.IO.File (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Java.IO {
	/// <summary>A path on the device's file system, the host's here.</summary>
	[Register ("java/io/File", DoNotGenerateAcw = true)]
	public class File : Java.Lang.Object {
		public File (string path) { Path = path; }

		public virtual string Path { get; }

		public virtual string AbsolutePath => System.IO.Path.GetFullPath (Path);

		public virtual File ParentFile => System.IO.Path.GetDirectoryName (AbsolutePath) is string parent ? new File (parent) : null;

		public virtual bool Exists () => System.IO.File.Exists (Path) || System.IO.Directory.Exists (Path);

		public virtual bool Delete ()
		{
			if (!System.IO.File.Exists (Path))
				return false;
			System.IO.File.Delete (Path);
			return true;
		}

		public virtual bool Mkdirs ()
		{
			if (Exists ())
				return false;
			System.IO.Directory.CreateDirectory (Path);
			return true;
		}
	}
}
