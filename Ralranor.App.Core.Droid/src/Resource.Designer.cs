#pragma warning disable 1591

namespace Ralranor.App.Core.Droid {


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.1.111")]
    public partial class Resource {

        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public partial class Attribute {

            // aapt resource value: 0x7F440C00
            public const int animateBackground = 2135165952;

            // aapt resource value: 0x7F440C01
            public const int animateForeground = 2135165953;

            // aapt resource value: 0x7F440C02
            public const int customCornerRadius = 2135165954;

            // aapt resource value: 0x7F440C03
            public const int thumbImage = 2135165955;

            // aapt resource value: 0x7F440C04
            public const int useBorder = 2135165956;

            // aapt resource value: 0x7F440C05
            public const int useShadow = 2135165957;

            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute() {
            }
        }

        public partial class Dimension {

            // aapt resource value: 0x7F450C00
            public const int abc_dialog_padding_material = 2135231488;

            // aapt resource value: 0x7F450C01
            public const int abc_dialog_padding_top_material = 2135231489;

            // aapt resource value: 0x7F450C02
            public const int abc_text_size_title_material = 2135231490;

            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Dimension() {
            }
        }

        public partial class Drawable {

            // aapt resource value: 0x7F0700A3
            public const int abc_ic_clear_material = 2131165347;

            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable() {
            }
        }

        public partial class Id {

            // aapt resource value: 0x7F460C00
            public const int slider_label = 2135297024;

            // aapt resource value: 0x7F460C01
            public const int slider_seekbar = 2135297025;

            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id() {
            }
        }

        public partial class Layout {

            // aapt resource value: 0x7F470C00
            public const int unlock_slider = 2135362560;

            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout() {
            }
        }

        public partial class Style {

            // aapt resource value: 0x7F480C00
            public const int Datepicker = 2135428096;

            // aapt resource value: 0x7F480C01
            public const int default_text_medium = 2135428097;

            // aapt resource value: 0x7F480C02
            public const int default_text_small = 2135428098;

            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style() {
            }
        }

        public partial class Styleable {

            public static int[] TimeProgressView = new int[] {
                    2135165952,
                    2135165953,
                    2135165954,
                    2135165956,
                    2135165957};

            // aapt resource value: 0
            public const int TimeProgressView_animateBackground = 0;

            // aapt resource value: 1
            public const int TimeProgressView_animateForeground = 1;

            // aapt resource value: 2
            public const int TimeProgressView_customCornerRadius = 2;

            // aapt resource value: 3
            public const int TimeProgressView_useBorder = 3;

            // aapt resource value: 4
            public const int TimeProgressView_useShadow = 4;

            public static int[] UnlockSlider = new int[] {
                    2135165955};

            // aapt resource value: 0
            public const int UnlockSlider_thumbImage = 0;

            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
