#pragma warning disable 1591

namespace Ralranor.App.Norravia.Droid {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.1.111")]
    public partial class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public partial class Color {

            // aapt resource value: 0x7F490600
            public const int BlueNORRAVIAPrimary = 2135492096;

            // aapt resource value: 0x7F490601
            public const int Transparent = 2135492097;

            // aapt resource value: 0x7F490602
            public const int white = 2135492098;

            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color() {
            }
        }

        public partial class Id {

            // aapt resource value: 0x7F460600
            public const int abortButton = 2135295488;

            // aapt resource value: 0x7F460601
            public const int activeProductListView = 2135295489;

            // aapt resource value: 0x7F460602
            public const int background = 2135295490;

            // aapt resource value: 0x7F460603
            public const int deletesearchInputButton = 2135295491;

            // aapt resource value: 0x7F460604
            public const int exportPdfButton = 2135295492;

            // aapt resource value: 0x7F460605
            public const int mapView = 2135295493;

            // aapt resource value: 0x7F460606
            public const int norraviaCommandInformationView = 2135295494;

            // aapt resource value: 0x7F460607
            public const int norraviaCommandLoadingView = 2135295495;

            // aapt resource value: 0x7F460608
            public const int norraviaCommandSuccessView = 2135295496;

            // aapt resource value: 0x7F460609
            public const int pdfView = 2135295497;

            // aapt resource value: 0x7F46060A
            public const int pinCodeView = 2135295498;

            // aapt resource value: 0x7F46060B
            public const int priceLevel = 2135295499;

            // aapt resource value: 0x7F46060C
            public const int productDialog_info_tariffPoint_icon = 2135295500;

            // aapt resource value: 0x7F46060D
            public const int searchInputField = 2135295501;

            // aapt resource value: 0x7F46060E
            public const int ticket_history_layout = 2135295502;

            // aapt resource value: 0x7F46060F
            public const int toolbar = 2135295503;

            // aapt resource value: 0x7F460610
            public const int wallet_item_timeProgress = 2135295504;

            // aapt resource value: 0x7F460611
            public const int walletView_item_barCode = 2135295505;

            // aapt resource value: 0x7F460612
            public const int webview = 2135295506;

            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id() {
            }
        }

        public partial class Layout {

            // aapt resource value: 0x7F470600
            public const int activity_main = 2135361024;

            // aapt resource value: 0x7F470601
            public const int default_list_dialog = 2135361025;

            // aapt resource value: 0x7F470602
            public const int generic_activity_event_message = 2135361026;

            // aapt resource value: 0x7F470603
            public const int generic_base_webview = 2135361027;

            // aapt resource value: 0x7F470604
            public const int generic_button_dark = 2135361028;

            // aapt resource value: 0x7F470605
            public const int generic_button_light = 2135361029;

            // aapt resource value: 0x7F470606
            public const int generic_info_scrollview = 2135361030;

            // aapt resource value: 0x7F470607
            public const int generic_recycler_view = 2135361031;

            // aapt resource value: 0x7F470608
            public const int generic_recycler_view_with_button = 2135361032;

            // aapt resource value: 0x7F470609
            public const int generic_recycler_view_with_header = 2135361033;

            // aapt resource value: 0x7F47060A
            public const int generic_review = 2135361034;

            // aapt resource value: 0x7F47060B
            public const int generic_support_menu = 2135361035;

            // aapt resource value: 0x7F47060C
            public const int generic_tab_item_checkable = 2135361036;

            // aapt resource value: 0x7F47060D
            public const int generic_text_title_normal_text = 2135361037;

            // aapt resource value: 0x7F47060E
            public const int layout_norravia_main_activity = 2135361038;

            // aapt resource value: 0x7F47060F
            public const int layout_onboarding_default_activity_2 = 2135361039;

            // aapt resource value: 0x7F470610
            public const int list_item_list_info = 2135361040;

            // aapt resource value: 0x7F470611
            public const int list_item_list_selection = 2135361041;

            // aapt resource value: 0x7F470612
            public const int list_item_list_text_input = 2135361042;

            // aapt resource value: 0x7F470613
            public const int list_item_single_select_checkable = 2135361043;

            // aapt resource value: 0x7F470614
            public const int list_item_switch_common = 2135361044;

            // aapt resource value: 0x7F470615
            public const int listitem_add_new_pay_method = 2135361045;

            // aapt resource value: 0x7F470616
            public const int listitem_pay_method_icon_below = 2135361046;

            // aapt resource value: 0x7F470617
            public const int listitem_pricelevel = 2135361047;

            // aapt resource value: 0x7F470618
            public const int listitem_register_pay_method = 2135361048;

            // aapt resource value: 0x7F470619
            public const int listitem_section = 2135361049;

            // aapt resource value: 0x7F47061A
            public const int listitem_ticket = 2135361050;

            // aapt resource value: 0x7F47061B
            public const int listitem_ticket_history = 2135361051;

            // aapt resource value: 0x7F47061C
            public const int ListItemSwitchNorravia = 2135361052;

            // aapt resource value: 0x7F47061D
            public const int parameter_item_tariff_class = 2135361053;

            // aapt resource value: 0x7F47061E
            public const int parameter_item_validity = 2135361054;

            // aapt resource value: 0x7F47061F
            public const int price_level_view = 2135361055;

            // aapt resource value: 0x7F470620
            public const int product_parameter_item = 2135361056;

            // aapt resource value: 0x7F470621
            public const int productDialog_list_item = 2135361057;

            // aapt resource value: 0x7F470622
            public const int single_select_dialog_item = 2135361058;

            // aapt resource value: 0x7F470623
            public const int single_ticket_history_item = 2135361059;

            // aapt resource value: 0x7F470624
            public const int single_ticket_item = 2135361060;

            // aapt resource value: 0x7F470625
            public const int station_dialog_item = 2135361061;

            // aapt resource value: 0x7F470626
            public const int tab_item_big_image_checkable = 2135361062;

            // aapt resource value: 0x7F470627
            public const int tab_item_text_vertical_checkable = 2135361063;

            // aapt resource value: 0x7F470628
            public const int view_command_progress_norravia = 2135361064;

            // aapt resource value: 0x7F470629
            public const int view_pdf_viewer = 2135361065;

            // aapt resource value: 0x7F47062A
            public const int view_tariff_point_selection = 2135361066;

            // aapt resource value: 0x7F47062B
            public const int view_ticket_history_norravia = 2135361067;

            // aapt resource value: 0x7F47062C
            public const int view_wallet_norravia = 2135361068;

            // aapt resource value: 0x7F47062D
            public const int view_web_with_redirect = 2135361069;

            // aapt resource value: 0x7F47062E
            public const int view_shopping_cart = 2135361070;

            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout() {
            }
        }

        public partial class Raw {

            // aapt resource value: 0x7F4A0600
            public const int resources_productpresentation = 2135557632;

            // aapt resource value: 0x7F4A0601
            public const int resources_textresources = 2135557633;

            static Raw() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Raw() {
            }
        }

        public partial class Style {

            // aapt resource value: 0x7F480600
            public const int CommandProgressStyle = 2135426560;

            // aapt resource value: 0x7F480601
            public const int NorraviaAppTheme = 2135426561;

            // aapt resource value: 0x7F480602
            public const int PriceLevelDialogActivityStyle = 2135426562;

            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style() {
            }
        }
    }
}
