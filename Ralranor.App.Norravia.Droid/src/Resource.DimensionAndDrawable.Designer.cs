#pragma warning disable 1591

namespace Ralranor.App.Norravia.Droid {
    
    
    public partial class Resource {
        
        public partial class Dimension {
            
            static Dimension() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
        }
        
        public partial class Drawable {
            
            public const int abc_ab_share_pack_mtrl_alpha = 2131165324;
            
            public const int abc_action_bar_item_background_material = 2131165325;
            
            public const int abc_btn_borderless_material = 2131165326;
            
            public const int abc_btn_check_material = 2131165327;
            
            public const int abc_btn_check_material_anim = 2131165328;
            
            public const int abc_btn_check_to_on_mtrl_000 = 2131165329;
            
            public const int abc_btn_check_to_on_mtrl_015 = 2131165330;
            
            public const int abc_btn_colored_material = 2131165331;
            
            public const int abc_btn_default_mtrl_shape = 2131165332;
            
            public const int abc_btn_radio_material = 2131165333;
            
            public const int abc_btn_radio_material_anim = 2131165334;
            
            public const int abc_btn_radio_to_on_mtrl_000 = 2131165335;
            
            public const int abc_btn_radio_to_on_mtrl_015 = 2131165336;
            
            public const int abc_btn_switch_to_on_mtrl_00001 = 2131165337;
            
            public const int abc_btn_switch_to_on_mtrl_00012 = 2131165338;
            
            public const int abc_cab_background_internal_bg = 2131165339;
            
            public const int abc_cab_background_top_material = 2131165340;
            
            public const int abc_cab_background_top_mtrl_alpha = 2131165341;
            
            public const int abc_control_background_material = 2131165342;
            
            public const int abc_dialog_material_background = 2131165343;
            
            public const int abc_edit_text_material = 2131165344;
            
            public const int abc_ic_ab_back_material = 2131165345;
            
            public const int abc_ic_arrow_drop_right_black_24dp = 2131165346;
            
            public const int abc_ic_clear_material = 2131165347;
            
            public const int abc_ic_commit_search_api_mtrl_alpha = 2131165348;
            
            public const int abc_ic_go_search_api_material = 2131165349;
            
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165350;
            
            public const int abc_ic_menu_cut_mtrl_alpha = 2131165351;
            
            public const int abc_ic_menu_overflow_material = 2131165352;
            
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165353;
            
            public const int abc_ic_menu_selectall_mtrl_alpha = 2131165354;
            
            public const int abc_ic_menu_share_mtrl_alpha = 2131165355;
            
            public const int abc_ic_search_api_material = 2131165356;
            
            public const int abc_ic_voice_search_api_material = 2131165357;
            
            public const int abc_item_background_holo_dark = 2131165358;
            
            public const int abc_item_background_holo_light = 2131165359;
            
            public const int abc_list_divider_material = 2131165360;
            
            public const int abc_list_divider_mtrl_alpha = 2131165361;
            
            public const int abc_list_focused_holo = 2131165362;
            
            public const int abc_list_longpressed_holo = 2131165363;
            
            public const int abc_list_pressed_holo_dark = 2131165364;
            
            public const int abc_list_pressed_holo_light = 2131165365;
            
            public const int abc_list_selector_background_transition_holo_dark = 2131165366;
            
            public const int abc_list_selector_background_transition_holo_light = 2131165367;
            
            public const int abc_list_selector_disabled_holo_dark = 2131165368;
            
            public const int abc_list_selector_disabled_holo_light = 2131165369;
            
            public const int abc_list_selector_holo_dark = 2131165370;
            
            public const int abc_list_selector_holo_light = 2131165371;
            
            public const int abc_menu_hardkey_panel_mtrl_mult = 2131165372;
            
            public const int abc_popup_background_mtrl_mult = 2131165373;
            
            public const int abc_ratingbar_indicator_material = 2131165374;
            
            public const int abc_ratingbar_material = 2131165375;
            
            public const int abc_ratingbar_small_material = 2131165376;
            
            public const int abc_scrubber_control_off_mtrl_alpha = 2131165377;
            
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165378;
            
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165379;
            
            public const int abc_scrubber_primary_mtrl_alpha = 2131165380;
            
