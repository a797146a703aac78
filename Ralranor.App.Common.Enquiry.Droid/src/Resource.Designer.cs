#pragma warning disable 1591

namespace Ralranor.App.Common.Enquiry.Droid {


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.1.111")]
    public partial class Resource {

        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public partial class Attribute {

            // aapt resource value: 0x7F440A00
            public const int sectionCircleRadius = 2135165440;

            // aapt resource value: 0x7F440A01
            public const int sectionDottedLineOff = 2135165441;

            // aapt resource value: 0x7F440A02
            public const int sectionDottedLineOn = 2135165442;

            // aapt resource value: 0x7F440A03
            public const int sectionFillLastCircle = 2135165443;

            // aapt resource value: 0x7F440A04
            public const int sectionForegroundColor = 2135165444;

            // aapt resource value: 0x7F440A05
            public const int sectionStrokeWidth = 2135165445;

            // aapt resource value: 0x7F440A06
            public const int sectionTopAndBottomSpacing = 2135165446;

            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute() {
            }
        }

        public partial class Layout {

            // aapt resource value: 0x7F470A00
            public const int view_list_selection_multiple_choice_request_param = 2135362048;

            // aapt resource value: 0x7F470A01
            public const int view_list_selection_single_request_param = 2135362049;

            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout() {
            }
        }

        public partial class Styleable {

            public static int[] SectionDrawing = new int[] {
                    2135165440,
                    2135165441,
                    2135165442,
                    2135165443,
                    2135165444,
                    2135165445,
                    2135165446};

            // aapt resource value: 0
            public const int SectionDrawing_sectionCircleRadius = 0;

            // aapt resource value: 1
            public const int SectionDrawing_sectionDottedLineOff = 1;

            // aapt resource value: 2
            public const int SectionDrawing_sectionDottedLineOn = 2;

            // aapt resource value: 3
            public const int SectionDrawing_sectionFillLastCircle = 3;

            // aapt resource value: 4
            public const int SectionDrawing_sectionForegroundColor = 4;

            // aapt resource value: 5
            public const int SectionDrawing_sectionStrokeWidth = 5;

            // aapt resource value: 6
            public const int SectionDrawing_sectionTopAndBottomSpacing = 6;

            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Styleable() {
            }
        }

    }
}
#pragma warning restore 1591
