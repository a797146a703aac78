// Stand-in for AndroidX ConstraintLayout's AndroidX.ConstraintLayout.Widget.ConstraintLayout, ConstraintSet and Barrier (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ConstraintLayout.Widget {
	[Register ("androidx/constraintlayout/widget/ConstraintLayout", DoNotGenerateAcw = true)]
	public class ConstraintLayout : ViewGroup {
		protected ConstraintLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public ConstraintLayout (Context context) : base (context) {}
		public ConstraintLayout (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public ConstraintLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		public ConstraintLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}

		/// <summary>The constraints last applied to the layout; nothing is laid out by them here.</summary>
		public ConstraintSet Constraints { get; internal set; }

		[Register ("androidx/constraintlayout/widget/ConstraintLayout$LayoutParams", DoNotGenerateAcw = true)]
		public new class LayoutParams : ViewGroup.LayoutParams {
			public const int ParentId = 0;

			public LayoutParams (int width, int height) : base (width, height) {}

			public int StartToStart { get; set; } = -1;
			public int EndToEnd { get; set; } = -1;
			public int TopToTop { get; set; } = -1;
			public int BottomToBottom { get; set; } = -1;
		}
	}

	/// <summary>Constraints collected for the views of a layout, by view id, and applied to it as a whole.</summary>
	[Register ("androidx/constraintlayout/widget/ConstraintSet", DoNotGenerateAcw = true)]
	public class ConstraintSet : Java.Lang.Object {
		public const int ParentId = 0;
		public const int Left = 1;
		public const int Right = 2;
		public const int Top = 3;
		public const int Bottom = 4;

		public IList<(int Id, int Side, int EndId, int EndSide, int Margin)> Connections { get; } = new List<(int, int, int, int, int)> ();

		public IDictionary<int, (int Width, int Height)> Sizes { get; } = new Dictionary<int, (int, int)> ();

		public IDictionary<int, float> HorizontalBiases { get; } = new Dictionary<int, float> ();

		public IDictionary<int, (int Direction, int Margin, int [] ReferenceIds)> Barriers { get; } = new Dictionary<int, (int, int, int [])> ();

		/// <summary>
		/// Every call appends, so connecting the same side twice keeps both entries, where
		/// ConstraintSet replaces that side's earlier anchor.
		/// </summary>
		public virtual void Connect (int startId, int startSide, int endId, int endSide, int margin) =>
			Connections.Add ((startId, startSide, endId, endSide, margin));

		public virtual void ConstrainHeight (int viewId, int height) =>
			Sizes [viewId] = (Sizes.TryGetValue (viewId, out var size) ? size.Width : 0, height);

		public virtual void ConstrainWidth (int viewId, int width) =>
			Sizes [viewId] = (width, Sizes.TryGetValue (viewId, out var size) ? size.Height : 0);

		public virtual void SetHorizontalBias (int viewId, float bias) => HorizontalBiases [viewId] = bias;

		public virtual void CreateBarrier (int id, int direction, int margin, params int [] referenced) => Barriers [id] = (direction, margin, referenced);

		/// <summary>
		/// Only keeps a reference to this set, so later changes to it still show through;
		/// ConstraintSet copies the constraints into the children's layout parameters and requests
		/// a new layout.
		/// </summary>
		public virtual void ApplyTo (ConstraintLayout constraintLayout) => constraintLayout.Constraints = this;
	}

	/// <summary>A helper line along the referenced views' edge; it holds no content.</summary>
	[Register ("androidx/constraintlayout/widget/Barrier", DoNotGenerateAcw = true)]
	public class Barrier : View {
		public const int End = 6;

		public Barrier (Context context) : base (context) {}
		public Barrier (Context context, IAttributeSet attrs) : base (context, attrs) {}
	}
}