            public const int abc_scrubber_track_mtrl_alpha = 2131165381;
            
            public const int abc_seekbar_thumb_material = 2131165382;
            
            public const int abc_seekbar_tick_mark_material = 2131165383;
            
            public const int abc_seekbar_track_material = 2131165384;
            
            public const int abc_spinner_mtrl_am_alpha = 2131165385;
            
            public const int abc_spinner_textfield_background_material = 2131165386;
            
            public const int abc_star_black_48dp = 2131165387;
            
            public const int abc_star_half_black_48dp = 2131165388;
            
            public const int abc_switch_thumb_material = 2131165389;
            
            public const int abc_switch_track_mtrl_alpha = 2131165390;
            
            public const int abc_tab_indicator_material = 2131165391;
            
            public const int abc_tab_indicator_mtrl_alpha = 2131165392;
            
            public const int abc_text_cursor_material = 2131165393;
            
            public const int abc_text_select_handle_left_mtrl = 2131165394;
            
            public const int abc_text_select_handle_middle_mtrl = 2131165395;
            
            public const int abc_text_select_handle_right_mtrl = 2131165396;
            
            public const int abc_textfield_activated_mtrl_alpha = 2131165397;
            
            public const int abc_textfield_default_mtrl_alpha = 2131165398;
            
            public const int abc_textfield_search_activated_mtrl_alpha = 2131165399;
            
            public const int abc_textfield_search_default_mtrl_alpha = 2131165400;
            
            public const int abc_textfield_search_material = 2131165401;
            
            public const int abc_vector_test = 2131165402;
            
            public const int avd_hide_password = 2131165403;
            
            public const int avd_show_password = 2131165404;
            
            public const int background_loading_spinner = 2131165405;
            
            public const int btn_checkbox_checked_mtrl = 2131165406;
            
            public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131165407;
            
            public const int btn_checkbox_unchecked_mtrl = 2131165408;
            
            public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131165409;
            
            public const int btn_radio_off_mtrl = 2131165410;
            
            public const int btn_radio_off_to_on_mtrl_animation = 2131165411;
            
            public const int btn_radio_on_mtrl = 2131165412;
            
            public const int btn_radio_on_to_off_mtrl_animation = 2131165413;
            
            public const int buy_with_googlepay_button_content = 2131165414;
            
            public const int norravia_notification_icon = 2131165415;
            
            public const int common_full_open_on_phone = 2131165416;
            
            public const int common_google_signin_btn_icon_dark = 2131165417;
            
            public const int common_google_signin_btn_icon_dark_focused = 2131165418;
            
            public const int common_google_signin_btn_icon_dark_normal = 2131165419;
            
            public const int common_google_signin_btn_icon_dark_normal_background = 2131165420;
            
            public const int common_google_signin_btn_icon_disabled = 2131165421;
            
            public const int common_google_signin_btn_icon_light = 2131165422;
            
            public const int common_google_signin_btn_icon_light_focused = 2131165423;
            
            public const int common_google_signin_btn_icon_light_normal = 2131165424;
            
            public const int common_google_signin_btn_icon_light_normal_background = 2131165425;
            
            public const int common_google_signin_btn_text_dark = 2131165426;
            
            public const int common_google_signin_btn_text_dark_focused = 2131165427;
            
            public const int common_google_signin_btn_text_dark_normal = 2131165428;
            
            public const int common_google_signin_btn_text_dark_normal_background = 2131165429;
            
            public const int common_google_signin_btn_text_disabled = 2131165430;
            
            public const int common_google_signin_btn_text_light = 2131165431;
            
            public const int common_google_signin_btn_text_light_focused = 2131165432;
            
            public const int common_google_signin_btn_text_light_normal = 2131165433;
            
            public const int common_google_signin_btn_text_light_normal_background = 2131165434;
            
            public const int default_scroll_handle_bottom = 2131165435;
            
            public const int default_scroll_handle_left = 2131165436;
            
            public const int default_scroll_handle_right = 2131165437;
            
            public const int default_scroll_handle_top = 2131165438;
            
            public const int design_fab_background = 2131165439;
            
            public const int design_ic_visibility = 2131165440;
            
