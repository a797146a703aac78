// Stand-in for Mono.Android's Android.App.Job.JobScheduler, JobInfo, JobParameters, JobService and NetworkType, with Android.App.Service, ServiceAttribute, Android.Content.ComponentName and Android.OS.PersistableBundle (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App.Job {
	public enum NetworkType {
		None = 0,
		Any = 1,
	}

	/// <summary>The device's job service: it keeps the jobs scheduled, by id (a new one replaces one of the same id); no clock runs here to start them.</summary>
	[Register ("android/app/job/JobScheduler", DoNotGenerateAcw = true)]
	public class JobScheduler : Java.Lang.Object {
		public const int ResultSuccess = 1;

		readonly List<JobInfo> jobs = new List<JobInfo> ();

		public virtual IList<JobInfo> AllPendingJobs {
			get {
				lock (jobs)
					return jobs.ToList ();
			}
		}

		/// <summary>
		/// Always returns ResultSuccess; the platform can return RESULT_FAILURE instead.
		/// </summary>
		public virtual int Schedule (JobInfo job)
		{
			lock (jobs) {
				jobs.RemoveAll (j => j.Id == job.Id);
				jobs.Add (job);
			}
			return ResultSuccess;
		}

		public virtual void Cancel (int jobId)
		{
			lock (jobs)
				jobs.RemoveAll (j => j.Id == jobId);
		}
	}

	[Register ("android/app/job/JobInfo", DoNotGenerateAcw = true)]
	public class JobInfo : Java.Lang.Object {
		internal JobInfo (Builder builder)
		{
			Id = builder.JobId;
			Service = builder.Service;
			// Null unless SetExtras was called; the platform gives an empty bundle instead.
			Extras = builder.Extras;
			MinLatencyMillis = builder.MinimumLatency;
			MaxExecutionDelayMillis = builder.OverrideDeadline;
			NetworkType = builder.NetworkType;
			IsPersisted = builder.Persisted;
			IsRequireCharging = builder.RequiresCharging;
			IsRequireDeviceIdle = builder.RequiresDeviceIdle;
		}

		public virtual int Id { get; }
		public virtual ComponentName Service { get; }
		public virtual PersistableBundle Extras { get; }
		public virtual long MinLatencyMillis { get; }
		public virtual long MaxExecutionDelayMillis { get; }
		public virtual NetworkType NetworkType { get; }
		public virtual bool IsPersisted { get; }
		public virtual bool IsRequireCharging { get; }
		public virtual bool IsRequireDeviceIdle { get; }

		[Register ("android/app/job/JobInfo$Builder", DoNotGenerateAcw = true)]
		public class Builder : Java.Lang.Object {
			public Builder (int jobId, ComponentName jobService)
			{
				JobId = jobId;
				Service = jobService;
			}

			internal int JobId { get; }
			internal ComponentName Service { get; }
			internal PersistableBundle Extras { get; private set; }
			internal long MinimumLatency { get; private set; }
			internal long OverrideDeadline { get; private set; }
			internal NetworkType NetworkType { get; private set; }
			internal bool Persisted { get; private set; }
			internal bool RequiresCharging { get; private set; }
			internal bool RequiresDeviceIdle { get; private set; }

			public virtual Builder SetExtras (PersistableBundle extras) { Extras = extras; return this; }
			public virtual Builder SetMinimumLatency (long minLatencyMillis) { MinimumLatency = minLatencyMillis; return this; }
			public virtual Builder SetOverrideDeadline (long maxExecutionDelayMillis) { OverrideDeadline = maxExecutionDelayMillis; return this; }
			public virtual Builder SetRequiredNetworkType (NetworkType networkType) { NetworkType = networkType; return this; }
			public virtual Builder SetPersisted (bool isPersisted) { Persisted = isPersisted; return this; }
			public virtual Builder SetRequiresCharging (bool requiresCharging) { RequiresCharging = requiresCharging; return this; }
			public virtual Builder SetRequiresDeviceIdle (bool requiresDeviceIdle) { RequiresDeviceIdle = requiresDeviceIdle; return this; }

			/// <summary>
			/// Accepts any combination, including no constraints at all, which JobInfo.Builder
			/// rejects with IllegalArgumentException.
			/// </summary>
			public virtual JobInfo Build () => new JobInfo (this);
		}
	}

	[Register ("android/app/job/JobParameters", DoNotGenerateAcw = true)]
	public class JobParameters : Java.Lang.Object {
		public JobParameters (int jobId, PersistableBundle extras)
		{
			JobId = jobId;
			Extras = extras;
		}

		public virtual int JobId { get; }

		public virtual PersistableBundle Extras { get; }
	}

	[Register ("android/app/job/JobService", DoNotGenerateAcw = true)]
	public abstract class JobService : Service {
		public abstract bool OnStartJob (JobParameters @params);

		public abstract bool OnStopJob (JobParameters @params);
	}
}

namespace Android.App {
	/// <summary>A service; its base context is the application.</summary>
	[Register ("android/app/Service", DoNotGenerateAcw = true)]
	public abstract class Service : Context {
		public virtual Context BaseContext => Application.Context;
	}

	/// <summary>Declares a service in the app's manifest; kept for reading only.</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ServiceAttribute : Attribute {
		/// <summary>
		/// Only Permission exists here; the Mono.Android attribute has Name, Exported and other
		/// manifest properties.
		/// </summary>
		public string Permission { get; set; }
	}
}

namespace Android.Content {
	[Register ("android/content/ComponentName", DoNotGenerateAcw = true)]
	public sealed class ComponentName : Java.Lang.Object {
		/// <summary>
		/// A null context or class gives null names here, where ComponentName throws
		/// NullPointerException.
		/// </summary>
		public ComponentName (Context pkg, Java.Lang.Class cls)
		{
			PackageName = pkg?.PackageName;
			ClassName = cls?.Type?.FullName;
		}

		public string PackageName { get; }

		public string ClassName { get; }
	}
}

namespace Android.OS {
	/// <summary>Values by key, kept as they are put.</summary>
	[Register ("android/os/PersistableBundle", DoNotGenerateAcw = true)]
	public sealed class PersistableBundle : Java.Lang.Object {
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		T Get<T> (string key, T defaultValue) => values.TryGetValue (key, out var value) && value is T t ? t : defaultValue;

		public void PutInt (string key, int value) => values [key] = value;
		public void PutLong (string key, long value) => values [key] = value;
		public void PutDouble (string key, double value) => values [key] = value;
		public void PutBoolean (string key, bool value) => values [key] = value;
		public void PutString (string key, string value) => values [key] = value;
		public void PutIntArray (string key, int [] value) => values [key] = value;

		public int GetInt (string key, int defaultValue) => Get (key, defaultValue);
		public long GetLong (string key, long defaultValue) => Get (key, defaultValue);
		public double GetDouble (string key, double defaultValue) => Get (key, defaultValue);
		public bool GetBoolean (string key, bool defaultValue) => Get (key, defaultValue);
		public string GetString (string key) => Get<string> (key, null);
		public int [] GetIntArray (string key) => Get<int []> (key, null);
	}
}
