// Stand-in for Google Play services Tasks' Android.Gms.Tasks.Task (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Gms.Tasks {
	/// <summary>The answer of a Play services call, and the listeners it is told to.</summary>
	[Register ("com/google/android/gms/tasks/Task", DoNotGenerateAcw = true)]
	public class Task : Java.Lang.Object {
		public Task () {}

		/// <summary>A call the stand-in answers at once, with a result or a failure.</summary>
		internal Task (Java.Lang.Object result, Java.Lang.Exception exception)
		{
			Result = result;
			Exception = exception;
			IsComplete = true;
		}

		public virtual bool IsComplete { get; }

		public virtual bool IsSuccessful => IsComplete && Exception == null;

		public virtual Java.Lang.Object Result { get; }

		public virtual Java.Lang.Exception Exception { get; }

		public virtual Task AddOnSuccessListener (Android.App.Activity activity, IOnSuccessListener listener)
		{
			if (IsSuccessful)
				listener.OnSuccess (Result);
			return this;
		}

		public virtual Task AddOnFailureListener (Android.App.Activity activity, IOnFailureListener listener)
		{
			if (IsComplete && Exception != null)
				listener.OnFailure (Exception);
			return this;
		}
	}

	[Register ("com/google/android/gms/tasks/OnSuccessListener", "", "Android.Gms.Tasks.IOnSuccessListenerInvoker")]
	public interface IOnSuccessListener : IJavaObject {
		void OnSuccess (Java.Lang.Object result);
	}

	[Register ("com/google/android/gms/tasks/OnFailureListener", "", "Android.Gms.Tasks.IOnFailureListenerInvoker")]
	public interface IOnFailureListener : IJavaObject {
		void OnFailure (Java.Lang.Exception e);
	}
}