            public const int design_ic_visibility_off = 2131165441;
            
            public const int design_password_eye = 2131165442;
            
            public const int design_snackbar_background = 2131165443;
            
            public const int edittext_bg_light_white = 2131165444;
            
            public const int edittext_rounded_bg_colored = 2131165445;
            
            public const int googleg_disabled_color_18 = 2131165446;
            
            public const int googleg_standard_color_18 = 2131165447;
            
            public const int googlepay_button_background = 2131165448;
            
            public const int googlepay_button_background_image = 2131165449;
            
            public const int googlepay_button_content = 2131165450;
            
            public const int googlepay_button_no_shadow_background = 2131165451;
            
            public const int googlepay_button_no_shadow_background_image = 2131165452;
            
            public const int googlepay_button_overlay = 2131165453;
            
            public const int ic_arrow_back_black_24 = 2131165454;
            
            public const int ic_norravia_tickets = 2131165455;
            
            public const int ic_norravia_tickets_round = 2131165456;
            
            public const int ic_call_answer = 2131165457;
            
            public const int ic_call_answer_low = 2131165458;
            
            public const int ic_call_answer_video = 2131165459;
            
            public const int ic_call_answer_video_low = 2131165460;
            
            public const int ic_call_decline = 2131165461;
            
            public const int ic_call_decline_low = 2131165462;
            
            public const int ic_clear_black_24 = 2131165463;
            
            public const int ic_clock_black_24dp = 2131165464;
            
            public const int ic_keyboard_black_24dp = 2131165465;
            
            public const int ic_launcher_foreground = 2131165466;
            
            public const int ic_m3_chip_check = 2131165467;
            
            public const int ic_m3_chip_checked_circle = 2131165468;
            
            public const int ic_m3_chip_close = 2131165469;
            
            public const int ic_mtrl_checked_circle = 2131165470;
            
            public const int ic_mtrl_chip_checked_black = 2131165471;
            
            public const int ic_mtrl_chip_checked_circle = 2131165472;
            
            public const int ic_mtrl_chip_close_circle = 2131165473;
            
            public const int ic_save_to_google_pay = 2131165474;
            
            public const int ic_search_black_24 = 2131165475;
            
            public const int ICON_3DTOUCH_TICKET_DAY = 2131165476;
            
            public const int ICON_3DTOUCH_TICKET_SINGLE = 2131165477;
            
            public const int ICON_3DTOUCH_WALLET = 2131165478;
            
            public const int ICON_ABOUT_LOGO_NORRAVIA = 2131165479;
            
            public const int ICON_ABOUT_LOGO_PS = 2131165480;
            
            public const int ICON_ABOUT_LOGO_RALRANOR = 2131165481;
            
            public const int ICON_ACTIVATION = 2131165482;
            
            public const int ICON_ACTIVATION_INACTIVE = 2131165483;
            
            public const int ICON_ADD_TO_CART = 2131165484;
            
            public const int ICON_ADDRESS = 2131165485;
            
            public const int ICON_AREA_BERLIN_AB = 2131165486;
            
            public const int ICON_AREA_BERLIN_AB_INACTIVE = 2131165487;
            
            public const int ICON_AREA_BERLIN_ABC = 2131165488;
            
            public const int ICON_AREA_BERLIN_ABC_INACTIVE = 2131165489;
            
            public const int ICON_AREA_BERLIN_BC = 2131165490;
            
            public const int ICON_AREA_BERLIN_BC_INACTIVE = 2131165491;
            
            public const int ICON_ARROW_DOWN = 2131165492;
            
            public const int ICON_ARROW_LEFT = 2131165493;
            
            public const int ICON_ARROW_RIGHT = 2131165494;
            
            public const int ICON_CART_DELETE = 2131165495;
            
            public const int ICON_CHECKMARK_ACTIVE = 2131165496;
            
            public const int ICON_CHECKMARK_BIG = 2131165497;
            
            public const int ICON_CHECKMARK_INACTIVE = 2131165498;
            
            public const int ICON_CHECKOUT_AMAZON_PAY = 2131165499;
            
            public const int ICON_CHECKOUT_PAYPAL = 2131165500;
            
            public const int ICON_COORDINATE = 2131165501;
            
