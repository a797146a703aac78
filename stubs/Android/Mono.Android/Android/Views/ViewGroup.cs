// Stand-in for Mono.Android's Android.Views.ViewGroup (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views {
	/// <summary>A view that keeps its children in order; a child added to an attached group is attached too.</summary>
	[Register ("android/view/ViewGroup", DoNotGenerateAcw = true)]
	public abstract class ViewGroup : View, IViewParent {
		readonly List<View> children = new List<View> ();

		protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		protected ViewGroup (Context context) : base (context) {}
		protected ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs) {}
		protected ViewGroup (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		protected ViewGroup (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}

		public virtual int ChildCount => children.Count;

		public virtual View GetChildAt (int index) => index >= 0 && index < children.Count ? children [index] : null;

		public virtual void AddView (View child) => AddView (child, -1);

		public virtual void AddView (View child, int index)
		{
			// Android reports a child that already has a parent with Java's IllegalStateException,
			// not InvalidOperationException.
			if (child.Parent != null)
				throw new InvalidOperationException ("The specified child already has a parent.");
			// An index past the end appends the child here, while Android's addView throws
			// IndexOutOfBoundsException when the index is greater than ChildCount and appends only
			// when the index is negative.
			if (index < 0 || index > children.Count)
				children.Add (child);
			else
				children.Insert (index, child);
			child.Parent = this;
			if (IsAttachedToWindow)
				child.DispatchAttachedToWindow ();
		}

		public virtual void RemoveView (View view)
		{
			if (!children.Remove (view))
				return;
			view.Parent = null;
			if (view.IsAttachedToWindow)
				view.DispatchDetachedFromWindow ();
		}

		public virtual void RemoveAllViews ()
		{
			foreach (var child in children.ToArray ())
				RemoveView (child);
		}

		internal override View FindViewTraversal (int id)
		{
			if (Id == id)
				return this;
			foreach (var child in children)
				if (child.FindViewTraversal (id) is View found)
					return found;
			return null;
		}

		internal override void DispatchLayout ()
		{
			foreach (var child in children.ToArray ())
				child.DispatchLayout ();
		}

		internal override void DispatchGlobalLayout ()
		{
			base.DispatchGlobalLayout ();
			foreach (var child in children.ToArray ())
				child.DispatchGlobalLayout ();
		}

		internal override void DispatchAttachedToWindow ()
		{
			base.DispatchAttachedToWindow ();
			foreach (var child in children.ToArray ())
				child.DispatchAttachedToWindow ();
		}

		internal override void DispatchDetachedFromWindow ()
		{
			foreach (var child in children.ToArray ())
				child.DispatchDetachedFromWindow ();
			base.DispatchDetachedFromWindow ();
		}

		[Register ("android/view/ViewGroup$LayoutParams", DoNotGenerateAcw = true)]
		public class LayoutParams : Java.Lang.Object {
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}

		[Register ("android/view/ViewGroup$MarginLayoutParams", DoNotGenerateAcw = true)]
		public class MarginLayoutParams : LayoutParams {
			public MarginLayoutParams (int width, int height) : base (width, height) {}

			public int MarginStart { get; set; }

			public int MarginEnd { get; set; }
		}
	}
}
