// Stand-in for the AndroidPdfViewer library's Com.Github.Barteksc.Pdfviewer.PDFView (Android host; see README "Stand-ins").
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Github.Barteksc.Pdfviewer {
	/// <summary>A PDF view: it keeps the document it was last told to load; nothing is rendered.</summary>
	[Register ("com/github/barteksc/pdfviewer/PDFView", DoNotGenerateAcw = true)]
	public class PDFView : RelativeLayout {
		public PDFView (Context context) : base (context) {}
		public PDFView (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public byte [] LoadedBytes { get; private set; }

		public Configurator FromBytes (byte [] bytes) => new Configurator (this, bytes);

		[Register ("com/github/barteksc/pdfviewer/PDFView$Configurator", DoNotGenerateAcw = true)]
		public class Configurator : Java.Lang.Object {
			readonly PDFView view;
			readonly byte [] bytes;

			internal Configurator (PDFView view, byte [] bytes)
			{
				this.view = view;
				this.bytes = bytes;
			}

			public void Load () => view.LoadedBytes = bytes;
		}
	}
}