            public const int ICON_HELP_BACKGROUND = 2131165502;
            
            public const int ICON_HELP_MAIL_ARROW = 2131165503;
            
            public const int ICON_INACTIVE_AREA_BERLIN_AB = 2131165504;
            
            public const int ICON_INACTIVE_AREA_BERLIN_ABC = 2131165505;
            
            public const int ICON_INACTIVE_AREA_BERLIN_BC = 2131165506;
            
            public const int ICON_INPUT_ARROWNEXT = 2131165507;
            
            public const int ICON_INPUT_PASSWORD_NOVIEW = 2131165508;
            
            public const int ICON_INPUT_PASSWORD_VIEW = 2131165509;
            
            public const int ICON_INPUT_PASSWORDNOVIEW = 2131165510;
            
            public const int ICON_MAP_FULLSCREEN = 2131165511;
            
            public const int ICON_MAP_FULLSCREEN_CLOSE = 2131165512;
            
            public const int ICON_MAP_LOCATE = 2131165513;
            
            public const int ICON_MAP_LOCATION = 2131165514;
            
            public const int ICON_MOT_AIRPORTSHUTTLE = 2131165515;
            
            public const int ICON_MOT_BUS = 2131165516;
            
            public const int ICON_MOT_FERRY = 2131165517;
            
            public const int ICON_MOT_FUNICULARSERVICE = 2131165518;
            
            public const int ICON_MOT_HIGHSPEEDTRAIN = 2131165519;
            
            public const int ICON_MOT_ONDEMAND = 2131165520;
            
            public const int ICON_MOT_ROPEWAY = 2131165521;
            
            public const int ICON_MOT_TRAIN = 2131165522;
            
            public const int ICON_MOT_TRAM = 2131165523;
            
            public const int ICON_MOT_TROLLEYBUS = 2131165524;
            
            public const int ICON_MOT_UNDERGROUND = 2131165525;
            
            public const int ICON_NAV_BACK = 2131165526;
            
            public const int ICON_NAV_CART = 2131165527;
            
            public const int ICON_NAV_CLOSE = 2131165528;
            
            public const int ICON_NAV_EDIT = 2131165529;
            
            public const int ICON_NAV_MAP = 2131165530;
            
            public const int ICON_NAV_SEARCH = 2131165531;
            
            public const int ICON_NAVBAR_MYBVG = 2131165532;
            
            public const int ICON_NAVBAR_MYBVG_ACTIVE = 2131165533;
            
            public const int ICON_NAVBAR_SHOP = 2131165534;
            
            public const int ICON_NAVBAR_SHOP_ACTIVE = 2131165535;
            
            public const int ICON_NAVBAR_WALLET = 2131165536;
            
            public const int ICON_NAVBAR_WALLET_ACTIVE = 2131165537;
            
            public const int ICON_NEW_CREDIT_CARD_CAMERA = 2131165538;
            
            public const int ICON_PARAMTYPE_DATE_OF_BIRTH = 2131165539;
            
            public const int ICON_PARAMTYPE_LOCATE = 2131165540;
            
            public const int ICON_PARAMTYPE_SOCIALPASS_ID = 2131165541;
            
            public const int ICON_PARAMTYPE_START = 2131165542;
            
            public const int ICON_PARAMTYPE_START_INACTIVE = 2131165543;
            
            public const int ICON_PARAMTYPE_STARTDATE = 2131165544;
            
            public const int ICON_PARAMTYPE_STARTDATE_INACTIVE = 2131165545;
            
            public const int ICON_PARAMTYPE_TIME = 2131165546;
            
            public const int ICON_PARAMTYPE_USER = 2131165547;
            
            public const int ICON_PARAMTYPE_VBB_NO = 2131165548;
            
            public const int ICON_PAYMENTS_AMAZON_PAY = 2131165549;
            
            public const int ICON_PAYMENTS_AMEX = 2131165550;
            
            public const int ICON_PAYMENTS_APPLEPAY = 2131165551;
            
            public const int ICON_PAYMENTS_CARD = 2131165552;
            
            public const int ICON_PAYMENTS_GOOGLE_PAY = 2131165553;
            
