#pragma warning disable 1591

namespace Ralranor.App.Common.Droid {


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.1.111")]
    public partial class Resource {

        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public partial class Id {

            // aapt resource value: 0x7F460800
            public const int CLTest = 2135296000;

            // aapt resource value: 0x7F460801
            public const int DropDownRecyclerView = 2135296001;

            // aapt resource value: 0x7F460802
            public const int DropDownSpinner = 2135296002;

            // aapt resource value: 0x7F460803
            public const int LowerContainer = 2135296003;

            // aapt resource value: 0x7F460804
            public const int MarkerTitle = 2135296004;

            // aapt resource value: 0x7F460805
            public const int NavigationMenu = 2135296005;

            // aapt resource value: 0x7F460806
            public const int PagingTabLayout = 2135296006;

            // aapt resource value: 0x7F460807
            public const int PagingViewPager = 2135296007;

            // aapt resource value: 0x7F460808
            public const int SearchEditText = 2135296008;

            // aapt resource value: 0x7F460809
            public const int UpperContainer = 2135296009;

            // aapt resource value: 0x7F46080A
            public const int ViewPager = 2135296010;

            // aapt resource value: 0x7F46080B
            public const int WebViewTask = 2135296011;

            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id() {
            }
        }

        public partial class Layout {

            // aapt resource value: 0x7F470800
            public const int dialog_item_ticket_info = 2135361536;

            // aapt resource value: 0x7F470801
            public const int fragment_ticket_shop_collapsing_toolbar = 2135361537;

            // aapt resource value: 0x7F470802
            public const int info_window_custom_map_marker = 2135361538;

            // aapt resource value: 0x7F470803
            public const int list_item_country_model = 2135361539;

            // aapt resource value: 0x7F470804
            public const int list_item_drop_down = 2135361540;

            // aapt resource value: 0x7F470805
            public const int list_item_drop_down_default = 2135361541;

            // aapt resource value: 0x7F470806
            public const int list_item_drop_down_tariff_point = 2135361542;

            // aapt resource value: 0x7F470807
            public const int list_item_entitlement = 2135361543;

            // aapt resource value: 0x7F470808
            public const int list_item_favorite = 2135361544;

            // aapt resource value: 0x7F470809
            public const int list_item_pay_method = 2135361545;

            // aapt resource value: 0x7F47080A
            public const int list_item_product_parameter = 2135361546;

            // aapt resource value: 0x7F47080B
            public const int list_item_shopping_cart_sum = 2135361547;

            // aapt resource value: 0x7F47080C
            public const int list_item_single_checkout_type = 2135361548;

            // aapt resource value: 0x7F47080D
            public const int list_item_single_drop_down = 2135361549;

            // aapt resource value: 0x7F47080E
            public const int list_item_station_symbol = 2135361550;

            // aapt resource value: 0x7F47080F
            public const int list_item_tariff_zone = 2135361551;

            // aapt resource value: 0x7F470810
            public const int menu_item_closable_list = 2135361552;

            // aapt resource value: 0x7F470811
            public const int menu_item_drop_down = 2135361553;

            // aapt resource value: 0x7F470812
            public const int menu_item_group_header = 2135361554;

            // aapt resource value: 0x7F470813
            public const int menu_item_labelvaluelist = 2135361555;

            // aapt resource value: 0x7F470814
            public const int menu_item_linking_text = 2135361556;

            // aapt resource value: 0x7F470815
            public const int menu_item_loading_indicator = 2135361557;

            // aapt resource value: 0x7F470816
            public const int menu_item_placeholder = 2135361558;

            // aapt resource value: 0x7F470817
            public const int menu_item_styled_button = 2135361559;

            // aapt resource value: 0x7F470818
            public const int menu_item_styled_header = 2135361560;

            // aapt resource value: 0x7F470819
            public const int menu_item_styled_two_button_header = 2135361561;

            // aapt resource value: 0x7F47081A
            public const int menu_item_text = 2135361562;

            // aapt resource value: 0x7F47081B
            public const int menu_item_text_html = 2135361563;

            // aapt resource value: 0x7F47081C
            public const int menu_item_ticket_history_header = 2135361564;

            // aapt resource value: 0x7F47081D
            public const int radio_button = 2135361565;

            // aapt resource value: 0x7F47081E
            public const int view_address = 2135361566;

            // aapt resource value: 0x7F47081F
            public const int view_ask_permission = 2135361567;

            // aapt resource value: 0x7F470820
            public const int view_barcode = 2135361568;

            // aapt resource value: 0x7F470821
            public const int view_bundle_tickets = 2135361569;

            // aapt resource value: 0x7F470822
            public const int view_common_generic_menu_items = 2135361570;

            // aapt resource value: 0x7F470823
            public const int view_customer_notification = 2135361571;

            // aapt resource value: 0x7F470824
            public const int view_error_dialog = 2135361572;

            // aapt resource value: 0x7F470825
            public const int view_favorites = 2135361573;

            // aapt resource value: 0x7F470826
            public const int view_fingerprint = 2135361574;

            // aapt resource value: 0x7F470827
            public const int view_generic_menu_items = 2135361575;

            // aapt resource value: 0x7F470828
            public const int view_help = 2135361576;

            // aapt resource value: 0x7F470829
            public const int view_image_dialog = 2135361577;

            // aapt resource value: 0x7F47082A
            public const int view_info_dialog = 2135361578;

            // aapt resource value: 0x7F47082B
            public const int view_legal = 2135361579;

            // aapt resource value: 0x7F47082C
            public const int view_list_selection_dialog = 2135361580;

            // aapt resource value: 0x7F47082D
            public const int view_list_selection_drop_down = 2135361581;

            // aapt resource value: 0x7F47082E
            public const int view_main = 2135361582;

            // aapt resource value: 0x7F47082F
            public const int view_onboarding = 2135361583;

            // aapt resource value: 0x7F470830
            public const int view_pay_methods = 2135361584;

            // aapt resource value: 0x7F470831
            public const int view_pin_input = 2135361585;

            // aapt resource value: 0x7F470832
            public const int view_product = 2135361586;

            // aapt resource value: 0x7F470833
            public const int view_profile = 2135361587;

            // aapt resource value: 0x7F470834
            public const int view_register_pay_method = 2135361588;

            // aapt resource value: 0x7F470835
            public const int view_tariff_point_selection_search = 2135361589;

            // aapt resource value: 0x7F470836
            public const int view_ticket_history = 2135361590;

            // aapt resource value: 0x7F470837
            public const int view_ticket_info_dialog = 2135361591;

            // aapt resource value: 0x7F470838
            public const int view_web_task = 2135361592;

            // aapt resource value: 0x7F470839
            public const int view_full_screen_ticket = 2135361593;

            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout() {
            }
        }

        public partial class Style {

            // aapt resource value: 0x7F480800
            public const int theme_activity_info_dialog = 2135427072;

            // aapt resource value: 0x7F480801
            public const int theme_activity_translucent = 2135427073;

            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style() {
            }
        }

    }
}
#pragma warning restore 1591