            public const int ICON_PAYMENTS_HANDYRECHNUNG = 2131165554;
            
            public const int ICON_PAYMENTS_KLARNA = 2131165555;
            
            public const int ICON_PAYMENTS_MASTERCARD = 2131165556;
            
            public const int ICON_PAYMENTS_METHODS = 2131165557;
            
            public const int ICON_PAYMENTS_NEW = 2131165558;
            
            public const int ICON_PAYMENTS_PAYPAL = 2131165559;
            
            public const int ICON_PAYMENTS_PREPAID = 2131165560;
            
            public const int ICON_PAYMENTS_PREPAY = 2131165561;
            
            public const int ICON_PAYMENTS_SEPA = 2131165562;
            
            public const int ICON_PAYMENTS_TOP_UP = 2131165563;
            
            public const int ICON_PAYMENTS_VISA = 2131165564;
            
            public const int ICON_POI = 2131165565;
            
            public const int ICON_RECENT_START = 2131165566;
            
            public const int ICON_SETTINGS_ABOUT = 2131165567;
            
            public const int ICON_SETTINGS_HELP = 2131165568;
            
            public const int ICON_SETTINGS_NOTIFICATIONS = 2131165569;
            
            public const int ICON_SETTINGS_PAYMENT_METHODS = 2131165570;
            
            public const int ICON_SETTINGS_PROFILE = 2131165571;
            
            public const int ICON_SETTINGS_SETTINGS = 2131165572;
            
            public const int ICON_SPLASH_LOGO_BIG = 2131165573;
            
            public const int ICON_SPLASH_LOGO_SMALL = 2131165574;
            
            public const int ICON_STATION_BUS = 2131165575;
            
            public const int ICON_STATION_FERRY = 2131165576;
            
            public const int ICON_STATION_LOCALTRAIN = 2131165577;
            
            public const int ICON_STATION_SBAHN = 2131165578;
            
            public const int ICON_STATION_TRAIN = 2131165579;
            
            public const int ICON_STATION_TRAM = 2131165580;
            
            public const int ICON_STATION_UBAHN = 2131165581;
            
            public const int ICON_STOP = 2131165582;
            
            public const int ICON_TICKET_3DOTS = 2131165583;
            
            public const int ICON_TICKET_AMOUNT_MINUS = 2131165584;
            
            public const int ICON_TICKET_AMOUNT_PLUS = 2131165585;
            
            public const int ICON_TICKET_HISTORY = 2131165586;
            
            public const int ICON_TICKET_LOGOBVG = 2131165587;
            
            public const int ICON_TICKET_LOGOVBB = 2131165588;
            
            public const int ICON_TICKET_SHAPE_BOTTOM = 2131165589;
            
            public const int ICON_TICKET_SHAPE_TOP = 2131165590;
            
            public const int ICON_TICKETINFO_CLOSE = 2131165591;
            
            public const int ICON_TICKETINFO_OPEN = 2131165592;
            
            public const int ICON_TIME = 2131165593;
            
            public const int ICON_TIME_48H = 2131165594;
            
            public const int ICON_TIME_4D = 2131165595;
            
            public const int ICON_TIME_5D = 2131165596;
            
            public const int ICON_TIME_6D = 2131165597;
            
            public const int ICON_TIME_72H = 2131165598;
            
            public const int ICON_USER_BIKE = 2131165599;
            
            public const int ICON_USER_GROUP = 2131165600;
            
            public const int ICON_USER_REDUCED = 2131165601;
            
            public const int ICON_USER_REDUCED_INACTIVE = 2131165602;
            
            public const int ICON_USER_REGULAR = 2131165603;
            
            public const int ICON_USER_REGULAR_INACTIVE = 2131165604;
            
            public const int ICON_WALK = 2131165605;
            
            public const int ICON_WARNING = 2131165606;
            
            public const int image_button_selector = 2131165607;
            
            public const int image_splash = 2131165608;
            
            public const int IMG_ASK_LOCATION = 2131165609;
            
            public const int IMG_ASK_NOTIFICATIONS = 2131165610;
            
            public const int IMG_FORCE_APP_UPDATE = 2131165611;
            
            public const int IMG_ONBOARDING_1 = 2131165612;
            
            public const int IMG_ONBOARDING_2 = 2131165613;
            
            public const int IMG_ONBOARDING_3 = 2131165614;
            
            public const int IMG_PG_7D_TIME_TICKETS_LARGE = 2131165615;
            
            public const int IMG_PG_7D_TIME_TICKETS_SMALL = 2131165616;
            
            public const int IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_LARGE = 2131165617;
            
            public const int IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_LARGE_SHOP = 2131165618;
            
            public const int IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_REDUCED_LARGE = 2131165619;
            
            public const int IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_SMALL = 2131165620;
            
            public const int IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_LARGE = 2131165621;
            
            public const int IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_LARGE_SHOP = 2131165622;
            
            public const int IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_REDUCED_LARGE = 2131165623;
            
            public const int IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_SMALL = 2131165624;
            
            public const int IMG_PG_CITYTOUR_CARDS_LARGE = 2131165625;
            
            public const int IMG_PG_CITYTOUR_CARDS_SMALL = 2131165626;
            
            public const int IMG_PG_DAY_TICKETS_BIKE_LARGE = 2131165627;
            
            public const int IMG_PG_DAY_TICKETS_BIKE_SMALL = 2131165628;
            
            public const int IMG_PG_DAY_TICKETS_EXTENSION_LARGE = 2131165629;
            
            public const int IMG_PG_DAY_TICKETS_EXTENSION_SMALL = 2131165630;
            
            public const int IMG_PG_DAY_TICKETS_LARGE = 2131165631;
            
            public const int IMG_PG_DAY_TICKETS_SMALL = 2131165632;
            
            public const int IMG_PG_DAY_TICKETS_SMALL_GROUP_LARGE = 2131165633;
            
            public const int IMG_PG_DAY_TICKETS_SMALL_GROUP_SMALL = 2131165634;
            
            public const int IMG_PG_DEUTSCHLAND_TICKET = 2131165635;
            
            public const int IMG_PG_EASYCITYPASS_LARGE = 2131165636;
            
            public const int IMG_PG_EASYCITYPASS_SMALL = 2131165637;
            
            public const int IMG_PG_EXTENSION_TICKETS_LARGE = 2131165638;
            
            public const int IMG_PG_EXTENSION_TICKETS_SMALL = 2131165639;
            
            public const int IMG_PG_FLEX_TICKETS_LARGE = 2131165640;
            
            public const int IMG_PG_FLEX_TICKETS_LARGE_SHOP = 2131165641;
            
            public const int IMG_PG_FLEX_TICKETS_SMALL = 2131165642;
            
            public const int IMG_PG_HAMBURG_APP = 2131165643;
            
            public const int IMG_PG_MONTH_TIME_9_EURO_TICKET_LARGE = 2131165644;
            
            public const int IMG_PG_MONTH_TIME_9_EURO_TICKET_SMALL = 2131165645;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_LARGE = 2131165646;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_SMALL = 2131165647;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_STUDENT_LARGE = 2131165648;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_STUDENT_SMALL = 2131165649;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_BIKE_LARGE = 2131165650;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_BIKE_SMALL = 2131165651;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_LARGE = 2131165652;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_SMALL = 2131165653;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_SOCIAL_LARGE = 2131165654;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_SOCIAL_SMALL = 2131165655;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_STUDENT_LARGE = 2131165656;
            
            public const int IMG_PG_MONTH_TIME_TICKETS_STUDENT_SMALL = 2131165657;
            
            public const int IMG_PG_MUENCHEN_APP = 2131165658;
            
            public const int IMG_PG_QUEERCITYPASS_LARGE = 2131165659;
            
            public const int IMG_PG_QUEERCITYPASS_SMALL = 2131165660;
            
            public const int IMG_PG_SHORT_TRIP_TICKETS_BIKE_LARGE = 2131165661;
            
            public const int IMG_PG_SHORT_TRIP_TICKETS_BIKE_SMALL = 2131165662;
            
            public const int IMG_PG_SHORT_TRIP_TICKETS_LARGE = 2131165663;
            
            public const int IMG_PG_SHORT_TRIP_TICKETS_SMALL = 2131165664;
            
            public const int IMG_PG_SINGLE_TRIP_TICKETS_BIKE_LARGE = 2131165665;
            
            public const int IMG_PG_SINGLE_TRIP_TICKETS_BIKE_SMALL = 2131165666;
            
            public const int IMG_PG_SINGLE_TRIP_TICKETS_LARGE = 2131165667;
            
            public const int IMG_PG_SINGLE_TRIP_TICKETS_SMALL = 2131165668;
            
            public const int IMG_PG_WELCOME_CARDS_LARGE = 2131165669;
            
            public const int IMG_PG_WELCOME_CARDS_MUSEUMINSEL_LARGE = 2131165670;
            
            public const int IMG_PG_WELCOME_CARDS_MUSEUMINSEL_SMALL = 2131165671;
            
            public const int IMG_PG_WELCOME_CARDS_SMALL = 2131165672;
            
            public const int IMG_PG_YEAR_TIME_TICKETS = 2131165673;
            
            public const int IMG_PRICELEVEL_AB = 2131165674;
            
            public const int IMG_PRICELEVEL_ABC = 2131165675;
            
            public const int IMG_PRICELEVEL_BC = 2131165676;
            
            public const int IMG_PROVIDE_LOCATION = 2131165677;
            
            public const int IMG_TICKET_VALIDITY = 2131165678;
            
            public const int IMG_WALLET_EMPTY = 2131165679;
            
            public const int IMG_WATERMARK = 2131165680;
            
            public const int launcher_background_norravia = 2131165681;
            
            public const int m3_appbar_background = 2131165682;
            
            public const int m3_avd_hide_password = 2131165683;
            
            public const int m3_avd_show_password = 2131165684;
            
            public const int m3_password_eye = 2131165685;
            
            public const int m3_popupmenu_background_overlay = 2131165686;
            
            public const int m3_radiobutton_ripple = 2131165687;
            
            public const int m3_selection_control_ripple = 2131165688;
            
            public const int m3_tabs_background = 2131165689;
            
            public const int m3_tabs_line_indicator = 2131165690;
            
            public const int m3_tabs_rounded_line_indicator = 2131165691;
            
            public const int m3_tabs_transparent_background = 2131165692;
            
            public const int mapbutton_normal = 2131165693;
            
            public const int mapbutton_pressed = 2131165694;
            
            public const int material_cursor_drawable = 2131165695;
            
            public const int material_ic_calendar_black_24dp = 2131165696;
            
            public const int material_ic_clear_black_24dp = 2131165697;
            
            public const int material_ic_edit_black_24dp = 2131165698;
            
            public const int material_ic_keyboard_arrow_left_black_24dp = 2131165699;
            
            public const int material_ic_keyboard_arrow_next_black_24dp = 2131165700;
            
            public const int material_ic_keyboard_arrow_previous_black_24dp = 2131165701;
            
            public const int material_ic_keyboard_arrow_right_black_24dp = 2131165702;
            
            public const int material_ic_menu_arrow_down_black_24dp = 2131165703;
            
            public const int material_ic_menu_arrow_up_black_24dp = 2131165704;
            
            public const int mtrl_bottomsheet_drag_handle = 2131165705;
            
            public const int mtrl_checkbox_button = 2131165706;
            
            public const int mtrl_checkbox_button_checked_unchecked = 2131165707;
            
            public const int mtrl_checkbox_button_icon = 2131165708;
            
            public const int mtrl_checkbox_button_icon_checked_indeterminate = 2131165709;
            
            public const int mtrl_checkbox_button_icon_checked_unchecked = 2131165710;
            
            public const int mtrl_checkbox_button_icon_indeterminate_checked = 2131165711;
            
            public const int mtrl_checkbox_button_icon_indeterminate_unchecked = 2131165712;
            
            public const int mtrl_checkbox_button_icon_unchecked_checked = 2131165713;
            
            public const int mtrl_checkbox_button_icon_unchecked_indeterminate = 2131165714;
            
            public const int mtrl_checkbox_button_unchecked_checked = 2131165715;
            
            public const int mtrl_dialog_background = 2131165716;
            
            public const int mtrl_dropdown_arrow = 2131165717;
            
            public const int mtrl_ic_arrow_drop_down = 2131165718;
            
            public const int mtrl_ic_arrow_drop_up = 2131165719;
            
            public const int mtrl_ic_cancel = 2131165720;
            
            public const int mtrl_ic_check_mark = 2131165721;
            
            public const int mtrl_ic_checkbox_checked = 2131165722;
            
            public const int mtrl_ic_checkbox_unchecked = 2131165723;
            
            public const int mtrl_ic_error = 2131165724;
            
            public const int mtrl_ic_indeterminate = 2131165725;
            
            public const int mtrl_navigation_bar_item_background = 2131165726;
            
            public const int mtrl_popupmenu_background = 2131165727;
            
            public const int mtrl_popupmenu_background_overlay = 2131165728;
            
            public const int mtrl_switch_thumb = 2131165729;
            
            public const int mtrl_switch_thumb_checked = 2131165730;
            
            public const int mtrl_switch_thumb_checked_pressed = 2131165731;
            
            public const int mtrl_switch_thumb_checked_unchecked = 2131165732;
            
            public const int mtrl_switch_thumb_pressed = 2131165733;
            
            public const int mtrl_switch_thumb_pressed_checked = 2131165734;
            
            public const int mtrl_switch_thumb_pressed_unchecked = 2131165735;
            
            public const int mtrl_switch_thumb_unchecked = 2131165736;
            
            public const int mtrl_switch_thumb_unchecked_checked = 2131165737;
            
            public const int mtrl_switch_thumb_unchecked_pressed = 2131165738;
            
            public const int mtrl_switch_track = 2131165739;
            
            public const int mtrl_switch_track_decoration = 2131165740;
            
            public const int mtrl_tabs_default_indicator = 2131165741;
            
            public const int navigation_empty_icon = 2131165742;
            
            public const int notification_action_background = 2131165743;
            
            public const int notification_bg = 2131165744;
            
            public const int notification_bg_low = 2131165745;
            
            public const int notification_bg_low_normal = 2131165746;
            
            public const int notification_bg_low_pressed = 2131165747;
            
            public const int notification_bg_normal = 2131165748;
            
            public const int notification_bg_normal_pressed = 2131165749;
            
            public const int notification_icon_background = 2131165750;
            
            public const int notification_template_icon_bg = 2131165751;
            
            public const int notification_template_icon_low_bg = 2131165752;
            
            public const int notification_tile_bg = 2131165753;
            
            public const int notify_panel_notification_icon_bg = 2131165754;
            
            public const int one_black_pixel = 2131165755;
            
            public const int oval_shape = 2131165756;
            
            public const int oval_shape_help_image = 2131165757;
            
            public const int rectangle_button_shape = 2131165758;
            
            public const int rounded_button_shape = 2131165759;
            
            public const int rounded_shape = 2131165760;
            
            public const int rounded_shape_border = 2131165761;
            
            public const int rounded_shape_border_thick = 2131165762;
            
            public const int rounded_shape_dashed_border = 2131165763;
            
            public const int rounded_shape_mot = 2131165764;
            
            public const int rounded_shape_white = 2131165765;
            
            public const int rounded_transparent_button_shape = 2131165766;
            
            public const int selected_station_shape = 2131165767;
            
            public const int sl_bottom_navigation = 2131165768;
            
            public const int tab_indicator_default = 2131165769;
            
            public const int tab_indicator_selected = 2131165770;
            
            public const int tab_selector = 2131165771;
            
            public const int test_level_drawable = 2131165772;
            
            public const int ticket_holder_shape = 2131165773;
            
            public const int ticket_holder_shape_without_border = 2131165774;
            
            public const int tooltip_frame_dark = 2131165775;
            
            public const int tooltip_frame_light = 2131165776;
            
            public const int vd_delete = 2131165777;
            
            public const int vd_fingerprint = 2131165778;
            
            public const int vd_magnify_minus = 2131165779;
            
            public const int vd_magnify_plus = 2131165780;
            
            public const int vd_sl_delete = 2131165781;
            
            public const int vd_sl_fingerprint = 2131165782;
            
            public const int vd_sl_magnify_minus = 2131165783;
            
            public const int vd_sl_magnify_plus = 2131165784;
            
            static Drawable() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
    }
}
#pragma warning restore 1591
