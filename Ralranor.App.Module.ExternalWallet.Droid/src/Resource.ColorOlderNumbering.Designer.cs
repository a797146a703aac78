#pragma warning disable 1591

namespace Ralranor.App.Module.ExternalWallet.Droid {
    
    
    /// <summary>
    ///  Fassade für Zugriff auf Anwendungsressourcen zur Unterstützung von Entwurfszeitunterstützung
    ///</summary>
    public partial class Resource {
        
        public partial class Color {
            
            // aapt resource value: 0x7f070003
            public static int abc_background_cache_hint_selector_material_dark = 2131165187;
            
            // aapt resource value: 0x7f070004
            public static int abc_background_cache_hint_selector_material_light = 2131165188;
            
            // aapt resource value: 0x7f070005
            public static int abc_btn_colored_borderless_text_material = 2131165189;
            
            // aapt resource value: 0x7f070006
            public static int abc_btn_colored_text_material = 2131165190;
            
            // aapt resource value: 0x7f070007
            public static int abc_color_highlight_material = 2131165191;
            
            // aapt resource value: 0x7f070008
            public static int abc_decor_view_status_guard = 2131165192;
            
            // aapt resource value: 0x7f070009
            public static int abc_decor_view_status_guard_light = 2131165193;
            
            // aapt resource value: 0x7f07000a
            public static int abc_hint_foreground_material_dark = 2131165194;
            
            // aapt resource value: 0x7f07000b
            public static int abc_hint_foreground_material_light = 2131165195;
            
            // aapt resource value: 0x7f07000c
            public static int abc_primary_text_disable_only_material_dark = 2131165196;
            
            // aapt resource value: 0x7f07000d
            public static int abc_primary_text_disable_only_material_light = 2131165197;
            
            // aapt resource value: 0x7f07000e
            public static int abc_primary_text_material_dark = 2131165198;
            
            // aapt resource value: 0x7f07000f
            public static int abc_primary_text_material_light = 2131165199;
            
            // aapt resource value: 0x7f070010
            public static int abc_search_url_text = 2131165200;
            
            // aapt resource value: 0x7f070011
            public static int abc_search_url_text_normal = 2131165201;
            
            // aapt resource value: 0x7f070012
            public static int abc_search_url_text_pressed = 2131165202;
            
            // aapt resource value: 0x7f070013
            public static int abc_search_url_text_selected = 2131165203;
            
            // aapt resource value: 0x7f070014
            public static int abc_secondary_text_material_dark = 2131165204;
            
            // aapt resource value: 0x7f070015
            public static int abc_secondary_text_material_light = 2131165205;
            
            // aapt resource value: 0x7f070016
            public static int abc_tint_btn_checkable = 2131165206;
            
            // aapt resource value: 0x7f070017
            public static int abc_tint_default = 2131165207;
            
            // aapt resource value: 0x7f070018
            public static int abc_tint_edittext = 2131165208;
            
            // aapt resource value: 0x7f070019
            public static int abc_tint_seek_thumb = 2131165209;
            
            // aapt resource value: 0x7f07001a
            public static int abc_tint_spinner = 2131165210;
            
            // aapt resource value: 0x7f07001b
            public static int abc_tint_switch_track = 2131165211;
            
            // aapt resource value: 0x7f07001c
            public static int AboutVersionLabel = 2131165212;
            
            // aapt resource value: 0x7f07001d
            public static int accent_material_dark = 2131165213;
            
            // aapt resource value: 0x7f07001e
            public static int accent_material_light = 2131165214;
            
            // aapt resource value: 0x7f07001f
            public static int AddNewPayMethodItemBackground = 2131165215;
            
            // aapt resource value: 0x7f070020
            public static int AddNewPayMethodItemFrame = 2131165216;
            
            // aapt resource value: 0x7f070021
            public static int AddNewPayMethodItemLabel = 2131165217;
            
            // aapt resource value: 0x7f070022
            public static int AnalogClockBackground = 2131165218;
            
            // aapt resource value: 0x7f070023
            public static int AnalogClockBorder = 2131165219;
            
            // aapt resource value: 0x7f070024
            public static int AnalogClockFirstTwoMinutes = 2131165220;
            
            // aapt resource value: 0x7f070025
            public static int AnalogClockHour = 2131165221;
            
            // aapt resource value: 0x7f070026
            public static int AnalogClockHourTicker = 2131165222;
            
            // aapt resource value: 0x7f070027
            public static int AnalogClockMidCircle = 2131165223;
            
            // aapt resource value: 0x7f070028
            public static int AnalogClockMinute = 2131165224;
            
            // aapt resource value: 0x7f070029
            public static int AnalogClockMinuteTicker = 2131165225;
            
            // aapt resource value: 0x7f07002a
            public static int AnalogClockSecondTicker = 2131165226;
            
            // aapt resource value: 0x7f07002b
            public static int AndroidAccent = 2131165227;
            
            // aapt resource value: 0x7f07002c
            public static int AndroidPrimary = 2131165228;
            
            // aapt resource value: 0x7f07002d
            public static int AndroidPrimaryDark = 2131165229;
            
            // aapt resource value: 0x7f070062
            public static int androidx_core_ripple_material_light = 2131165282;
            
            // aapt resource value: 0x7f070063
            public static int androidx_core_secondary_text_default_material_light = 2131165283;
            
            // aapt resource value: 0x7f07002e
            public static int AskPermissionCloseButtonContent = 2131165230;
            
            // aapt resource value: 0x7f07002f
            public static int AskPermissionDenyButtonContent = 2131165231;
            
            // aapt resource value: 0x7f070030
            public static int AskPermissionDescription = 2131165232;
            
            // aapt resource value: 0x7f070031
            public static int AskPermissionHeader = 2131165233;
            
            // aapt resource value: 0x7f070032
            public static int BackgroundDefault = 2131165234;
            
            // aapt resource value: 0x7f070033
            public static int BackgroundLoading = 2131165235;
            
            // aapt resource value: 0x7f070034
            public static int background_floating_material_dark = 2131165236;
            
            // aapt resource value: 0x7f070035
            public static int background_floating_material_light = 2131165237;
            
            // aapt resource value: 0x7f070036
            public static int background_material_dark = 2131165238;
            
            // aapt resource value: 0x7f070037
            public static int background_material_light = 2131165239;
            
            // aapt resource value: 0x7f070038
            public static int bright_foreground_disabled_material_dark = 2131165240;
            
            // aapt resource value: 0x7f070039
            public static int bright_foreground_disabled_material_light = 2131165241;
            
            // aapt resource value: 0x7f07003a
            public static int bright_foreground_inverse_material_dark = 2131165242;
            
            // aapt resource value: 0x7f07003b
            public static int bright_foreground_inverse_material_light = 2131165243;
            
            // aapt resource value: 0x7f07003c
            public static int bright_foreground_material_dark = 2131165244;
            
            // aapt resource value: 0x7f07003d
            public static int bright_foreground_material_light = 2131165245;
            
            // aapt resource value: 0x7f07003e
            public static int browser_actions_bg_grey = 2131165246;
            
            // aapt resource value: 0x7f07003f
            public static int browser_actions_divider_color = 2131165247;
            
            // aapt resource value: 0x7f070040
            public static int browser_actions_text_color = 2131165248;
            
            // aapt resource value: 0x7f070041
            public static int browser_actions_title_color = 2131165249;
            
            // aapt resource value: 0x7f070042
            public static int ButtonAddToCartBackground = 2131165250;
            
            // aapt resource value: 0x7f070043
            public static int ButtonAddToCartBorder = 2131165251;
            
            // aapt resource value: 0x7f070044
            public static int ButtonAddToCartContent = 2131165252;
            
            // aapt resource value: 0x7f070045
            public static int ButtonAddToCartDisabledBackground = 2131165253;
            
            // aapt resource value: 0x7f070046
            public static int ButtonAddToCartDisabledBorder = 2131165254;
            
            // aapt resource value: 0x7f070047
            public static int ButtonAddToCartDisabledContent = 2131165255;
            
            // aapt resource value: 0x7f070048
            public static int ButtonAddToCartRelationalBackground = 2131165256;
            
            // aapt resource value: 0x7f070049
            public static int ButtonAddToCartRelationalBorder = 2131165257;
            
            // aapt resource value: 0x7f07004a
            public static int ButtonAddToCartRelationalContent = 2131165258;
            
            // aapt resource value: 0x7f07004b
            public static int ButtonAddToCartRelationalDisabledBackground = 2131165259;
            
            // aapt resource value: 0x7f07004c
            public static int ButtonAddToCartRelationalDisabledBorder = 2131165260;
            
            // aapt resource value: 0x7f07004d
            public static int ButtonAddToCartRelationalDisabledContent = 2131165261;
            
            // aapt resource value: 0x7f07004e
            public static int ButtonBuyActionBackground = 2131165262;
            
            // aapt resource value: 0x7f07004f
            public static int ButtonBuyActionBorder = 2131165263;
            
            // aapt resource value: 0x7f070050
            public static int ButtonBuyActionContent = 2131165264;
            
            // aapt resource value: 0x7f070051
            public static int ButtonBuyActionDisabledBackground = 2131165265;
            
            // aapt resource value: 0x7f070052
            public static int ButtonBuyActionDisabledBorder = 2131165266;
            
            // aapt resource value: 0x7f070053
            public static int ButtonBuyActionDisabledContent = 2131165267;
            
            // aapt resource value: 0x7f070054
            public static int ButtonCancelBackground = 2131165268;
            
            // aapt resource value: 0x7f070055
            public static int ButtonCancelBorder = 2131165269;
            
            // aapt resource value: 0x7f070056
            public static int ButtonCancelContent = 2131165270;
            
            // aapt resource value: 0x7f070057
            public static int ButtonDefaultBackground = 2131165271;
            
            // aapt resource value: 0x7f070058
            public static int ButtonDefaultBorder = 2131165272;
            
            // aapt resource value: 0x7f070059
            public static int ButtonDefaultContent = 2131165273;
            
            // aapt resource value: 0x7f07005a
            public static int ButtonDefaultDisabledBackground = 2131165274;
            
            // aapt resource value: 0x7f07005b
            public static int ButtonDefaultDisabledBorder = 2131165275;
            
            // aapt resource value: 0x7f07005c
            public static int ButtonDefaultDisabledContent = 2131165276;
            
            // aapt resource value: 0x7f07005d
            public static int ButtonDestructiveBackground = 2131165277;
            
            // aapt resource value: 0x7f07005e
            public static int ButtonDestructiveBorder = 2131165278;
            
            // aapt resource value: 0x7f07005f
            public static int ButtonDestructiveContent = 2131165279;
            
            // aapt resource value: 0x7f070060
            public static int ButtonItemBackground = 2131165280;
            
            // aapt resource value: 0x7f070061
            public static int ButtonItemDetail = 2131165281;
            
            // aapt resource value: 0x7f070064
            public static int ButtonItemDivider = 2131165284;
            
            // aapt resource value: 0x7f070065
            public static int ButtonItemElevation = 2131165285;
            
            // aapt resource value: 0x7f070066
            public static int ButtonItemHeader = 2131165286;
            
            // aapt resource value: 0x7f070067
            public static int ButtonItemTitleImage = 2131165287;
            
            // aapt resource value: 0x7f070068
            public static int ButtonLoginBackground = 2131165288;
            
            // aapt resource value: 0x7f070069
            public static int ButtonLoginBorder = 2131165289;
            
            // aapt resource value: 0x7f07006a
            public static int ButtonLoginContent = 2131165290;
            
            // aapt resource value: 0x7f07006b
            public static int ButtonMyAppAccountActionBackground = 2131165291;
            
            // aapt resource value: 0x7f07006c
            public static int ButtonMyAppAccountActionBorder = 2131165292;
            
            // aapt resource value: 0x7f07006d
            public static int ButtonMyAppAccountActionContent = 2131165293;
            
            // aapt resource value: 0x7f07006e
            public static int ButtonMyAppActionBackground = 2131165294;
            
            // aapt resource value: 0x7f07006f
            public static int ButtonMyAppActionBorder = 2131165295;
            
            // aapt resource value: 0x7f070070
            public static int ButtonMyAppActionContent = 2131165296;
            
            // aapt resource value: 0x7f070071
            public static int ButtonNextPreviousConnectionsBackground = 2131165297;
            
            // aapt resource value: 0x7f070072
            public static int ButtonNextPreviousConnectionsBorder = 2131165298;
            
            // aapt resource value: 0x7f070073
            public static int ButtonNextPreviousConnectionsContent = 2131165299;
            
            // aapt resource value: 0x7f070074
            public static int ButtonRegisterBackground = 2131165300;
            
            // aapt resource value: 0x7f070075
            public static int ButtonRegisterBorder = 2131165301;
            
            // aapt resource value: 0x7f070076
            public static int ButtonRegisterContent = 2131165302;
            
            // aapt resource value: 0x7f070077
            public static int ButtonSecondActionBackground = 2131165303;
            
            // aapt resource value: 0x7f070078
            public static int ButtonSecondActionBorder = 2131165304;
            
            // aapt resource value: 0x7f070079
            public static int ButtonSecondActionContent = 2131165305;
            
            // aapt resource value: 0x7f07007a
            public static int ButtonThirdActionBackground = 2131165306;
            
            // aapt resource value: 0x7f07007b
            public static int ButtonThirdActionBorder = 2131165307;
            
            // aapt resource value: 0x7f07007c
            public static int ButtonThirdActionContent = 2131165308;
            
            // aapt resource value: 0x7f07007d
            public static int button_material_dark = 2131165309;
            
            // aapt resource value: 0x7f07007e
            public static int button_material_light = 2131165310;
            
            // aapt resource value: 0x7f07007f
            public static int cardview_dark_background = 2131165311;
            
            // aapt resource value: 0x7f070080
            public static int cardview_light_background = 2131165312;
            
            // aapt resource value: 0x7f070081
            public static int cardview_shadow_end_color = 2131165313;
            
            // aapt resource value: 0x7f070082
            public static int cardview_shadow_start_color = 2131165314;
            
            // aapt resource value: 0x7f070083
            public static int CheckoutDefaultButtonBackground = 2131165315;
            
            // aapt resource value: 0x7f070084
            public static int CheckoutDefaultButtonTitle = 2131165316;
            
            // aapt resource value: 0x7f070085
            public static int CheckOutOverviewDetail = 2131165317;
            
            // aapt resource value: 0x7f070086
            public static int CheckOutOverviewDetailBackground = 2131165318;
            
            // aapt resource value: 0x7f070087
            public static int CheckOutReviewBackground = 2131165319;
            
            // aapt resource value: 0x7f070088
            public static int CheckOutReviewBuyButtonBottomLabel = 2131165320;
            
            // aapt resource value: 0x7f070089
            public static int CheckOutReviewDetail = 2131165321;
            
            // aapt resource value: 0x7f07008a
            public static int CheckOutReviewDivider = 2131165322;
            
            // aapt resource value: 0x7f07008b
            public static int CheckOutReviewHeader = 2131165323;
            
            // aapt resource value: 0x7f07008c
            public static int CheckOutReviewNameInfo = 2131165324;
            
            // aapt resource value: 0x7f07008d
            public static int CheckoutSecondDefaultButtonBackground = 2131165325;
            
            // aapt resource value: 0x7f07008e
            public static int CheckoutSecondDefaultButtonTitle = 2131165326;
            
            // aapt resource value: 0x7f07008f
            public static int ClosableListItemBackground = 2131165327;
            
            // aapt resource value: 0x7f070090
            public static int ClosableListItemInfoImageClosed = 2131165328;
            
            // aapt resource value: 0x7f070091
            public static int ClosableListItemInfoImageOpened = 2131165329;
            
            // aapt resource value: 0x7f070092
            public static int ClosableListItemTextClosed = 2131165330;
            
            // aapt resource value: 0x7f070093
            public static int ClosableListItemTextOpened = 2131165331;
            
            // aapt resource value: 0x7f070094
            public static int ClosableListItemTitleImageClosed = 2131165332;
            
            // aapt resource value: 0x7f070095
            public static int ClosableListItemTitleImageOpened = 2131165333;
            
            // aapt resource value: 0x7f070096
            public static int CommandProgressBackgroundBlurred = 2131165334;
            
            // aapt resource value: 0x7f070097
            public static int common_google_signin_btn_text_dark = 2131165335;
            
            // aapt resource value: 0x7f070098
            public static int common_google_signin_btn_text_dark_default = 2131165336;
            
            // aapt resource value: 0x7f070099
            public static int common_google_signin_btn_text_dark_disabled = 2131165337;
            
            // aapt resource value: 0x7f07009a
            public static int common_google_signin_btn_text_dark_focused = 2131165338;
            
            // aapt resource value: 0x7f07009b
            public static int common_google_signin_btn_text_dark_pressed = 2131165339;
            
            // aapt resource value: 0x7f07009c
            public static int common_google_signin_btn_text_light = 2131165340;
            
            // aapt resource value: 0x7f07009d
            public static int common_google_signin_btn_text_light_default = 2131165341;
            
            // aapt resource value: 0x7f07009e
            public static int common_google_signin_btn_text_light_disabled = 2131165342;
            
            // aapt resource value: 0x7f07009f
            public static int common_google_signin_btn_text_light_focused = 2131165343;
            
            // aapt resource value: 0x7f0700a0
            public static int common_google_signin_btn_text_light_pressed = 2131165344;
            
            // aapt resource value: 0x7f0700a1
            public static int common_google_signin_btn_tint = 2131165345;
            
            // aapt resource value: 0x7f0700a2
            public static int ConnectionModelAmountOfChanges = 2131165346;
            
            // aapt resource value: 0x7f0700a3
            public static int ConnectionModelArrivalTime = 2131165347;
            
            // aapt resource value: 0x7f0700a4
            public static int ConnectionModelBackground = 2131165348;
            
            // aapt resource value: 0x7f0700a5
            public static int ConnectionModelBuyTickets = 2131165349;
            
            // aapt resource value: 0x7f0700a6
            public static int ConnectionModelDepartureTime = 2131165350;
            
            // aapt resource value: 0x7f0700a7
            public static int ConnectionModelDivider = 2131165351;
            
            // aapt resource value: 0x7f0700a8
            public static int ConnectionModelDuration = 2131165352;
            
            // aapt resource value: 0x7f0700a9
            public static int ConnectionModelInformation = 2131165353;
            
            // aapt resource value: 0x7f0700aa
            public static int ConnectionModelLoading = 2131165354;
            
            // aapt resource value: 0x7f0700ab
            public static int ConnectionModelShadow = 2131165355;
            
            // aapt resource value: 0x7f0700ac
            public static int ConnectionNoTicketsAvailable = 2131165356;
            
            // aapt resource value: 0x7f0700ad
            public static int ConnectionsBackground = 2131165357;
            
            // aapt resource value: 0x7f0700ae
            public static int ConnectionsDivider = 2131165358;
            
            // aapt resource value: 0x7f0700af
            public static int ConnectionsInfoBackground = 2131165359;
            
            // aapt resource value: 0x7f0700b0
            public static int ConnectionsSections = 2131165360;
            
            // aapt resource value: 0x7f0700b1
            public static int ConnectionsText = 2131165361;
            
            // aapt resource value: 0x7f0700b2
            public static int ConnectionsTextInfo = 2131165362;
            
            // aapt resource value: 0x7f0700b3
            public static int ConnectionsTypedLocationImage = 2131165363;
            
            // aapt resource value: 0x7f0700b4
            public static int ConnectionTicketsAvailable = 2131165364;
            
            // aapt resource value: 0x7f0700b5
            public static int ContentPrimary = 2131165365;
            
            // aapt resource value: 0x7f0700b6
            public static int ContentSecondary = 2131165366;
            
            // aapt resource value: 0x7f0700b7
            public static int ContentTertiary = 2131165367;
            
            // aapt resource value: 0x7f0700b8
            public static int CustomActionSheetBackground = 2131165368;
            
            // aapt resource value: 0x7f0700b9
            public static int CustomActionSheetBackgroundBlurred = 2131165369;
            
            // aapt resource value: 0x7f0700ba
            public static int CustomActionSheetDetail = 2131165370;
            
            // aapt resource value: 0x7f0700bb
            public static int CustomActionSheetDivider = 2131165371;
            
            // aapt resource value: 0x7f0700bc
            public static int CustomActionSheetHeader = 2131165372;
            
            // aapt resource value: 0x7f0700bd
            public static int CustomAlertActionBackground = 2131165373;
            
            // aapt resource value: 0x7f0700be
            public static int CustomAlertActionContent = 2131165374;
            
            // aapt resource value: 0x7f0700bf
            public static int CustomAlertActionDivider = 2131165375;
            
            // aapt resource value: 0x7f0700c0
            public static int CustomerNotificationBackground = 2131165376;
            
            // aapt resource value: 0x7f0700c1
            public static int CustomerNotificationButtonDivider = 2131165377;
            
            // aapt resource value: 0x7f0700c2
            public static int CustomerNotificationButtonNegativeBackground = 2131165378;
            
            // aapt resource value: 0x7f0700c3
            public static int CustomerNotificationButtonNegativeContent = 2131165379;
            
            // aapt resource value: 0x7f0700c4
            public static int CustomerNotificationButtonPositiveBackground = 2131165380;
            
            // aapt resource value: 0x7f0700c5
            public static int CustomerNotificationButtonPositiveContent = 2131165381;
            
            // aapt resource value: 0x7f0700c6
            public static int CustomerNotificationMessage = 2131165382;
            
            // aapt resource value: 0x7f0700c7
            public static int CustomerNotificationTitle = 2131165383;
            
            // aapt resource value: 0x7f0700c8
            public static int DateAndTimePickerBackground = 2131165384;
            
            // aapt resource value: 0x7f0700c9
            public static int DateAndTimePickerBackgroundBlurred = 2131165385;
            
            // aapt resource value: 0x7f0700ca
            public static int DateAndTimePickerContent = 2131165386;
            
            // aapt resource value: 0x7f0700cb
            public static int DayOfWeekMultipleChoiceItemTitle = 2131165387;
            
            // aapt resource value: 0x7f0700cc
            public static int DescriptionMenuItemBackground = 2131165388;
            
            // aapt resource value: 0x7f0700cd
            public static int DescriptionMenuItemSubtitle = 2131165389;
            
            // aapt resource value: 0x7f0700ce
            public static int DescriptionMenuItemTitle = 2131165390;
            
            // aapt resource value: 0x7f0700cf
            public static int design_bottom_navigation_shadow_color = 2131165391;
            
            // aapt resource value: 0x7f0700d0
            public static int design_box_stroke_color = 2131165392;
            
            // aapt resource value: 0x7f0700d1
            public static int design_dark_default_color_background = 2131165393;
            
            // aapt resource value: 0x7f0700d2
            public static int design_dark_default_color_error = 2131165394;
            
            // aapt resource value: 0x7f0700d3
            public static int design_dark_default_color_on_background = 2131165395;
            
            // aapt resource value: 0x7f0700d4
            public static int design_dark_default_color_on_error = 2131165396;
            
            // aapt resource value: 0x7f0700d5
            public static int design_dark_default_color_on_primary = 2131165397;
            
            // aapt resource value: 0x7f0700d6
            public static int design_dark_default_color_on_secondary = 2131165398;
            
            // aapt resource value: 0x7f0700d7
            public static int design_dark_default_color_on_surface = 2131165399;
            
            // aapt resource value: 0x7f0700d8
            public static int design_dark_default_color_primary = 2131165400;
            
            // aapt resource value: 0x7f0700d9
            public static int design_dark_default_color_primary_dark = 2131165401;
            
            // aapt resource value: 0x7f0700da
            public static int design_dark_default_color_primary_variant = 2131165402;
            
            // aapt resource value: 0x7f0700db
            public static int design_dark_default_color_secondary = 2131165403;
            
            // aapt resource value: 0x7f0700dc
            public static int design_dark_default_color_secondary_variant = 2131165404;
            
            // aapt resource value: 0x7f0700dd
            public static int design_dark_default_color_surface = 2131165405;
            
            // aapt resource value: 0x7f0700de
            public static int design_default_color_background = 2131165406;
            
            // aapt resource value: 0x7f0700df
            public static int design_default_color_error = 2131165407;
            
            // aapt resource value: 0x7f0700e0
            public static int design_default_color_on_background = 2131165408;
            
            // aapt resource value: 0x7f0700e1
            public static int design_default_color_on_error = 2131165409;
            
            // aapt resource value: 0x7f0700e2
            public static int design_default_color_on_primary = 2131165410;
            
            // aapt resource value: 0x7f0700e3
            public static int design_default_color_on_secondary = 2131165411;
            
            // aapt resource value: 0x7f0700e4
            public static int design_default_color_on_surface = 2131165412;
            
            // aapt resource value: 0x7f0700e5
            public static int design_default_color_primary = 2131165413;
            
            // aapt resource value: 0x7f0700e6
            public static int design_default_color_primary_dark = 2131165414;
            
            // aapt resource value: 0x7f0700e7
            public static int design_default_color_primary_variant = 2131165415;
            
            // aapt resource value: 0x7f0700e8
            public static int design_default_color_secondary = 2131165416;
            
            // aapt resource value: 0x7f0700e9
            public static int design_default_color_secondary_variant = 2131165417;
            
            // aapt resource value: 0x7f0700ea
            public static int design_default_color_surface = 2131165418;
            
            // aapt resource value: 0x7f0700eb
            public static int design_error = 2131165419;
            
            // aapt resource value: 0x7f070103
            public static int design_fab_shadow_end_color = 2131165443;

            // aapt resource value: 0x7f0700ec
            public static int design_fab_shadow_mid_color = 2131165420;
            
            // aapt resource value: 0x7f0700ed
            public static int design_fab_shadow_start_color = 2131165421;
            
            // aapt resource value: 0x7f0700ee
            public static int design_fab_stroke_end_inner_color = 2131165422;
            
            // aapt resource value: 0x7f0700ef
            public static int design_fab_stroke_end_outer_color = 2131165423;
            
            // aapt resource value: 0x7f0700f0
            public static int design_fab_stroke_top_inner_color = 2131165424;
            
            // aapt resource value: 0x7f0700f1
            public static int design_fab_stroke_top_outer_color = 2131165425;
            
            // aapt resource value: 0x7f0700f2
            public static int design_icon_tint = 2131165426;
            
            // aapt resource value: 0x7f0700f3
            public static int design_snackbar_background_color = 2131165427;
            
            // aapt resource value: 0x7f0700f4
            public static int DialogTemplateBackground = 2131165428;
            
            // aapt resource value: 0x7f0700f5
            public static int DialogTemplateBackgroundBlurred = 2131165429;
            
            // aapt resource value: 0x7f0700f6
            public static int DialogTemplateDetail = 2131165430;
            
            // aapt resource value: 0x7f0700f7
            public static int DialogTemplateDivider = 2131165431;
            
            // aapt resource value: 0x7f0700f8
            public static int DialogTemplateHeader = 2131165432;
            
            // aapt resource value: 0x7f0700f9
            public static int DialogTemplateLabelsBackground = 2131165433;
            
            // aapt resource value: 0x7f0700fa
            public static int DialogTemplatePlaceholderBackground = 2131165434;
            
            // aapt resource value: 0x7f0700fb
            public static int dim_foreground_disabled_material_dark = 2131165435;
            
            // aapt resource value: 0x7f0700fc
            public static int dim_foreground_disabled_material_light = 2131165436;
            
            // aapt resource value: 0x7f0700fd
            public static int dim_foreground_material_dark = 2131165437;
            
            // aapt resource value: 0x7f0700fe
            public static int dim_foreground_material_light = 2131165438;
            
            // aapt resource value: 0x7f0700ff
            public static int DropDownItemBackground = 2131165439;
            
            // aapt resource value: 0x7f070100
            public static int DropDownItemText = 2131165440;
            
            // aapt resource value: 0x7f070101
            public static int EnquiryConnectionDetailBackground = 2131165441;
            
            // aapt resource value: 0x7f070102
            public static int EnquiryConnectionDetailDivider = 2131165442;
            
            // aapt resource value: 0x7f070104
            public static int EnquiryConnectionDetailIndicatorImage = 2131165444;
            
            // aapt resource value: 0x7f070105
            public static int EnquiryConnectionDetailLabels = 2131165445;
            
            // aapt resource value: 0x7f070106
            public static int EnquiryConnectionDetailModeOfTransportImage = 2131165446;
            
            // aapt resource value: 0x7f070107
            public static int EnquiryConnectionDetailShadow = 2131165447;
            
            // aapt resource value: 0x7f070108
            public static int EnquiryConnectionsSectionModelBackground = 2131165448;
            
            // aapt resource value: 0x7f070109
            public static int EnquiryConnectionsSectionModelLine = 2131165449;
            
            // aapt resource value: 0x7f07010a
            public static int EnquiryConnectionsSectionModelModeOfTransportImage = 2131165450;
            
            // aapt resource value: 0x7f07010b
            public static int EnquiryConnectionsSectionModelModeOfTransportIndicator = 2131165451;
            
            // aapt resource value: 0x7f07010c
            public static int EnquiryConnectionsSectionModelModeOfTransportLabel = 2131165452;
            
            // aapt resource value: 0x7f07010d
            public static int EnquiryConnectionsSectionModelTravelPointLine = 2131165453;
            
            // aapt resource value: 0x7f07010e
            public static int EnquiryConnectionsSectionModelTravelPointTime = 2131165454;
            
            // aapt resource value: 0x7f07010f
            public static int EnquiryConnectionsSectionModelTravelPointTrack = 2131165455;
            
            // aapt resource value: 0x7f070110
            public static int EnquiryConnectionsSectionModelTravelPointTravelPoint = 2131165456;
            
            // aapt resource value: 0x7f070111
            public static int EnquiryFavouriteImageActive = 2131165457;
            
            // aapt resource value: 0x7f070112
            public static int EnquiryFavouriteImageInactive = 2131165458;
            
            // aapt resource value: 0x7f070113
            public static int EnquiryFilterAndTimeBackground = 2131165459;
            
            // aapt resource value: 0x7f070114
            public static int EnquiryLastSearches = 2131165460;
            
            // aapt resource value: 0x7f070115
            public static int EnquiryMapMarker = 2131165461;
            
            // aapt resource value: 0x7f070116
            public static int EnquiryMapMarkerSelected = 2131165462;
            
            // aapt resource value: 0x7f070117
            public static int EnquiryMapSearchBackground = 2131165463;
            
            // aapt resource value: 0x7f070118
            public static int EnquiryMapSearchDivider = 2131165464;
            
            // aapt resource value: 0x7f070119
            public static int EnquiryMapSearchName = 2131165465;
            
            // aapt resource value: 0x7f07011a
            public static int EnquiryMapSearchNoStationsText = 2131165466;
            
            // aapt resource value: 0x7f07011b
            public static int EnquiryMapSearchNoStationsTextBackground = 2131165467;
            
            // aapt resource value: 0x7f07011c
            public static int EnquiryMapSearchShadow = 2131165468;
            
            // aapt resource value: 0x7f07011d
            public static int EnquiryMapSelectedStation = 2131165469;
            
            // aapt resource value: 0x7f07011e
            public static int EnquirySearchBackground = 2131165470;
            
            // aapt resource value: 0x7f07011f
            public static int EnquirySearchButtonBackground = 2131165471;
            
            // aapt resource value: 0x7f070120
            public static int EnquirySearchButtonLabel = 2131165472;
            
            // aapt resource value: 0x7f070121
            public static int EnquirySearchDivider = 2131165473;
            
            // aapt resource value: 0x7f070122
            public static int EnquirySearchFilterImage = 2131165474;
            
            // aapt resource value: 0x7f070123
            public static int EnquirySearchImages = 2131165475;
            
            // aapt resource value: 0x7f070124
            public static int EnquirySearchLabel = 2131165476;
            
            // aapt resource value: 0x7f070125
            public static int EnquirySearchShadow = 2131165477;
            
            // aapt resource value: 0x7f070126
            public static int EnquirySearchTimeImage = 2131165478;
            
            // aapt resource value: 0x7f070127
            public static int EnquirySearchUserInputBackground = 2131165479;
            
            // aapt resource value: 0x7f070128
            public static int EnquirySearchUserInputLocationImage = 2131165480;
            
            // aapt resource value: 0x7f070129
            public static int EnquirySearchUserInputSwapImage = 2131165481;
            
            // aapt resource value: 0x7f07012a
            public static int EnquiryStationEventModelBackground = 2131165482;
            
            // aapt resource value: 0x7f07012b
            public static int EnquiryStationEventModelDiscrepancyNegative = 2131165483;
            
            // aapt resource value: 0x7f07012c
            public static int EnquiryStationEventModelDiscrepancyPositive = 2131165484;
            
            // aapt resource value: 0x7f07012d
            public static int EnquiryStationEventModelDivider = 2131165485;
            
            // aapt resource value: 0x7f07012e
            public static int EnquiryStationEventModelIndicator = 2131165486;
            
            // aapt resource value: 0x7f07012f
            public static int EnquiryStationEventModelLine = 2131165487;
            
            // aapt resource value: 0x7f070130
            public static int EnquiryStationEventModelLineLabel = 2131165488;
            
            // aapt resource value: 0x7f070131
            public static int EnquiryStationEventModelMoTImage = 2131165489;
            
            // aapt resource value: 0x7f070132
            public static int EnquiryStationEventModelShadow = 2131165490;
            
            // aapt resource value: 0x7f070133
            public static int EnquiryStationEventModelText = 2131165491;
            
            // aapt resource value: 0x7f070134
            public static int EnquiryStationModelConnectionsBackground = 2131165492;
            
            // aapt resource value: 0x7f070135
            public static int EnquiryStationModelConnectionsStation = 2131165493;
            
            // aapt resource value: 0x7f070136
            public static int EnquiryStationModelConnectionsTime = 2131165494;
            
            // aapt resource value: 0x7f070137
            public static int EnquiryStationModelStationMonitorStation = 2131165495;
            
            // aapt resource value: 0x7f070138
            public static int EnquiryStationModelStationMonitorTime = 2131165496;
            
            // aapt resource value: 0x7f070139
            public static int EnquiryStationModelStationMonitorTrack = 2131165497;
            
            // aapt resource value: 0x7f07013a
            public static int EnquiryStopType = 2131165498;
            
            // aapt resource value: 0x7f07013b
            public static int EnquiryTicketShopDivider = 2131165499;
            
            // aapt resource value: 0x7f07013c
            public static int EnquiryTicketShopText = 2131165500;
            
            // aapt resource value: 0x7f07013d
            public static int EnquiryTicketShopTypedImage = 2131165501;
            
            // aapt resource value: 0x7f07013e
            public static int EnquiryTime = 2131165502;
            
            // aapt resource value: 0x7f07013f
            public static int EnquiryTransitionTimeLabel = 2131165503;
            
            // aapt resource value: 0x7f070140
            public static int EnquiryTransitionTimeLine = 2131165504;
            
            // aapt resource value: 0x7f070141
            public static int EnquiryTravelInformationsBackground = 2131165505;
            
            // aapt resource value: 0x7f070142
            public static int EnquiryTravelInformationsDivider = 2131165506;
            
            // aapt resource value: 0x7f070143
            public static int EnquiryTravelInformationsTravelDate = 2131165507;
            
            // aapt resource value: 0x7f070144
            public static int EnquiryTravelInformationsTypedImage = 2131165508;
            
            // aapt resource value: 0x7f070145
            public static int error_color_material_dark = 2131165509;
            
            // aapt resource value: 0x7f070146
            public static int error_color_material_light = 2131165510;
            
            // aapt resource value: 0x7f070147
            public static int FavoriteTicketBackground = 2131165511;
            
            // aapt resource value: 0x7f070148
            public static int FavoriteTicketDescription = 2131165512;
            
            // aapt resource value: 0x7f070149
            public static int FavoriteTicketHoldingBackground = 2131165513;
            
            // aapt resource value: 0x7f07014a
            public static int FavoriteTicketHoldingShadow = 2131165514;
            
            // aapt resource value: 0x7f07014b
            public static int FavoriteTicketIndicator = 2131165515;
            
            // aapt resource value: 0x7f07014c
            public static int FavoriteTicketName = 2131165516;
            
            // aapt resource value: 0x7f07014d
            public static int FavoriteTicketValue = 2131165517;
            
            // aapt resource value: 0x7f07014e
            public static int FingerprintBackground = 2131165518;
            
            // aapt resource value: 0x7f07014f
            public static int FingerprintBackgroundBlurred = 2131165519;
            
            // aapt resource value: 0x7f070150
            public static int FingerprintInfo = 2131165520;
            
            // aapt resource value: 0x7f070151
            public static int FingerprintStatus = 2131165521;
            
            // aapt resource value: 0x7f070152
            public static int foreground_material_dark = 2131165522;
            
            // aapt resource value: 0x7f070153
            public static int foreground_material_light = 2131165523;
            
            // aapt resource value: 0x7f070154
            public static int HeaderItemBackground = 2131165524;
            
            // aapt resource value: 0x7f070155
            public static int HeaderItemDetail = 2131165525;
            
            // aapt resource value: 0x7f070156
            public static int HeaderItemDivider = 2131165526;
            
            // aapt resource value: 0x7f070157
            public static int HeaderItemEnquiryBackground = 2131165527;
            
            // aapt resource value: 0x7f070158
            public static int HeaderItemEnquiryHeader = 2131165528;
            
            // aapt resource value: 0x7f070159
            public static int HeaderItemHeader = 2131165529;
            
            // aapt resource value: 0x7f07015a
            public static int HelpSupportDetail = 2131165530;
            
            // aapt resource value: 0x7f07015b
            public static int HelpSupportDivider = 2131165531;
            
            // aapt resource value: 0x7f07015c
            public static int HelpSupportFAQ = 2131165532;
            
            // aapt resource value: 0x7f07015d
            public static int HelpSupportFooter = 2131165533;
            
            // aapt resource value: 0x7f07015e
            public static int HelpSupportFooterDivider = 2131165534;
            
            // aapt resource value: 0x7f07015f
            public static int HelpSupportHeader = 2131165535;
            
            // aapt resource value: 0x7f070160
            public static int highlighted_text_material_dark = 2131165536;
            
            // aapt resource value: 0x7f070161
            public static int highlighted_text_material_light = 2131165537;
            
            // aapt resource value: 0x7f070162
            public static int ImageDialogBackground = 2131165538;
            
            // aapt resource value: 0x7f070163
            public static int ImageDialogBackgroundBlurred = 2131165539;
            
            // aapt resource value: 0x7f070164
            public static int ImageDialogDetailText = 2131165540;
            
            // aapt resource value: 0x7f070165
            public static int ImageDialogDoNotShowAgainText = 2131165541;
            
            // aapt resource value: 0x7f070166
            public static int InfoDialogBackground = 2131165542;
            
            // aapt resource value: 0x7f070167
            public static int InfoDialogContent = 2131165543;
            
            // aapt resource value: 0x7f070168
            public static int InfoFAQItemBackground = 2131165544;
            
            // aapt resource value: 0x7f070169
            public static int InfoItemBackground = 2131165545;
            
            // aapt resource value: 0x7f07016a
            public static int InfoItemDivider = 2131165546;
            
            // aapt resource value: 0x7f07016b
            public static int InfoItemImageClosed = 2131165547;
            
            // aapt resource value: 0x7f07016c
            public static int InfoItemImageOpened = 2131165548;
            
            // aapt resource value: 0x7f07016d
            public static int InfoItemSubTitle = 2131165549;
            
            // aapt resource value: 0x7f07016e
            public static int InfoItemSubTitleOpened = 2131165550;
            
            // aapt resource value: 0x7f07016f
            public static int InfoItemTextViewContent = 2131165551;
            
            // aapt resource value: 0x7f070170
            public static int InfoItemTitle = 2131165552;
            
            // aapt resource value: 0x7f070171
            public static int InfoItemTitleOpened = 2131165553;
            
            // aapt resource value: 0x7f070172
            public static int LabelValueItemBackground = 2131165554;
            
            // aapt resource value: 0x7f070173
            public static int LabelValueItemDivider = 2131165555;
            
            // aapt resource value: 0x7f070174
            public static int LabelValueItemLabel = 2131165556;
            
            // aapt resource value: 0x7f070175
            public static int LabelValueItemValue = 2131165557;
            
            // aapt resource value: 0x7f070176
            public static int LegalBackground = 2131165558;
            
            // aapt resource value: 0x7f070177
            public static int LegalContent = 2131165559;
            
            // aapt resource value: 0x7f070178
            public static int LinkTextColor = 2131165560;
            
            // aapt resource value: 0x7f070179
            public static int ListSelectionDialogBackground = 2131165561;
            
            // aapt resource value: 0x7f07017a
            public static int ListSelectionDialogDescription = 2131165562;
            
            // aapt resource value: 0x7f07017b
            public static int ListSelectionDialogDivider = 2131165563;
            
            // aapt resource value: 0x7f07017c
            public static int ListSelectionDialogFrameBackground = 2131165564;
            
            // aapt resource value: 0x7f07017d
            public static int ListSelectionItemBackground = 2131165565;
            
            // aapt resource value: 0x7f07017e
            public static int ListSelectionItemDropDownBackground = 2131165566;
            
            // aapt resource value: 0x7f07017f
            public static int ListSelectionItemDropDownBorder = 2131165567;
            
            // aapt resource value: 0x7f070180
            public static int ListSelectionItemHelpImage = 2131165568;
            
            // aapt resource value: 0x7f070181
            public static int ListSelectionItemHint = 2131165569;
            
            // aapt resource value: 0x7f070182
            public static int ListSelectionItemTitle = 2131165570;
            
            // aapt resource value: 0x7f070183
            public static int ListSelectionLabel = 2131165571;
            
            // aapt resource value: 0x7f070184
            public static int ListSelectionParameterBackground = 2131165572;
            
            // aapt resource value: 0x7f070185
            public static int ListSelectionParameterDetailLeft = 2131165573;
            
            // aapt resource value: 0x7f070186
            public static int ListSelectionParameterDetailRight = 2131165574;
            
            // aapt resource value: 0x7f070187
            public static int ListSelectionParameterHeader = 2131165575;
            
            // aapt resource value: 0x7f070188
            public static int LoadingIndicatorItem = 2131165576;
            
            // aapt resource value: 0x7f070189
            public static int LoadingIndicatorItemBackground = 2131165577;
            
            // aapt resource value: 0x7f07018a
            public static int LoadingIndicatorItemBackgroundConnections = 2131165578;
            
            // aapt resource value: 0x7f07018b
            public static int LoadingIndicatorItemBackgroundStations = 2131165579;
            
            // aapt resource value: 0x7f07018c
            public static int LoadingIndicatorItemBackgroundTariffPointSelectionSearch = 2131165580;
            
            // aapt resource value: 0x7f07018d
            public static int LoadingIndicatorItemBackgroundTicketHistory = 2131165581;
            
            // aapt resource value: 0x7f07018e
            public static int LoadingIndicatorItemBuyButton = 2131165582;
            
            // aapt resource value: 0x7f07018f
            public static int LoadingIndicatorItemConnections = 2131165583;
            
            // aapt resource value: 0x7f070190
            public static int LoadingIndicatorItemStations = 2131165584;
            
            // aapt resource value: 0x7f070191
            public static int LoadingIndicatorItemTariffPointSelectionSearch = 2131165585;
            
            // aapt resource value: 0x7f070192
            public static int LoadingIndicatorItemTicketHistory = 2131165586;
            
            // aapt resource value: 0x7f070193
            public static int LoadingSpinnerBackground = 2131165587;
            
            // aapt resource value: 0x7f070194
            public static int LoadingSpinnerBackgroundBlurred = 2131165588;
            
            // aapt resource value: 0x7f070195
            public static int LoadingSpinnerContent = 2131165589;
            
            // aapt resource value: 0x7f070196
            public static int m3_appbar_overlay_color = 2131165590;
            
            // aapt resource value: 0x7f070197
            public static int m3_assist_chip_icon_tint_color = 2131165591;
            
            // aapt resource value: 0x7f070198
            public static int m3_assist_chip_stroke_color = 2131165592;
            
            // aapt resource value: 0x7f070199
            public static int m3_button_background_color_selector = 2131165593;
            
            // aapt resource value: 0x7f07019a
            public static int m3_button_foreground_color_selector = 2131165594;
            
            // aapt resource value: 0x7f07019b
            public static int m3_button_outline_color_selector = 2131165595;
            
            // aapt resource value: 0x7f07019c
            public static int m3_button_ripple_color = 2131165596;
            
            // aapt resource value: 0x7f07019d
            public static int m3_button_ripple_color_selector = 2131165597;
            
            // aapt resource value: 0x7f07019e
            public static int m3_calendar_item_disabled_text = 2131165598;
            
            // aapt resource value: 0x7f07019f
            public static int m3_calendar_item_stroke_color = 2131165599;
            
            // aapt resource value: 0x7f0701a0
            public static int m3_card_foreground_color = 2131165600;
            
            // aapt resource value: 0x7f0701a1
            public static int m3_card_ripple_color = 2131165601;
            
            // aapt resource value: 0x7f0701a2
            public static int m3_card_stroke_color = 2131165602;
            
            // aapt resource value: 0x7f0701a3
            public static int m3_checkbox_button_icon_tint = 2131165603;
            
            // aapt resource value: 0x7f0701a4
            public static int m3_checkbox_button_tint = 2131165604;
            
            // aapt resource value: 0x7f0701a5
            public static int m3_chip_assist_text_color = 2131165605;
            
            // aapt resource value: 0x7f0701a6
            public static int m3_chip_background_color = 2131165606;
            
            // aapt resource value: 0x7f0701a7
            public static int m3_chip_ripple_color = 2131165607;
            
            // aapt resource value: 0x7f0701a8
            public static int m3_chip_stroke_color = 2131165608;
            
            // aapt resource value: 0x7f0701a9
            public static int m3_chip_text_color = 2131165609;
            
            // aapt resource value: 0x7f0701aa
            public static int m3_dark_default_color_primary_text = 2131165610;
            
            // aapt resource value: 0x7f0701ab
            public static int m3_dark_default_color_secondary_text = 2131165611;
            
            // aapt resource value: 0x7f0701ac
            public static int m3_dark_highlighted_text = 2131165612;
            
            // aapt resource value: 0x7f0701ad
            public static int m3_dark_hint_foreground = 2131165613;
            
            // aapt resource value: 0x7f0701ae
            public static int m3_dark_primary_text_disable_only = 2131165614;
            
            // aapt resource value: 0x7f0701af
            public static int m3_default_color_primary_text = 2131165615;
            
            // aapt resource value: 0x7f0701b0
            public static int m3_default_color_secondary_text = 2131165616;
            
            // aapt resource value: 0x7f0701b1
            public static int m3_dynamic_dark_default_color_primary_text = 2131165617;
            
            // aapt resource value: 0x7f0701b2
            public static int m3_dynamic_dark_default_color_secondary_text = 2131165618;
            
            // aapt resource value: 0x7f0701b3
            public static int m3_dynamic_dark_highlighted_text = 2131165619;
            
            // aapt resource value: 0x7f0701b4
            public static int m3_dynamic_dark_hint_foreground = 2131165620;
            
            // aapt resource value: 0x7f0701b5
            public static int m3_dynamic_dark_primary_text_disable_only = 2131165621;
            
            // aapt resource value: 0x7f0701b6
            public static int m3_dynamic_default_color_primary_text = 2131165622;
            
            // aapt resource value: 0x7f0701b7
            public static int m3_dynamic_default_color_secondary_text = 2131165623;
            
            // aapt resource value: 0x7f0701b8
            public static int m3_dynamic_highlighted_text = 2131165624;
            
            // aapt resource value: 0x7f0701b9
            public static int m3_dynamic_hint_foreground = 2131165625;
            
            // aapt resource value: 0x7f0701ba
            public static int m3_dynamic_primary_text_disable_only = 2131165626;
            
            // aapt resource value: 0x7f0701bb
            public static int m3_efab_ripple_color_selector = 2131165627;
            
            // aapt resource value: 0x7f0701bc
            public static int m3_elevated_chip_background_color = 2131165628;
            
            // aapt resource value: 0x7f0701bd
            public static int m3_fab_efab_background_color_selector = 2131165629;
            
            // aapt resource value: 0x7f0701be
            public static int m3_fab_efab_foreground_color_selector = 2131165630;
            
            // aapt resource value: 0x7f0701bf
            public static int m3_fab_ripple_color_selector = 2131165631;
            
            // aapt resource value: 0x7f0701c0
            public static int m3_filled_icon_button_container_color_selector = 2131165632;
            
            // aapt resource value: 0x7f0701c1
            public static int m3_highlighted_text = 2131165633;
            
            // aapt resource value: 0x7f0701c2
            public static int m3_hint_foreground = 2131165634;
            
            // aapt resource value: 0x7f0701c3
            public static int m3_icon_button_icon_color_selector = 2131165635;
            
            // aapt resource value: 0x7f0701c4
            public static int m3_navigation_bar_item_with_indicator_icon_tint = 2131165636;
            
            // aapt resource value: 0x7f0701c5
            public static int m3_navigation_bar_item_with_indicator_label_tint = 2131165637;
            
            // aapt resource value: 0x7f0701c6
            public static int m3_navigation_bar_ripple_color_selector = 2131165638;
            
            // aapt resource value: 0x7f0701c7
            public static int m3_navigation_item_background_color = 2131165639;
            
            // aapt resource value: 0x7f0701c8
            public static int m3_navigation_item_icon_tint = 2131165640;
            
            // aapt resource value: 0x7f0701c9
            public static int m3_navigation_item_ripple_color = 2131165641;
            
            // aapt resource value: 0x7f0701ca
            public static int m3_navigation_item_text_color = 2131165642;
            
            // aapt resource value: 0x7f0701cb
            public static int m3_popupmenu_overlay_color = 2131165643;
            
            // aapt resource value: 0x7f0701cc
            public static int m3_primary_text_disable_only = 2131165644;
            
            // aapt resource value: 0x7f0701cd
            public static int m3_radiobutton_button_tint = 2131165645;
            
            // aapt resource value: 0x7f0701ce
            public static int m3_radiobutton_ripple_tint = 2131165646;
            
            // aapt resource value: 0x7f0701cf
            public static int m3_ref_palette_black = 2131165647;
            
            // aapt resource value: 0x7f0701d0
            public static int m3_ref_palette_dynamic_neutral0 = 2131165648;
            
            // aapt resource value: 0x7f0701d1
            public static int m3_ref_palette_dynamic_neutral10 = 2131165649;
            
            // aapt resource value: 0x7f0701d2
            public static int m3_ref_palette_dynamic_neutral100 = 2131165650;
            
            // aapt resource value: 0x7f0701d3
            public static int m3_ref_palette_dynamic_neutral20 = 2131165651;
            
            // aapt resource value: 0x7f0701d4
            public static int m3_ref_palette_dynamic_neutral30 = 2131165652;
            
            // aapt resource value: 0x7f0701d5
            public static int m3_ref_palette_dynamic_neutral40 = 2131165653;
            
            // aapt resource value: 0x7f0701d6
            public static int m3_ref_palette_dynamic_neutral50 = 2131165654;
            
            // aapt resource value: 0x7f0701d7
            public static int m3_ref_palette_dynamic_neutral60 = 2131165655;
            
            // aapt resource value: 0x7f0701d8
            public static int m3_ref_palette_dynamic_neutral70 = 2131165656;
            
            // aapt resource value: 0x7f0701d9
            public static int m3_ref_palette_dynamic_neutral80 = 2131165657;
            
            // aapt resource value: 0x7f0701da
            public static int m3_ref_palette_dynamic_neutral90 = 2131165658;
            
            // aapt resource value: 0x7f0701db
            public static int m3_ref_palette_dynamic_neutral95 = 2131165659;
            
            // aapt resource value: 0x7f0701dc
            public static int m3_ref_palette_dynamic_neutral99 = 2131165660;
            
            // aapt resource value: 0x7f0701dd
            public static int m3_ref_palette_dynamic_neutral_variant0 = 2131165661;
            
            // aapt resource value: 0x7f0701de
            public static int m3_ref_palette_dynamic_neutral_variant10 = 2131165662;
            
            // aapt resource value: 0x7f0701df
            public static int m3_ref_palette_dynamic_neutral_variant100 = 2131165663;
            
            // aapt resource value: 0x7f0701e0
            public static int m3_ref_palette_dynamic_neutral_variant20 = 2131165664;
            
            // aapt resource value: 0x7f0701e1
            public static int m3_ref_palette_dynamic_neutral_variant30 = 2131165665;
            
            // aapt resource value: 0x7f0701e2
            public static int m3_ref_palette_dynamic_neutral_variant40 = 2131165666;
            
            // aapt resource value: 0x7f0701e3
            public static int m3_ref_palette_dynamic_neutral_variant50 = 2131165667;
            
            // aapt resource value: 0x7f0701e4
            public static int m3_ref_palette_dynamic_neutral_variant60 = 2131165668;
            
            // aapt resource value: 0x7f0701e5
            public static int m3_ref_palette_dynamic_neutral_variant70 = 2131165669;
            
            // aapt resource value: 0x7f0701e6
            public static int m3_ref_palette_dynamic_neutral_variant80 = 2131165670;
            
            // aapt resource value: 0x7f0701e7
            public static int m3_ref_palette_dynamic_neutral_variant90 = 2131165671;
            
            // aapt resource value: 0x7f0701e8
            public static int m3_ref_palette_dynamic_neutral_variant95 = 2131165672;
            
            // aapt resource value: 0x7f0701e9
            public static int m3_ref_palette_dynamic_neutral_variant99 = 2131165673;
            
            // aapt resource value: 0x7f0701ea
            public static int m3_ref_palette_dynamic_primary0 = 2131165674;
            
            // aapt resource value: 0x7f0701eb
            public static int m3_ref_palette_dynamic_primary10 = 2131165675;
            
            // aapt resource value: 0x7f0701ec
            public static int m3_ref_palette_dynamic_primary100 = 2131165676;
            
            // aapt resource value: 0x7f0701ed
            public static int m3_ref_palette_dynamic_primary20 = 2131165677;
            
            // aapt resource value: 0x7f0701ee
            public static int m3_ref_palette_dynamic_primary30 = 2131165678;
            
            // aapt resource value: 0x7f0701ef
            public static int m3_ref_palette_dynamic_primary40 = 2131165679;
            
            // aapt resource value: 0x7f0701f0
            public static int m3_ref_palette_dynamic_primary50 = 2131165680;
            
            // aapt resource value: 0x7f0701f1
            public static int m3_ref_palette_dynamic_primary60 = 2131165681;
            
            // aapt resource value: 0x7f0701f2
            public static int m3_ref_palette_dynamic_primary70 = 2131165682;
            
            // aapt resource value: 0x7f0701f3
            public static int m3_ref_palette_dynamic_primary80 = 2131165683;
            
            // aapt resource value: 0x7f0701f4
            public static int m3_ref_palette_dynamic_primary90 = 2131165684;
            
            // aapt resource value: 0x7f0701f5
            public static int m3_ref_palette_dynamic_primary95 = 2131165685;
            
            // aapt resource value: 0x7f0701f6
            public static int m3_ref_palette_dynamic_primary99 = 2131165686;
            
            // aapt resource value: 0x7f0701f7
            public static int m3_ref_palette_dynamic_secondary0 = 2131165687;
            
            // aapt resource value: 0x7f0701f8
            public static int m3_ref_palette_dynamic_secondary10 = 2131165688;
            
            // aapt resource value: 0x7f0701f9
            public static int m3_ref_palette_dynamic_secondary100 = 2131165689;
            
            // aapt resource value: 0x7f0701fa
            public static int m3_ref_palette_dynamic_secondary20 = 2131165690;
            
            // aapt resource value: 0x7f0701fb
            public static int m3_ref_palette_dynamic_secondary30 = 2131165691;
            
            // aapt resource value: 0x7f0701fc
            public static int m3_ref_palette_dynamic_secondary40 = 2131165692;
            
            // aapt resource value: 0x7f0701fd
            public static int m3_ref_palette_dynamic_secondary50 = 2131165693;
            
            // aapt resource value: 0x7f0701fe
            public static int m3_ref_palette_dynamic_secondary60 = 2131165694;
            
            // aapt resource value: 0x7f0701ff
            public static int m3_ref_palette_dynamic_secondary70 = 2131165695;
            
            // aapt resource value: 0x7f070200
            public static int m3_ref_palette_dynamic_secondary80 = 2131165696;
            
            // aapt resource value: 0x7f070201
            public static int m3_ref_palette_dynamic_secondary90 = 2131165697;
            
            // aapt resource value: 0x7f070202
            public static int m3_ref_palette_dynamic_secondary95 = 2131165698;
            
            // aapt resource value: 0x7f070203
            public static int m3_ref_palette_dynamic_secondary99 = 2131165699;
            
            // aapt resource value: 0x7f070204
            public static int m3_ref_palette_dynamic_tertiary0 = 2131165700;
            
            // aapt resource value: 0x7f070205
            public static int m3_ref_palette_dynamic_tertiary10 = 2131165701;
            
            // aapt resource value: 0x7f070206
            public static int m3_ref_palette_dynamic_tertiary100 = 2131165702;
            
            // aapt resource value: 0x7f070207
            public static int m3_ref_palette_dynamic_tertiary20 = 2131165703;
            
            // aapt resource value: 0x7f070208
            public static int m3_ref_palette_dynamic_tertiary30 = 2131165704;
            
            // aapt resource value: 0x7f070209
            public static int m3_ref_palette_dynamic_tertiary40 = 2131165705;
            
            // aapt resource value: 0x7f07020a
            public static int m3_ref_palette_dynamic_tertiary50 = 2131165706;
            
            // aapt resource value: 0x7f07020b
            public static int m3_ref_palette_dynamic_tertiary60 = 2131165707;
            
            // aapt resource value: 0x7f07020c
            public static int m3_ref_palette_dynamic_tertiary70 = 2131165708;
            
            // aapt resource value: 0x7f07020d
            public static int m3_ref_palette_dynamic_tertiary80 = 2131165709;
            
            // aapt resource value: 0x7f07020e
            public static int m3_ref_palette_dynamic_tertiary90 = 2131165710;
            
            // aapt resource value: 0x7f07020f
            public static int m3_ref_palette_dynamic_tertiary95 = 2131165711;
            
            // aapt resource value: 0x7f070210
            public static int m3_ref_palette_dynamic_tertiary99 = 2131165712;
            
            // aapt resource value: 0x7f070211
            public static int m3_ref_palette_error0 = 2131165713;
            
            // aapt resource value: 0x7f070212
            public static int m3_ref_palette_error10 = 2131165714;
            
            // aapt resource value: 0x7f070213
            public static int m3_ref_palette_error100 = 2131165715;
            
            // aapt resource value: 0x7f070214
            public static int m3_ref_palette_error20 = 2131165716;
            
            // aapt resource value: 0x7f070215
            public static int m3_ref_palette_error30 = 2131165717;
            
            // aapt resource value: 0x7f070216
            public static int m3_ref_palette_error40 = 2131165718;
            
            // aapt resource value: 0x7f070217
            public static int m3_ref_palette_error50 = 2131165719;
            
            // aapt resource value: 0x7f070218
            public static int m3_ref_palette_error60 = 2131165720;
            
            // aapt resource value: 0x7f070219
            public static int m3_ref_palette_error70 = 2131165721;
            
            // aapt resource value: 0x7f07021a
            public static int m3_ref_palette_error80 = 2131165722;
            
            // aapt resource value: 0x7f07021b
            public static int m3_ref_palette_error90 = 2131165723;
            
            // aapt resource value: 0x7f07021c
            public static int m3_ref_palette_error95 = 2131165724;
            
            // aapt resource value: 0x7f07021d
            public static int m3_ref_palette_error99 = 2131165725;
            
            // aapt resource value: 0x7f07021e
            public static int m3_ref_palette_neutral0 = 2131165726;
            
            // aapt resource value: 0x7f07021f
            public static int m3_ref_palette_neutral10 = 2131165727;
            
            // aapt resource value: 0x7f070220
            public static int m3_ref_palette_neutral100 = 2131165728;
            
            // aapt resource value: 0x7f070221
            public static int m3_ref_palette_neutral20 = 2131165729;
            
            // aapt resource value: 0x7f070222
            public static int m3_ref_palette_neutral30 = 2131165730;
            
            // aapt resource value: 0x7f070223
            public static int m3_ref_palette_neutral40 = 2131165731;
            
            // aapt resource value: 0x7f070224
            public static int m3_ref_palette_neutral50 = 2131165732;
            
            // aapt resource value: 0x7f070225
            public static int m3_ref_palette_neutral60 = 2131165733;
            
            // aapt resource value: 0x7f070226
            public static int m3_ref_palette_neutral70 = 2131165734;
            
            // aapt resource value: 0x7f070227
            public static int m3_ref_palette_neutral80 = 2131165735;
            
            // aapt resource value: 0x7f070228
            public static int m3_ref_palette_neutral90 = 2131165736;
            
            // aapt resource value: 0x7f070229
            public static int m3_ref_palette_neutral95 = 2131165737;
            
            // aapt resource value: 0x7f07022a
            public static int m3_ref_palette_neutral99 = 2131165738;
            
            // aapt resource value: 0x7f07022b
            public static int m3_ref_palette_neutral_variant0 = 2131165739;
            
            // aapt resource value: 0x7f07022c
            public static int m3_ref_palette_neutral_variant10 = 2131165740;
            
            // aapt resource value: 0x7f07022d
            public static int m3_ref_palette_neutral_variant100 = 2131165741;
            
            // aapt resource value: 0x7f07022e
            public static int m3_ref_palette_neutral_variant20 = 2131165742;
            
            // aapt resource value: 0x7f07022f
            public static int m3_ref_palette_neutral_variant30 = 2131165743;
            
            // aapt resource value: 0x7f070230
            public static int m3_ref_palette_neutral_variant40 = 2131165744;
            
            // aapt resource value: 0x7f070231
            public static int m3_ref_palette_neutral_variant50 = 2131165745;
            
            // aapt resource value: 0x7f070232
            public static int m3_ref_palette_neutral_variant60 = 2131165746;
            
            // aapt resource value: 0x7f070233
            public static int m3_ref_palette_neutral_variant70 = 2131165747;
            
            // aapt resource value: 0x7f070234
            public static int m3_ref_palette_neutral_variant80 = 2131165748;
            
            // aapt resource value: 0x7f070235
            public static int m3_ref_palette_neutral_variant90 = 2131165749;
            
            // aapt resource value: 0x7f070236
            public static int m3_ref_palette_neutral_variant95 = 2131165750;
            
            // aapt resource value: 0x7f070237
            public static int m3_ref_palette_neutral_variant99 = 2131165751;
            
            // aapt resource value: 0x7f070238
            public static int m3_ref_palette_primary0 = 2131165752;
            
            // aapt resource value: 0x7f070239
            public static int m3_ref_palette_primary10 = 2131165753;
            
            // aapt resource value: 0x7f07023a
            public static int m3_ref_palette_primary100 = 2131165754;
            
            // aapt resource value: 0x7f07023b
            public static int m3_ref_palette_primary20 = 2131165755;
            
            // aapt resource value: 0x7f07023c
            public static int m3_ref_palette_primary30 = 2131165756;
            
            // aapt resource value: 0x7f07023d
            public static int m3_ref_palette_primary40 = 2131165757;
            
            // aapt resource value: 0x7f07023e
            public static int m3_ref_palette_primary50 = 2131165758;
            
            // aapt resource value: 0x7f07023f
            public static int m3_ref_palette_primary60 = 2131165759;
            
            // aapt resource value: 0x7f070240
            public static int m3_ref_palette_primary70 = 2131165760;
            
            // aapt resource value: 0x7f070241
            public static int m3_ref_palette_primary80 = 2131165761;
            
            // aapt resource value: 0x7f070242
            public static int m3_ref_palette_primary90 = 2131165762;
            
            // aapt resource value: 0x7f070243
            public static int m3_ref_palette_primary95 = 2131165763;
            
            // aapt resource value: 0x7f070244
            public static int m3_ref_palette_primary99 = 2131165764;
            
            // aapt resource value: 0x7f070245
            public static int m3_ref_palette_secondary0 = 2131165765;
            
            // aapt resource value: 0x7f070246
            public static int m3_ref_palette_secondary10 = 2131165766;
            
            // aapt resource value: 0x7f070247
            public static int m3_ref_palette_secondary100 = 2131165767;
            
            // aapt resource value: 0x7f070248
            public static int m3_ref_palette_secondary20 = 2131165768;
            
            // aapt resource value: 0x7f070249
            public static int m3_ref_palette_secondary30 = 2131165769;
            
            // aapt resource value: 0x7f07024a
            public static int m3_ref_palette_secondary40 = 2131165770;
            
            // aapt resource value: 0x7f07024b
            public static int m3_ref_palette_secondary50 = 2131165771;
            
            // aapt resource value: 0x7f07024c
            public static int m3_ref_palette_secondary60 = 2131165772;
            
            // aapt resource value: 0x7f07024d
            public static int m3_ref_palette_secondary70 = 2131165773;
            
            // aapt resource value: 0x7f07024e
            public static int m3_ref_palette_secondary80 = 2131165774;
            
            // aapt resource value: 0x7f07024f
            public static int m3_ref_palette_secondary90 = 2131165775;
            
            // aapt resource value: 0x7f070250
            public static int m3_ref_palette_secondary95 = 2131165776;
            
            // aapt resource value: 0x7f070251
            public static int m3_ref_palette_secondary99 = 2131165777;
            
            // aapt resource value: 0x7f070252
            public static int m3_ref_palette_tertiary0 = 2131165778;
            
            // aapt resource value: 0x7f070253
            public static int m3_ref_palette_tertiary10 = 2131165779;
            
            // aapt resource value: 0x7f070254
            public static int m3_ref_palette_tertiary100 = 2131165780;
            
            // aapt resource value: 0x7f070255
            public static int m3_ref_palette_tertiary20 = 2131165781;
            
            // aapt resource value: 0x7f070256
            public static int m3_ref_palette_tertiary30 = 2131165782;
            
            // aapt resource value: 0x7f070257
            public static int m3_ref_palette_tertiary40 = 2131165783;
            
            // aapt resource value: 0x7f070258
            public static int m3_ref_palette_tertiary50 = 2131165784;
            
            // aapt resource value: 0x7f070259
            public static int m3_ref_palette_tertiary60 = 2131165785;
            
            // aapt resource value: 0x7f07025a
            public static int m3_ref_palette_tertiary70 = 2131165786;
            
            // aapt resource value: 0x7f07025b
            public static int m3_ref_palette_tertiary80 = 2131165787;
            
            // aapt resource value: 0x7f07025c
            public static int m3_ref_palette_tertiary90 = 2131165788;
            
            // aapt resource value: 0x7f07025d
            public static int m3_ref_palette_tertiary95 = 2131165789;
            
            // aapt resource value: 0x7f07025e
            public static int m3_ref_palette_tertiary99 = 2131165790;
            
            // aapt resource value: 0x7f07025f
            public static int m3_ref_palette_white = 2131165791;
            
            // aapt resource value: 0x7f070260
            public static int m3_selection_control_ripple_color_selector = 2131165792;
            
            // aapt resource value: 0x7f070261
            public static int m3_simple_item_ripple_color = 2131165793;
            
            // aapt resource value: 0x7f070262
            public static int m3_slider_active_track_color = 2131165794;
            
            // aapt resource value: 0x7f070263
            public static int m3_slider_halo_color = 2131165795;
            
            // aapt resource value: 0x7f070264
            public static int m3_slider_inactive_track_color = 2131165796;
            
            // aapt resource value: 0x7f070265
            public static int m3_slider_thumb_color = 2131165797;
            
            // aapt resource value: 0x7f070266
            public static int m3_switch_thumb_tint = 2131165798;
            
            // aapt resource value: 0x7f070267
            public static int m3_switch_track_tint = 2131165799;
            
            // aapt resource value: 0x7f070268
            public static int m3_sys_color_dark_background = 2131165800;
            
            // aapt resource value: 0x7f070269
            public static int m3_sys_color_dark_error = 2131165801;
            
            // aapt resource value: 0x7f07026a
            public static int m3_sys_color_dark_error_container = 2131165802;
            
            // aapt resource value: 0x7f07026b
            public static int m3_sys_color_dark_inverse_on_surface = 2131165803;
            
            // aapt resource value: 0x7f07026c
            public static int m3_sys_color_dark_inverse_primary = 2131165804;
            
            // aapt resource value: 0x7f07026d
            public static int m3_sys_color_dark_inverse_surface = 2131165805;
            
            // aapt resource value: 0x7f07026e
            public static int m3_sys_color_dark_on_background = 2131165806;
            
            // aapt resource value: 0x7f07026f
            public static int m3_sys_color_dark_on_error = 2131165807;
            
            // aapt resource value: 0x7f070270
            public static int m3_sys_color_dark_on_error_container = 2131165808;
            
            // aapt resource value: 0x7f070271
            public static int m3_sys_color_dark_on_primary = 2131165809;
            
            // aapt resource value: 0x7f070272
            public static int m3_sys_color_dark_on_primary_container = 2131165810;
            
            // aapt resource value: 0x7f070273
            public static int m3_sys_color_dark_on_secondary = 2131165811;
            
            // aapt resource value: 0x7f070274
            public static int m3_sys_color_dark_on_secondary_container = 2131165812;
            
            // aapt resource value: 0x7f070275
            public static int m3_sys_color_dark_on_surface = 2131165813;
            
            // aapt resource value: 0x7f070276
            public static int m3_sys_color_dark_on_surface_variant = 2131165814;
            
            // aapt resource value: 0x7f070277
            public static int m3_sys_color_dark_on_tertiary = 2131165815;
            
            // aapt resource value: 0x7f070278
            public static int m3_sys_color_dark_on_tertiary_container = 2131165816;
            
            // aapt resource value: 0x7f070279
            public static int m3_sys_color_dark_outline = 2131165817;
            
            // aapt resource value: 0x7f07027a
            public static int m3_sys_color_dark_outline_variant = 2131165818;
            
            // aapt resource value: 0x7f07027b
            public static int m3_sys_color_dark_primary = 2131165819;
            
            // aapt resource value: 0x7f07027c
            public static int m3_sys_color_dark_primary_container = 2131165820;
            
            // aapt resource value: 0x7f07027d
            public static int m3_sys_color_dark_secondary = 2131165821;
            
            // aapt resource value: 0x7f07027e
            public static int m3_sys_color_dark_secondary_container = 2131165822;
            
            // aapt resource value: 0x7f070280
            public static int m3_sys_color_dark_surface = 2131165824;
            
            // aapt resource value: 0x7f07027f
            public static int m3_sys_color_dark_surface_variant = 2131165823;
            
            // aapt resource value: 0x7f070281
            public static int m3_sys_color_dark_tertiary = 2131165825;
            
            // aapt resource value: 0x7f070282
            public static int m3_sys_color_dark_tertiary_container = 2131165826;
            
            // aapt resource value: 0x7f070283
            public static int m3_sys_color_dynamic_dark_background = 2131165827;
            
            // aapt resource value: 0x7f070284
            public static int m3_sys_color_dynamic_dark_inverse_on_surface = 2131165828;
            
            // aapt resource value: 0x7f070285
            public static int m3_sys_color_dynamic_dark_inverse_primary = 2131165829;
            
            // aapt resource value: 0x7f070286
            public static int m3_sys_color_dynamic_dark_inverse_surface = 2131165830;
            
            // aapt resource value: 0x7f070287
            public static int m3_sys_color_dynamic_dark_on_background = 2131165831;
            
            // aapt resource value: 0x7f070288
            public static int m3_sys_color_dynamic_dark_on_primary = 2131165832;
            
            // aapt resource value: 0x7f070289
            public static int m3_sys_color_dynamic_dark_on_primary_container = 2131165833;
            
            // aapt resource value: 0x7f07028a
            public static int m3_sys_color_dynamic_dark_on_secondary = 2131165834;
            
            // aapt resource value: 0x7f07028b
            public static int m3_sys_color_dynamic_dark_on_secondary_container = 2131165835;
            
            // aapt resource value: 0x7f07028c
            public static int m3_sys_color_dynamic_dark_on_surface = 2131165836;
            
            // aapt resource value: 0x7f07028d
            public static int m3_sys_color_dynamic_dark_on_surface_variant = 2131165837;
            
            // aapt resource value: 0x7f07028e
            public static int m3_sys_color_dynamic_dark_on_tertiary = 2131165838;
            
            // aapt resource value: 0x7f07028f
            public static int m3_sys_color_dynamic_dark_on_tertiary_container = 2131165839;
            
            // aapt resource value: 0x7f070290
            public static int m3_sys_color_dynamic_dark_outline = 2131165840;
            
            // aapt resource value: 0x7f070291
            public static int m3_sys_color_dynamic_dark_outline_variant = 2131165841;
            
            // aapt resource value: 0x7f070292
            public static int m3_sys_color_dynamic_dark_primary = 2131165842;
            
            // aapt resource value: 0x7f070293
            public static int m3_sys_color_dynamic_dark_primary_container = 2131165843;
            
            // aapt resource value: 0x7f070294
            public static int m3_sys_color_dynamic_dark_secondary = 2131165844;
            
            // aapt resource value: 0x7f070295
            public static int m3_sys_color_dynamic_dark_secondary_container = 2131165845;
            
            // aapt resource value: 0x7f070296
            public static int m3_sys_color_dynamic_dark_surface = 2131165846;
            
            // aapt resource value: 0x7f070297
            public static int m3_sys_color_dynamic_dark_surface_variant = 2131165847;
            
            // aapt resource value: 0x7f070298
            public static int m3_sys_color_dynamic_dark_tertiary = 2131165848;
            
            // aapt resource value: 0x7f070299
            public static int m3_sys_color_dynamic_dark_tertiary_container = 2131165849;
            
            // aapt resource value: 0x7f07029a
            public static int m3_sys_color_dynamic_light_background = 2131165850;
            
            // aapt resource value: 0x7f07029b
            public static int m3_sys_color_dynamic_light_inverse_on_surface = 2131165851;
            
            // aapt resource value: 0x7f07029c
            public static int m3_sys_color_dynamic_light_inverse_primary = 2131165852;
            
            // aapt resource value: 0x7f07029d
            public static int m3_sys_color_dynamic_light_inverse_surface = 2131165853;
            
            // aapt resource value: 0x7f07029e
            public static int m3_sys_color_dynamic_light_on_background = 2131165854;
            
            // aapt resource value: 0x7f07029f
            public static int m3_sys_color_dynamic_light_on_primary = 2131165855;
            
            // aapt resource value: 0x7f0702a0
            public static int m3_sys_color_dynamic_light_on_primary_container = 2131165856;
            
            // aapt resource value: 0x7f0702a1
            public static int m3_sys_color_dynamic_light_on_secondary = 2131165857;
            
            // aapt resource value: 0x7f0702a2
            public static int m3_sys_color_dynamic_light_on_secondary_container = 2131165858;
            
            // aapt resource value: 0x7f0702a3
            public static int m3_sys_color_dynamic_light_on_surface = 2131165859;
            
            // aapt resource value: 0x7f0702a4
            public static int m3_sys_color_dynamic_light_on_surface_variant = 2131165860;
            
            // aapt resource value: 0x7f0702a5
            public static int m3_sys_color_dynamic_light_on_tertiary = 2131165861;
            
            // aapt resource value: 0x7f0702a6
            public static int m3_sys_color_dynamic_light_on_tertiary_container = 2131165862;
            
            // aapt resource value: 0x7f0702a7
            public static int m3_sys_color_dynamic_light_outline = 2131165863;
            
            // aapt resource value: 0x7f0702a8
            public static int m3_sys_color_dynamic_light_outline_variant = 2131165864;
            
            // aapt resource value: 0x7f0702a9
            public static int m3_sys_color_dynamic_light_primary = 2131165865;
            
            // aapt resource value: 0x7f0702aa
            public static int m3_sys_color_dynamic_light_primary_container = 2131165866;
            
            // aapt resource value: 0x7f0702ab
            public static int m3_sys_color_dynamic_light_secondary = 2131165867;
            
            // aapt resource value: 0x7f0702ac
            public static int m3_sys_color_dynamic_light_secondary_container = 2131165868;
            
            // aapt resource value: 0x7f0702ad
            public static int m3_sys_color_dynamic_light_surface = 2131165869;
            
            // aapt resource value: 0x7f0702ae
            public static int m3_sys_color_dynamic_light_surface_variant = 2131165870;
            
            // aapt resource value: 0x7f0702af
            public static int m3_sys_color_dynamic_light_tertiary = 2131165871;
            
            // aapt resource value: 0x7f0702b0
            public static int m3_sys_color_dynamic_light_tertiary_container = 2131165872;
            
            // aapt resource value: 0x7f0702b1
            public static int m3_sys_color_light_background = 2131165873;
            
            // aapt resource value: 0x7f0702b2
            public static int m3_sys_color_light_error = 2131165874;
            
            // aapt resource value: 0x7f0702b3
            public static int m3_sys_color_light_error_container = 2131165875;
            
            // aapt resource value: 0x7f0702b4
            public static int m3_sys_color_light_inverse_on_surface = 2131165876;
            
            // aapt resource value: 0x7f0702b5
            public static int m3_sys_color_light_inverse_primary = 2131165877;
            
            // aapt resource value: 0x7f0702b6
            public static int m3_sys_color_light_inverse_surface = 2131165878;
            
            // aapt resource value: 0x7f0702b7
            public static int m3_sys_color_light_on_background = 2131165879;
            
            // aapt resource value: 0x7f0702b8
            public static int m3_sys_color_light_on_error = 2131165880;
            
            // aapt resource value: 0x7f0702b9
            public static int m3_sys_color_light_on_error_container = 2131165881;
            
            // aapt resource value: 0x7f0702ba
            public static int m3_sys_color_light_on_primary = 2131165882;
            
            // aapt resource value: 0x7f0702bb
            public static int m3_sys_color_light_on_primary_container = 2131165883;
            
            // aapt resource value: 0x7f0702bc
            public static int m3_sys_color_light_on_secondary = 2131165884;
            
            // aapt resource value: 0x7f0702bd
            public static int m3_sys_color_light_on_secondary_container = 2131165885;
            
            // aapt resource value: 0x7f0702be
            public static int m3_sys_color_light_on_surface = 2131165886;
            
            // aapt resource value: 0x7f0702bf
            public static int m3_sys_color_light_on_surface_variant = 2131165887;
            
            // aapt resource value: 0x7f0702c0
            public static int m3_sys_color_light_on_tertiary = 2131165888;
            
            // aapt resource value: 0x7f0702c1
            public static int m3_sys_color_light_on_tertiary_container = 2131165889;
            
            // aapt resource value: 0x7f0702c2
            public static int m3_sys_color_light_outline = 2131165890;
            
            // aapt resource value: 0x7f0702c3
            public static int m3_sys_color_light_outline_variant = 2131165891;
            
            // aapt resource value: 0x7f0702c4
            public static int m3_sys_color_light_primary = 2131165892;
            
            // aapt resource value: 0x7f0702c5
            public static int m3_sys_color_light_primary_container = 2131165893;
            
            // aapt resource value: 0x7f0702c6
            public static int m3_sys_color_light_secondary = 2131165894;
            
            // aapt resource value: 0x7f0702c7
            public static int m3_sys_color_light_secondary_container = 2131165895;
            
            // aapt resource value: 0x7f0702c8
            public static int m3_sys_color_light_surface = 2131165896;
            
            // aapt resource value: 0x7f0702c9
            public static int m3_sys_color_light_surface_variant = 2131165897;
            
            // aapt resource value: 0x7f0702ca
            public static int m3_sys_color_light_tertiary = 2131165898;
            
            // aapt resource value: 0x7f0702cb
            public static int m3_sys_color_light_tertiary_container = 2131165899;
            
            // aapt resource value: 0x7f0702cc
            public static int m3_tabs_icon_color = 2131165900;
            
            // aapt resource value: 0x7f0702cd
            public static int m3_tabs_icon_color_secondary = 2131165901;
            
            // aapt resource value: 0x7f0702ce
            public static int m3_tabs_ripple_color = 2131165902;
            
            // aapt resource value: 0x7f0702cf
            public static int m3_tabs_ripple_color_secondary = 2131165903;
            
            // aapt resource value: 0x7f0702d0
            public static int m3_tabs_text_color = 2131165904;
            
            // aapt resource value: 0x7f0702d1
            public static int m3_tabs_text_color_secondary = 2131165905;
            
            // aapt resource value: 0x7f0702d2
            public static int m3_textfield_filled_background_color = 2131165906;
            
            // aapt resource value: 0x7f0702d3
            public static int m3_textfield_indicator_text_color = 2131165907;
            
            // aapt resource value: 0x7f0702d4
            public static int m3_textfield_input_text_color = 2131165908;
            
            // aapt resource value: 0x7f0702d5
            public static int m3_textfield_label_color = 2131165909;
            
            // aapt resource value: 0x7f0702d6
            public static int m3_textfield_stroke_color = 2131165910;
            
            // aapt resource value: 0x7f0702d7
            public static int m3_text_button_background_color_selector = 2131165911;
            
            // aapt resource value: 0x7f0702d8
            public static int m3_text_button_foreground_color_selector = 2131165912;
            
            // aapt resource value: 0x7f0702d9
            public static int m3_text_button_ripple_color_selector = 2131165913;
            
            // aapt resource value: 0x7f0702da
            public static int m3_timepicker_button_background_color = 2131165914;
            
            // aapt resource value: 0x7f0702db
            public static int m3_timepicker_button_ripple_color = 2131165915;
            
            // aapt resource value: 0x7f0702dc
            public static int m3_timepicker_button_text_color = 2131165916;
            
            // aapt resource value: 0x7f0702dd
            public static int m3_timepicker_clock_text_color = 2131165917;
            
            // aapt resource value: 0x7f0702de
            public static int m3_timepicker_display_background_color = 2131165918;
            
            // aapt resource value: 0x7f0702df
            public static int m3_timepicker_display_ripple_color = 2131165919;
            
            // aapt resource value: 0x7f0702e0
            public static int m3_timepicker_display_stroke_color = 2131165920;
            
            // aapt resource value: 0x7f0702e1
            public static int m3_timepicker_display_text_color = 2131165921;
            
            // aapt resource value: 0x7f0702e2
            public static int m3_timepicker_secondary_text_button_ripple_color = 2131165922;
            
            // aapt resource value: 0x7f0702e3
            public static int m3_timepicker_secondary_text_button_text_color = 2131165923;
            
            // aapt resource value: 0x7f0702e4
            public static int m3_tonal_button_ripple_color_selector = 2131165924;
            
            // aapt resource value: 0x7f0702e5
            public static int MapInfoWindowText = 2131165925;
            
            // aapt resource value: 0x7f0702e6
            public static int material_blue_grey_800 = 2131165926;
            
            // aapt resource value: 0x7f0702e7
            public static int material_blue_grey_900 = 2131165927;
            
            // aapt resource value: 0x7f0702e8
            public static int material_blue_grey_950 = 2131165928;
            
            // aapt resource value: 0x7f0702e9
            public static int material_cursor_color = 2131165929;
            
            // aapt resource value: 0x7f0702ea
            public static int material_deep_teal_200 = 2131165930;
            
            // aapt resource value: 0x7f0702eb
            public static int material_deep_teal_500 = 2131165931;
            
            // aapt resource value: 0x7f0702ec
            public static int material_divider_color = 2131165932;
            
            // aapt resource value: 0x7f0702ed
            public static int material_dynamic_neutral0 = 2131165933;
            
            // aapt resource value: 0x7f0702ee
            public static int material_dynamic_neutral10 = 2131165934;
            
            // aapt resource value: 0x7f0702ef
            public static int material_dynamic_neutral100 = 2131165935;
            
            // aapt resource value: 0x7f0702f0
            public static int material_dynamic_neutral20 = 2131165936;
            
            // aapt resource value: 0x7f0702f1
            public static int material_dynamic_neutral30 = 2131165937;
            
            // aapt resource value: 0x7f0702f2
            public static int material_dynamic_neutral40 = 2131165938;
            
            // aapt resource value: 0x7f0702f3
            public static int material_dynamic_neutral50 = 2131165939;
            
            // aapt resource value: 0x7f0702f4
            public static int material_dynamic_neutral60 = 2131165940;
            
            // aapt resource value: 0x7f0702f5
            public static int material_dynamic_neutral70 = 2131165941;
            
            // aapt resource value: 0x7f0702f6
            public static int material_dynamic_neutral80 = 2131165942;
            
            // aapt resource value: 0x7f0702f7
            public static int material_dynamic_neutral90 = 2131165943;
            
            // aapt resource value: 0x7f0702f8
            public static int material_dynamic_neutral95 = 2131165944;
            
            // aapt resource value: 0x7f0702f9
            public static int material_dynamic_neutral99 = 2131165945;
            
            // aapt resource value: 0x7f0702fa
            public static int material_dynamic_neutral_variant0 = 2131165946;
            
            // aapt resource value: 0x7f0702fb
            public static int material_dynamic_neutral_variant10 = 2131165947;
            
            // aapt resource value: 0x7f0702fc
            public static int material_dynamic_neutral_variant100 = 2131165948;
            
            // aapt resource value: 0x7f0702fd
            public static int material_dynamic_neutral_variant20 = 2131165949;
            
            // aapt resource value: 0x7f0702fe
            public static int material_dynamic_neutral_variant30 = 2131165950;
            
            // aapt resource value: 0x7f0702ff
            public static int material_dynamic_neutral_variant40 = 2131165951;
            
            // aapt resource value: 0x7f070300
            public static int material_dynamic_neutral_variant50 = 2131165952;
            
            // aapt resource value: 0x7f070301
            public static int material_dynamic_neutral_variant60 = 2131165953;
            
            // aapt resource value: 0x7f070302
            public static int material_dynamic_neutral_variant70 = 2131165954;
            
            // aapt resource value: 0x7f070303
            public static int material_dynamic_neutral_variant80 = 2131165955;
            
            // aapt resource value: 0x7f070304
            public static int material_dynamic_neutral_variant90 = 2131165956;
            
            // aapt resource value: 0x7f070305
            public static int material_dynamic_neutral_variant95 = 2131165957;
            
            // aapt resource value: 0x7f070306
            public static int material_dynamic_neutral_variant99 = 2131165958;
            
            // aapt resource value: 0x7f070307
            public static int material_dynamic_primary0 = 2131165959;
            
            // aapt resource value: 0x7f070308
            public static int material_dynamic_primary10 = 2131165960;
            
            // aapt resource value: 0x7f070309
            public static int material_dynamic_primary100 = 2131165961;
            
            // aapt resource value: 0x7f07030a
            public static int material_dynamic_primary20 = 2131165962;
            
            // aapt resource value: 0x7f07030b
            public static int material_dynamic_primary30 = 2131165963;
            
            // aapt resource value: 0x7f07030c
            public static int material_dynamic_primary40 = 2131165964;
            
            // aapt resource value: 0x7f07030d
            public static int material_dynamic_primary50 = 2131165965;
            
            // aapt resource value: 0x7f07030e
            public static int material_dynamic_primary60 = 2131165966;
            
            // aapt resource value: 0x7f07030f
            public static int material_dynamic_primary70 = 2131165967;
            
            // aapt resource value: 0x7f070310
            public static int material_dynamic_primary80 = 2131165968;
            
            // aapt resource value: 0x7f070311
            public static int material_dynamic_primary90 = 2131165969;
            
            // aapt resource value: 0x7f070312
            public static int material_dynamic_primary95 = 2131165970;
            
            // aapt resource value: 0x7f070313
            public static int material_dynamic_primary99 = 2131165971;
            
            // aapt resource value: 0x7f070314
            public static int material_dynamic_secondary0 = 2131165972;
            
            // aapt resource value: 0x7f070315
            public static int material_dynamic_secondary10 = 2131165973;
            
            // aapt resource value: 0x7f070316
            public static int material_dynamic_secondary100 = 2131165974;
            
            // aapt resource value: 0x7f070317
            public static int material_dynamic_secondary20 = 2131165975;
            
            // aapt resource value: 0x7f070318
            public static int material_dynamic_secondary30 = 2131165976;
            
            // aapt resource value: 0x7f070319
            public static int material_dynamic_secondary40 = 2131165977;
            
            // aapt resource value: 0x7f07031a
            public static int material_dynamic_secondary50 = 2131165978;
            
            // aapt resource value: 0x7f07031b
            public static int material_dynamic_secondary60 = 2131165979;
            
            // aapt resource value: 0x7f07031c
            public static int material_dynamic_secondary70 = 2131165980;
            
            // aapt resource value: 0x7f07031d
            public static int material_dynamic_secondary80 = 2131165981;
            
            // aapt resource value: 0x7f07031e
            public static int material_dynamic_secondary90 = 2131165982;
            
            // aapt resource value: 0x7f07031f
            public static int material_dynamic_secondary95 = 2131165983;
            
            // aapt resource value: 0x7f070320
            public static int material_dynamic_secondary99 = 2131165984;
            
            // aapt resource value: 0x7f070321
            public static int material_dynamic_tertiary0 = 2131165985;
            
            // aapt resource value: 0x7f070322
            public static int material_dynamic_tertiary10 = 2131165986;
            
            // aapt resource value: 0x7f070323
            public static int material_dynamic_tertiary100 = 2131165987;
            
            // aapt resource value: 0x7f070324
            public static int material_dynamic_tertiary20 = 2131165988;
            
            // aapt resource value: 0x7f070325
            public static int material_dynamic_tertiary30 = 2131165989;
            
            // aapt resource value: 0x7f070326
            public static int material_dynamic_tertiary40 = 2131165990;
            
            // aapt resource value: 0x7f070327
            public static int material_dynamic_tertiary50 = 2131165991;
            
            // aapt resource value: 0x7f070328
            public static int material_dynamic_tertiary60 = 2131165992;
            
            // aapt resource value: 0x7f070329
            public static int material_dynamic_tertiary70 = 2131165993;
            
            // aapt resource value: 0x7f07032a
            public static int material_dynamic_tertiary80 = 2131165994;
            
            // aapt resource value: 0x7f07032b
            public static int material_dynamic_tertiary90 = 2131165995;
            
            // aapt resource value: 0x7f07032c
            public static int material_dynamic_tertiary95 = 2131165996;
            
            // aapt resource value: 0x7f07032d
            public static int material_dynamic_tertiary99 = 2131165997;
            
            // aapt resource value: 0x7f07032e
            public static int material_grey_100 = 2131165998;
            
            // aapt resource value: 0x7f07032f
            public static int material_grey_300 = 2131165999;
            
            // aapt resource value: 0x7f070330
            public static int material_grey_50 = 2131166000;
            
            // aapt resource value: 0x7f070331
            public static int material_grey_600 = 2131166001;
            
            // aapt resource value: 0x7f070332
            public static int material_grey_800 = 2131166002;
            
            // aapt resource value: 0x7f070333
            public static int material_grey_850 = 2131166003;
            
            // aapt resource value: 0x7f070334
            public static int material_grey_900 = 2131166004;
            
            // aapt resource value: 0x7f070335
            public static int material_harmonized_color_error = 2131166005;
            
            // aapt resource value: 0x7f070336
            public static int material_harmonized_color_error_container = 2131166006;
            
            // aapt resource value: 0x7f070337
            public static int material_harmonized_color_on_error = 2131166007;
            
            // aapt resource value: 0x7f070338
            public static int material_harmonized_color_on_error_container = 2131166008;
            
            // aapt resource value: 0x7f070339
            public static int material_on_background_disabled = 2131166009;
            
            // aapt resource value: 0x7f07033a
            public static int material_on_background_emphasis_high_type = 2131166010;
            
            // aapt resource value: 0x7f07033b
            public static int material_on_background_emphasis_medium = 2131166011;
            
            // aapt resource value: 0x7f07033c
            public static int material_on_primary_disabled = 2131166012;
            
            // aapt resource value: 0x7f07033d
            public static int material_on_primary_emphasis_high_type = 2131166013;
            
            // aapt resource value: 0x7f07033e
            public static int material_on_primary_emphasis_medium = 2131166014;
            
            // aapt resource value: 0x7f07033f
            public static int material_on_surface_disabled = 2131166015;
            
            // aapt resource value: 0x7f070340
            public static int material_on_surface_emphasis_high_type = 2131166016;
            
            // aapt resource value: 0x7f070341
            public static int material_on_surface_emphasis_medium = 2131166017;
            
            // aapt resource value: 0x7f070342
            public static int material_on_surface_stroke = 2131166018;
            
            // aapt resource value: 0x7f070343
            public static int material_personalized_color_background = 2131166019;
            
            // aapt resource value: 0x7f070344
            public static int material_personalized_color_error = 2131166020;
            
            // aapt resource value: 0x7f070345
            public static int material_personalized_color_error_container = 2131166021;
            
            // aapt resource value: 0x7f070346
            public static int material_personalized_color_on_background = 2131166022;
            
            // aapt resource value: 0x7f070347
            public static int material_personalized_color_on_error = 2131166023;
            
            // aapt resource value: 0x7f070348
            public static int material_personalized_color_on_error_container = 2131166024;
            
            // aapt resource value: 0x7f070349
            public static int material_personalized_color_on_primary = 2131166025;
            
            // aapt resource value: 0x7f07034a
            public static int material_personalized_color_on_primary_container = 2131166026;
            
            // aapt resource value: 0x7f07034b
            public static int material_personalized_color_on_secondary = 2131166027;
            
            // aapt resource value: 0x7f07034c
            public static int material_personalized_color_on_secondary_container = 2131166028;
            
            // aapt resource value: 0x7f07034d
            public static int material_personalized_color_on_surface = 2131166029;
            
            // aapt resource value: 0x7f07034e
            public static int material_personalized_color_on_surface_inverse = 2131166030;
            
            // aapt resource value: 0x7f07034f
            public static int material_personalized_color_on_surface_variant = 2131166031;
            
            // aapt resource value: 0x7f070350
            public static int material_personalized_color_on_tertiary = 2131166032;
            
            // aapt resource value: 0x7f070351
            public static int material_personalized_color_on_tertiary_container = 2131166033;
            
            // aapt resource value: 0x7f070352
            public static int material_personalized_color_primary = 2131166034;
            
            // aapt resource value: 0x7f070353
            public static int material_personalized_color_primary_container = 2131166035;
            
            // aapt resource value: 0x7f070354
            public static int material_personalized_color_primary_inverse = 2131166036;
            
            // aapt resource value: 0x7f070355
            public static int material_personalized_color_secondary = 2131166037;
            
            // aapt resource value: 0x7f070356
            public static int material_personalized_color_secondary_container = 2131166038;
            
            // aapt resource value: 0x7f070357
            public static int material_personalized_color_surface = 2131166039;
            
            // aapt resource value: 0x7f070358
            public static int material_personalized_color_surface_inverse = 2131166040;
            
            // aapt resource value: 0x7f070359
            public static int material_personalized_color_surface_outline = 2131166041;
            
            // aapt resource value: 0x7f07035a
            public static int material_personalized_color_surface_variant = 2131166042;
            
            // aapt resource value: 0x7f07035b
            public static int material_personalized_color_tertiary = 2131166043;
            
            // aapt resource value: 0x7f07035c
            public static int material_personalized_color_tertiary_container = 2131166044;
            
            // aapt resource value: 0x7f07035d
            public static int material_slider_active_tick_marks_color = 2131166045;
            
            // aapt resource value: 0x7f07035e
            public static int material_slider_active_track_color = 2131166046;
            
            // aapt resource value: 0x7f07035f
            public static int material_slider_halo_color = 2131166047;
            
            // aapt resource value: 0x7f070360
            public static int material_slider_inactive_tick_marks_color = 2131166048;
            
            // aapt resource value: 0x7f070361
            public static int material_slider_inactive_track_color = 2131166049;
            
            // aapt resource value: 0x7f070362
            public static int material_slider_thumb_color = 2131166050;
            
            // aapt resource value: 0x7f070363
            public static int material_timepicker_button_background = 2131166051;
            
            // aapt resource value: 0x7f070364
            public static int material_timepicker_button_stroke = 2131166052;
            
            // aapt resource value: 0x7f070365
            public static int material_timepicker_clockface = 2131166053;
            
            // aapt resource value: 0x7f070366
            public static int material_timepicker_clock_text_color = 2131166054;
            
            // aapt resource value: 0x7f070367
            public static int material_timepicker_modebutton_tint = 2131166055;
            
            // aapt resource value: 0x7f070368
            public static int MenuBackground = 2131166056;
            
            // aapt resource value: 0x7f070369
            public static int MenuDetail = 2131166057;
            
            // aapt resource value: 0x7f07036a
            public static int MenuHeader = 2131166058;
            
            // aapt resource value: 0x7f07036b
            public static int MenuLoading = 2131166059;
            
            // aapt resource value: 0x7f07036c
            public static int ModeOfTransportImage = 2131166060;
            
            // aapt resource value: 0x7f07036d
            public static int ModeOfTransportName = 2131166061;
            
            // aapt resource value: 0x7f07036e
            public static int mtrl_btn_bg_color_selector = 2131166062;
            
            // aapt resource value: 0x7f07036f
            public static int mtrl_btn_ripple_color = 2131166063;
            
            // aapt resource value: 0x7f070370
            public static int mtrl_btn_stroke_color_selector = 2131166064;
            
            // aapt resource value: 0x7f070371
            public static int mtrl_btn_text_btn_bg_color_selector = 2131166065;
            
            // aapt resource value: 0x7f070372
            public static int mtrl_btn_text_btn_ripple_color = 2131166066;
            
            // aapt resource value: 0x7f070373
            public static int mtrl_btn_text_color_disabled = 2131166067;
            
            // aapt resource value: 0x7f070374
            public static int mtrl_btn_text_color_selector = 2131166068;
            
            // aapt resource value: 0x7f070375
            public static int mtrl_btn_transparent_bg_color = 2131166069;
            
            // aapt resource value: 0x7f070376
            public static int mtrl_calendar_item_stroke_color = 2131166070;
            
            // aapt resource value: 0x7f070377
            public static int mtrl_calendar_selected_range = 2131166071;
            
            // aapt resource value: 0x7f070378
            public static int mtrl_card_view_foreground = 2131166072;
            
            // aapt resource value: 0x7f070379
            public static int mtrl_card_view_ripple = 2131166073;
            
            // aapt resource value: 0x7f07037a
            public static int mtrl_chip_background_color = 2131166074;
            
            // aapt resource value: 0x7f07037b
            public static int mtrl_chip_close_icon_tint = 2131166075;
            
            // aapt resource value: 0x7f07037c
            public static int mtrl_chip_surface_color = 2131166076;
            
            // aapt resource value: 0x7f07037d
            public static int mtrl_chip_text_color = 2131166077;
            
            // aapt resource value: 0x7f07037e
            public static int mtrl_choice_chip_background_color = 2131166078;
            
            // aapt resource value: 0x7f07037f
            public static int mtrl_choice_chip_ripple_color = 2131166079;
            
            // aapt resource value: 0x7f070380
            public static int mtrl_choice_chip_text_color = 2131166080;
            
            // aapt resource value: 0x7f070381
            public static int mtrl_error = 2131166081;
            
            // aapt resource value: 0x7f070382
            public static int mtrl_fab_bg_color_selector = 2131166082;
            
            // aapt resource value: 0x7f070383
            public static int mtrl_fab_icon_text_color_selector = 2131166083;
            
            // aapt resource value: 0x7f070384
            public static int mtrl_fab_ripple_color = 2131166084;
            
            // aapt resource value: 0x7f070385
            public static int mtrl_filled_background_color = 2131166085;
            
            // aapt resource value: 0x7f070386
            public static int mtrl_filled_icon_tint = 2131166086;
            
            // aapt resource value: 0x7f070387
            public static int mtrl_filled_stroke_color = 2131166087;
            
            // aapt resource value: 0x7f070388
            public static int mtrl_indicator_text_color = 2131166088;
            
            // aapt resource value: 0x7f070389
            public static int mtrl_navigation_bar_colored_item_tint = 2131166089;
            
            // aapt resource value: 0x7f07038a
            public static int mtrl_navigation_bar_colored_ripple_color = 2131166090;
            
            // aapt resource value: 0x7f07038b
            public static int mtrl_navigation_bar_item_tint = 2131166091;
            
            // aapt resource value: 0x7f07038c
            public static int mtrl_navigation_bar_ripple_color = 2131166092;
            
            // aapt resource value: 0x7f07038d
            public static int mtrl_navigation_item_background_color = 2131166093;
            
            // aapt resource value: 0x7f07038e
            public static int mtrl_navigation_item_icon_tint = 2131166094;
            
            // aapt resource value: 0x7f07038f
            public static int mtrl_navigation_item_text_color = 2131166095;
            
            // aapt resource value: 0x7f070390
            public static int mtrl_on_primary_text_btn_text_color_selector = 2131166096;
            
            // aapt resource value: 0x7f070391
            public static int mtrl_on_surface_ripple_color = 2131166097;
            
            // aapt resource value: 0x7f070392
            public static int mtrl_outlined_icon_tint = 2131166098;
            
            // aapt resource value: 0x7f070393
            public static int mtrl_outlined_stroke_color = 2131166099;
            
            // aapt resource value: 0x7f070394
            public static int mtrl_popupmenu_overlay_color = 2131166100;
            
            // aapt resource value: 0x7f070395
            public static int mtrl_scrim_color = 2131166101;
            
            // aapt resource value: 0x7f070396
            public static int mtrl_switch_thumb_icon_tint = 2131166102;
            
            // aapt resource value: 0x7f070397
            public static int mtrl_switch_thumb_tint = 2131166103;
            
            // aapt resource value: 0x7f070398
            public static int mtrl_switch_track_decoration_tint = 2131166104;
            
            // aapt resource value: 0x7f070399
            public static int mtrl_switch_track_tint = 2131166105;
            
            // aapt resource value: 0x7f07039a
            public static int mtrl_tabs_colored_ripple_color = 2131166106;
            
            // aapt resource value: 0x7f07039b
            public static int mtrl_tabs_icon_color_selector = 2131166107;
            
            // aapt resource value: 0x7f07039c
            public static int mtrl_tabs_icon_color_selector_colored = 2131166108;
            
            // aapt resource value: 0x7f07039d
            public static int mtrl_tabs_legacy_text_color_selector = 2131166109;
            
            // aapt resource value: 0x7f07039e
            public static int mtrl_tabs_ripple_color = 2131166110;
            
            // aapt resource value: 0x7f07039f
            public static int mtrl_textinput_default_box_stroke_color = 2131166111;
            
            // aapt resource value: 0x7f0703a0
            public static int mtrl_textinput_disabled_color = 2131166112;
            
            // aapt resource value: 0x7f0703a1
            public static int mtrl_textinput_filled_box_default_background_color = 2131166113;
            
            // aapt resource value: 0x7f0703a2
            public static int mtrl_textinput_focused_box_stroke_color = 2131166114;
            
            // aapt resource value: 0x7f0703a3
            public static int mtrl_textinput_hovered_box_stroke_color = 2131166115;
            
            // aapt resource value: 0x7f0703a4
            public static int mtrl_text_btn_text_color_selector = 2131166116;
            
            // aapt resource value: 0x7f0703a5
            public static int MultipleChoiceMenuItemBackground = 2131166117;
            
            // aapt resource value: 0x7f0703a6
            public static int MultipleChoiceMenuItemDivider = 2131166118;
            
            // aapt resource value: 0x7f0703a7
            public static int MultipleChoiceMenuItemTitle = 2131166119;
            
            // aapt resource value: 0x7f0703a8
            public static int MultipleChoiceRequestParamsAlertActionDivider = 2131166120;
            
            // aapt resource value: 0x7f0703a9
            public static int MultipleChoiceRequestParamsAlertActionLabel = 2131166121;
            
            // aapt resource value: 0x7f0703aa
            public static int MultipleChoiceRequestParamsAlertActionSwitchBackground = 2131166122;
            
            // aapt resource value: 0x7f0703ab
            public static int MultipleChoiceRequestParamsAlertActionSwitchTint = 2131166123;
            
            // aapt resource value: 0x7f0703ac
            public static int MultipleChoiceRequestParamsAlertActionSwitchTintOn = 2131166124;
            
            // aapt resource value: 0x7f0703ad
            public static int MyAppItemBackground = 2131166125;
            
            // aapt resource value: 0x7f0703ae
            public static int NavigationbarBackground = 2131166126;
            
            // aapt resource value: 0x7f0703af
            public static int NavigationbarContent = 2131166127;
            
            // aapt resource value: 0x7f0703b0
            public static int NavigationbarContentDisabled = 2131166128;
            
            // aapt resource value: 0x7f0703b1
            public static int NavigationbarDivider = 2131166129;
            
            // aapt resource value: 0x7f0703b2
            public static int NavigationbarDividerShadow = 2131166130;
            
            // aapt resource value: 0x7f0703b3
            public static int NavigationbarEditText = 2131166131;
            
            // aapt resource value: 0x7f0703b4
            public static int NavigationbarShadow = 2131166132;
            
            // aapt resource value: 0x7f0703b5
            public static int NavigationbarSubBackground = 2131166133;
            
            // aapt resource value: 0x7f0703b6
            public static int NavigationbarSubContent = 2131166134;
            
            // aapt resource value: 0x7f0703b7
            public static int NavigationbarSubSubBackground = 2131166135;
            
            // aapt resource value: 0x7f0703b8
            public static int NavigationbarSubSubContent = 2131166136;
            
            // aapt resource value: 0x7f0703b9
            public static int NotificationLEDColor = 2131166137;
            
            // aapt resource value: 0x7f0703ba
            public static int notification_action_color_filter = 2131166138;
            
            // aapt resource value: 0x7f0703bb
            public static int notification_icon_bg_color = 2131166139;
            
            // aapt resource value: 0x7f0703bc
            public static int OnBoardingDetail = 2131166140;
            
            // aapt resource value: 0x7f0703bd
            public static int OnBoardingHeader = 2131166141;
            
            // aapt resource value: 0x7f0703be
            public static int OnBoardingPageControl = 2131166142;
            
            // aapt resource value: 0x7f0703bf
            public static int OnBoardingPageControlCurrent = 2131166143;
            
            // aapt resource value: 0x7f0703c0
            public static int OnBoardingSkip = 2131166144;
            
            // aapt resource value: 0x7f0703c1
            public static int PassengerInputDivider = 2131166145;
            
            // aapt resource value: 0x7f0703c2
            public static int PassengerInputHeader = 2131166146;
            
            // aapt resource value: 0x7f0703c3
            public static int PayMethodActiveBackground = 2131166147;
            
            // aapt resource value: 0x7f0703c4
            public static int PayMethodActiveContent = 2131166148;
            
            // aapt resource value: 0x7f0703c5
            public static int PayMethodActiveContentSecondary = 2131166149;
            
            // aapt resource value: 0x7f0703c6
            public static int PayMethodInactiveBackground = 2131166150;
            
            // aapt resource value: 0x7f0703c7
            public static int PayMethodInactiveContent = 2131166151;
            
            // aapt resource value: 0x7f0703c8
            public static int PayMethodInactiveContentSecondary = 2131166152;
            
            // aapt resource value: 0x7f0703c9
            public static int PayMethodModelBackground = 2131166153;
            
            // aapt resource value: 0x7f0703ca
            public static int PayMethodModelBackgroundSelected = 2131166154;
            
            // aapt resource value: 0x7f0703cb
            public static int PayMethodModelBorder = 2131166155;
            
            // aapt resource value: 0x7f0703cc
            public static int PayMethodModelDetail = 2131166156;
            
            // aapt resource value: 0x7f0703cd
            public static int PayMethodModelHeader = 2131166157;
            
            // aapt resource value: 0x7f0703ce
            public static int PINHeader = 2131166158;
            
            // aapt resource value: 0x7f0703cf
            public static int PlaceholderBackground = 2131166159;
            
            // aapt resource value: 0x7f0703d0
            public static int primary_dark_material_dark = 2131166160;
            
            // aapt resource value: 0x7f0703d1
            public static int primary_dark_material_light = 2131166161;
            
            // aapt resource value: 0x7f0703d2
            public static int primary_material_dark = 2131166162;
            
            // aapt resource value: 0x7f0703d3
            public static int primary_material_light = 2131166163;
            
            // aapt resource value: 0x7f0703d4
            public static int primary_text_default_material_dark = 2131166164;
            
            // aapt resource value: 0x7f0703d5
            public static int primary_text_default_material_light = 2131166165;
            
            // aapt resource value: 0x7f0703d6
            public static int primary_text_disabled_material_dark = 2131166166;
            
            // aapt resource value: 0x7f0703d7
            public static int primary_text_disabled_material_light = 2131166167;
            
            // aapt resource value: 0x7f0703d8
            public static int ProductDisplayBackButton = 2131166168;
            
            // aapt resource value: 0x7f0703d9
            public static int ProductDisplayBundleTicketActivation = 2131166169;
            
            // aapt resource value: 0x7f0703da
            public static int ProductDisplayBundleTicketActivationInactive = 2131166170;
            
            // aapt resource value: 0x7f0703db
            public static int ProductDisplayBundleTicketsActivatedTickets = 2131166171;
            
            // aapt resource value: 0x7f0703dc
            public static int ProductDisplayBundleTicketsBackground = 2131166172;
            
            // aapt resource value: 0x7f0703dd
            public static int ProductDisplayBundleTicketsDetail = 2131166173;
            
            // aapt resource value: 0x7f0703de
            public static int ProductDisplayBundleTicketsHeader = 2131166174;
            
            // aapt resource value: 0x7f0703df
            public static int ProductDisplayFavouriteImage = 2131166175;
            
            // aapt resource value: 0x7f0703e0
            public static int ProductDisplayFavouriteImageActive = 2131166176;
            
            // aapt resource value: 0x7f0703e1
            public static int ProductDisplayPatternCurrentPayMethod = 2131166177;
            
            // aapt resource value: 0x7f0703e2
            public static int ProductDisplayPatternTermsInfo = 2131166178;
            
            // aapt resource value: 0x7f0703e3
            public static int ProductDisplayPaymentAdditionalInfo = 2131166179;
            
            // aapt resource value: 0x7f0703e4
            public static int ProductDisplayPaymentBackground = 2131166180;
            
            // aapt resource value: 0x7f0703e5
            public static int ProductDisplayPaymentPayMethod = 2131166181;
            
            // aapt resource value: 0x7f0703e6
            public static int ProductDisplayPaymentPayMethodDescription = 2131166182;
            
            // aapt resource value: 0x7f0703e7
            public static int ProductDisplayPaymentShadow = 2131166183;
            
            // aapt resource value: 0x7f0703e8
            public static int ProductDisplayShoppingCartImage = 2131166184;
            
            // aapt resource value: 0x7f0703e9
            public static int ProductDisplayTicketDiscountInformationBackground = 2131166185;
            
            // aapt resource value: 0x7f0703ea
            public static int ProductDisplayTicketDiscountInformationBackgroundGooglePay = 2131166186;
            
            // aapt resource value: 0x7f0703eb
            public static int ProductDisplayTicketDiscountInformationContent = 2131166187;
            
            // aapt resource value: 0x7f0703ec
            public static int ProductDisplayTicketDiscountInformationContentGooglePay = 2131166188;
            
            // aapt resource value: 0x7f0703ed
            public static int ProductDisplayTicketInfoIcon = 2131166189;
            
            // aapt resource value: 0x7f0703ee
            public static int ProductGroupDetail = 2131166190;
            
            // aapt resource value: 0x7f0703ef
            public static int ProductGroupsDivider = 2131166191;
            
            // aapt resource value: 0x7f0703f0
            public static int ProductGroupsTypedLocationImage = 2131166192;
            
            // aapt resource value: 0x7f0703f1
            public static int ProductGroupTitle = 2131166193;

            // aapt resource value: 0x7f0703f2
            public static int ProductGroupTypeModelBackground = 2131166194;
            
            // aapt resource value: 0x7f0703f3
            public static int ProductParameterActivityIndicator = 2131166195;
            
            // aapt resource value: 0x7f0703f4
            public static int ProductParameterBackground = 2131166196;
            
            // aapt resource value: 0x7f0703f5
            public static int ProductParameterDetail = 2131166197;
            
            // aapt resource value: 0x7f0703f6
            public static int ProductParameterDivider = 2131166198;
            
            // aapt resource value: 0x7f0703f7
            public static int ProductParameterError = 2131166199;
            
            // aapt resource value: 0x7f0703f8
            public static int ProductParameterHeader = 2131166200;
            
            // aapt resource value: 0x7f0703f9
            public static int ProductParameterHorizontalLayoutBackground = 2131166201;
            
            // aapt resource value: 0x7f0703fa
            public static int ProductParameterHorizontalLayoutDivider = 2131166202;
            
            // aapt resource value: 0x7f0703fb
            public static int ProductParameterHorizontalLayoutLabelLeft = 2131166203;
            
            // aapt resource value: 0x7f0703fc
            public static int ProductParameterHorizontalLayoutLabelRight = 2131166204;
            
            // aapt resource value: 0x7f0703fd
            public static int ProductParameterImageInactive = 2131166205;
            
            // aapt resource value: 0x7f0703fe
            public static int ProductParameterIndicatorImage = 2131166206;
            
            // aapt resource value: 0x7f0703ff
            public static int ProductParameterText = 2131166207;
            
            // aapt resource value: 0x7f070400
            public static int ProductParameterTextInactive = 2131166208;
            
            // aapt resource value: 0x7f070401
            public static int ProductRelationalGroupImageBackground = 2131166209;
            
            // aapt resource value: 0x7f070402
            public static int RadioButtonBackground = 2131166210;
            
            // aapt resource value: 0x7f070403
            public static int RadioButtonCircle = 2131166211;
            
            // aapt resource value: 0x7f070404
            public static int RadioButtonCircleChecked = 2131166212;
            
            // aapt resource value: 0x7f070405
            public static int RadioButtonFrame = 2131166213;
            
            // aapt resource value: 0x7f070406
            public static int RadioButtonMenuBackground = 2131166214;
            
            // aapt resource value: 0x7f070407
            public static int RadioButtonMenuDetail = 2131166215;
            
            // aapt resource value: 0x7f070408
            public static int RadioButtonMenuFrame = 2131166216;
            
            // aapt resource value: 0x7f070409
            public static int RadioButtonMenuFrameBorder = 2131166217;
            
            // aapt resource value: 0x7f07040a
            public static int RadioButtonMenuHeader = 2131166218;
            
            // aapt resource value: 0x7f07040b
            public static int RadioButtonText = 2131166219;
            
            // aapt resource value: 0x7f07040c
            public static int RegisterPayMethodProviderLabel = 2131166220;
            
            // aapt resource value: 0x7f07040d
            public static int RelationalGroupModelBackground = 2131166221;
            
            // aapt resource value: 0x7f07040e
            public static int RelationalGroupModelDivider = 2131166222;
            
            // aapt resource value: 0x7f07040f
            public static int RelationalGroupModelOverlay = 2131166223;
            
            // aapt resource value: 0x7f070410
            public static int RelationalGroupModelShadow = 2131166224;
            
            // aapt resource value: 0x7f070411
            public static int RelationalGroupModelText = 2131166225;
            
            // aapt resource value: 0x7f070412
            public static int RelationalProductDisplayBundleTicketsActivatedBundleTickets = 2131166226;
            
            // aapt resource value: 0x7f070413
            public static int RelationalProductDisplayBundleTicketsDescription = 2131166227;
            
            // aapt resource value: 0x7f070414
            public static int RelationalProductDisplayBundleTicketsHeader = 2131166228;
            
            // aapt resource value: 0x7f070415
            public static int RelationalProductDisplayInfoWidgetImageClosed = 2131166229;
            
            // aapt resource value: 0x7f070416
            public static int RelationalProductDisplayInfoWidgetImageOpened = 2131166230;
            
            // aapt resource value: 0x7f070417
            public static int RelationalProductDisplayInfoWidgetText = 2131166231;
            
            // aapt resource value: 0x7f070418
            public static int RelationalProductDisplayInfoWidgetTitle = 2131166232;
            
            // aapt resource value: 0x7f070419
            public static int RelationalProductDisplayPatternBackground = 2131166233;
            
            // aapt resource value: 0x7f07041a
            public static int RelationalProductDisplayPatternDetail = 2131166234;
            
            // aapt resource value: 0x7f07041b
            public static int RelationalProductDisplayPatternHeader = 2131166235;
            
            // aapt resource value: 0x7f07041c
            public static int RelationalProductDisplayPaymethod = 2131166236;
            
            // aapt resource value: 0x7f07041d
            public static int RelationalProductDisplayShadow = 2131166237;
            
            // aapt resource value: 0x7f07041e
            public static int RelationalTicketShopDestinationStationText = 2131166238;
            
            // aapt resource value: 0x7f07041f
            public static int RelationalTicketShopDestinationStationTextWarning = 2131166239;
            
            // aapt resource value: 0x7f070420
            public static int RelationalTicketShopDivider = 2131166240;
            
            // aapt resource value: 0x7f070421
            public static int RelationalTicketShopImageViewLabel = 2131166241;
            
            // aapt resource value: 0x7f070422
            public static int RelationalTicketShopInputBackground = 2131166242;
            
            // aapt resource value: 0x7f070423
            public static int RelationalTicketShopInputShadow = 2131166243;
            
            // aapt resource value: 0x7f070424
            public static int RelationalTicketShopPayMethodEditIcon = 2131166244;
            
            // aapt resource value: 0x7f070425
            public static int RelationalTicketShopPresentationPageControl = 2131166245;
            
            // aapt resource value: 0x7f070426
            public static int RelationalTicketShopPresentationPageControlCurrent = 2131166246;
            
            // aapt resource value: 0x7f070427
            public static int RelationalTicketShopShoppingCartImage = 2131166247;
            
            // aapt resource value: 0x7f070428
            public static int RelationalTicketShopSpinner = 2131166248;
            
            // aapt resource value: 0x7f070429
            public static int RelationalTicketShopStartStationText = 2131166249;
            
            // aapt resource value: 0x7f07042a
            public static int RelationalTicketShopStartStationTextWarning = 2131166250;
            
            // aapt resource value: 0x7f07042b
            public static int RelationalTicketShopSwapImage = 2131166251;
            
            // aapt resource value: 0x7f07042c
            public static int RelationalTicketShopTicketInfoIcon = 2131166252;
            
            // aapt resource value: 0x7f07042d
            public static int RelationalTicketShopTypedLocationImage = 2131166253;
            
            // aapt resource value: 0x7f07042e
            public static int RelationStationsItemBackground = 2131166254;
            
            // aapt resource value: 0x7f07042f
            public static int RelationStationsItemDestinationStation = 2131166255;

            // aapt resource value: 0x7f070430
            public static int RelationStationsItemImage = 2131166256;
            
            // aapt resource value: 0x7f070431
            public static int RelationStationsItemStartStation = 2131166257;
            
            // aapt resource value: 0x7f070432
            public static int RequestParamsSelectionAlertActionDescription = 2131166258;
            
            // aapt resource value: 0x7f070433
            public static int RequestParamsSelectionAlertActionDivider = 2131166259;
            
            // aapt resource value: 0x7f070434
            public static int RequestParamsSelectionAlertActionIndicator = 2131166260;
            
            // aapt resource value: 0x7f070435
            public static int RequestParamsSelectionAlertActionValue = 2131166261;
            
            // aapt resource value: 0x7f070436
            public static int ResourceViewDivider = 2131166262;
            
            // aapt resource value: 0x7f070437
            public static int ResourceViewId = 2131166263;
            
            // aapt resource value: 0x7f070438
            public static int ResourceViewScreen = 2131166264;
            
            // aapt resource value: 0x7f070439
            public static int ResourceViewText = 2131166265;
            
            // aapt resource value: 0x7f07043a
            public static int ResourceViewType = 2131166266;
            
            // aapt resource value: 0x7f07043b
            public static int ripple_material_dark = 2131166267;
            
            // aapt resource value: 0x7f07043c
            public static int ripple_material_light = 2131166268;
            
            // aapt resource value: 0x7f07043d
            public static int secondary_text_default_material_dark = 2131166269;
            
            // aapt resource value: 0x7f07043e
            public static int secondary_text_default_material_light = 2131166270;
            
            // aapt resource value: 0x7f07043f
            public static int secondary_text_disabled_material_dark = 2131166271;
            
            // aapt resource value: 0x7f070440
            public static int secondary_text_disabled_material_light = 2131166272;
            
            // aapt resource value: 0x7f070441
            public static int SettingsItemBackground = 2131166273;
            
            // aapt resource value: 0x7f070442
            public static int ShoppingCartBackground = 2131166274;

            // aapt resource value: 0x7f070443
            public static int ShoppingCartHeader = 2131166275;
            
            // aapt resource value: 0x7f070444
            public static int ShoppingCartSumItemBackground = 2131166276;
            
            // aapt resource value: 0x7f070445
            public static int ShoppingCartSumPrice = 2131166277;
            
            // aapt resource value: 0x7f070446
            public static int SimpleTextInputAdditionalActionImage = 2131166278;
            
            // aapt resource value: 0x7f070447
            public static int SimpleTextInputBackground = 2131166279;
            
            // aapt resource value: 0x7f070448
            public static int SimpleTextInputDivider = 2131166280;
            
            // aapt resource value: 0x7f070449
            public static int SimpleTextInputErrorText = 2131166281;
            
            // aapt resource value: 0x7f07044a
            public static int SimpleTextInputHeaderText = 2131166282;
            
            // aapt resource value: 0x7f07044b
            public static int SimpleTextInputPlaceholderText = 2131166283;
            
            // aapt resource value: 0x7f07044c
            public static int SimpleTextInputTextFieldBackground = 2131166284;
            
            // aapt resource value: 0x7f07044d
            public static int SimpleTextInputTextFieldBorder = 2131166285;
            
            // aapt resource value: 0x7f07044e
            public static int SimpleTextInputTextFieldHighlightedBackground = 2131166286;
            
            // aapt resource value: 0x7f07044f
            public static int SimpleTextInputTextFieldText = 2131166287;
            
            // aapt resource value: 0x7f070450
            public static int SimpleTextInputTextFieldUnderline = 2131166288;

            // aapt resource value: 0x7f070451
            public static int SimpleTextInputTextFieldUnderlineInactive = 2131166289;
            
            // aapt resource value: 0x7f070452
            public static int SingleDropDownDivider = 2131166290;
            
            // aapt resource value: 0x7f070453
            public static int SingleRequestParamsAlertActionDivider = 2131166291;
            
            // aapt resource value: 0x7f070454
            public static int SingleRequestParamsAlertActionLabel = 2131166292;
            
            // aapt resource value: 0x7f070455
            public static int SingleRequestParamsSelectionBackground = 2131166293;
            
            // aapt resource value: 0x7f070456
            public static int SingleRequestParamsSelectionDivider = 2131166294;
            
            // aapt resource value: 0x7f070457
            public static int SingleRequestParamsSelectionTitle = 2131166295;
            
            // aapt resource value: 0x7f070458
            public static int SingleTicketBackground = 2131166296;
            
            // aapt resource value: 0x7f070459
            public static int SingleTicketCount = 2131166297;
            
            // aapt resource value: 0x7f07045a
            public static int SingleTicketDeleteIcon = 2131166298;
            
            // aapt resource value: 0x7f07045b
            public static int SingleTicketDetailLabel = 2131166299;
            
            // aapt resource value: 0x7f07045c
            public static int SingleTicketDivider = 2131166300;
            
            // aapt resource value: 0x7f07045d
            public static int SingleTicketHeaderLabel = 2131166301;
            
            // aapt resource value: 0x7f07045e
            public static int SingleTicketHistoryDetail = 2131166302;
            
            // aapt resource value: 0x7f07045f
            public static int SingleTicketHistoryFavouriteImage = 2131166303;
            
            // aapt resource value: 0x7f070460
            public static int SingleTicketHistoryFavouriteImageActive = 2131166304;
            
            // aapt resource value: 0x7f070461
            public static int SingleTicketHistoryHeader = 2131166305;
            
            // aapt resource value: 0x7f070462
            public static int SingleTicketHistoryItemBackground = 2131166306;
            
            // aapt resource value: 0x7f070463
            public static int SingleTicketHistoryItemDetail = 2131166307;
            
            // aapt resource value: 0x7f070464
            public static int SingleTicketHistoryItemDivider = 2131166308;
            
            // aapt resource value: 0x7f070465
            public static int SingleTicketHistoryItemHeader = 2131166309;
            
            // aapt resource value: 0x7f070466
            public static int SingleTicketInfoIcon = 2131166310;
            
            // aapt resource value: 0x7f070467
            public static int SingleTicketInfoImage = 2131166311;
            
            // aapt resource value: 0x7f070468
            public static int SingleTicketInfoImageDisabled = 2131166312;
            
            // aapt resource value: 0x7f070469
            public static int SingleTicketPrice = 2131166313;
            
            // aapt resource value: 0x7f07046a
            public static int SingleTicketPriceLevelLabel = 2131166314;
            
            // aapt resource value: 0x7f07046b
            public static int SingleTicketStartPointLabel = 2131166315;
            
            // aapt resource value: 0x7f07046c
            public static int SingleTicketTariffClassAndPriceLabel = 2131166316;
            
            // aapt resource value: 0x7f07046d
            public static int SingleTicketValidityLabel = 2131166317;
            
            // aapt resource value: 0x7f07046e
            public static int StartLoading = 2131166318;
            
            // aapt resource value: 0x7f07046f
            public static int StationModelBackground = 2131166319;
            
            // aapt resource value: 0x7f070470
            public static int StationModelDistance = 2131166320;
            
            // aapt resource value: 0x7f070471
            public static int StationModelDivider = 2131166321;
            
            // aapt resource value: 0x7f070472
            public static int StationModelName = 2131166322;
            
            // aapt resource value: 0x7f070473
            public static int StationMonitorDetailBackground = 2131166323;
            
            // aapt resource value: 0x7f070474
            public static int StationMonitorDetailBadge = 2131166324;
            
            // aapt resource value: 0x7f070475
            public static int StationMonitorDetailDivider = 2131166325;
            
            // aapt resource value: 0x7f070476
            public static int StationMonitorDetailFavouriteImageActive = 2131166326;
            
            // aapt resource value: 0x7f070477
            public static int StationMonitorDetailFavouriteImageInactive = 2131166327;
            
            // aapt resource value: 0x7f070478
            public static int StationMonitorDetailIndicator = 2131166328;
            
            // aapt resource value: 0x7f070479
            public static int StationMonitorDetailInfoBackground = 2131166329;
            
            // aapt resource value: 0x7f07047a
            public static int StationMonitorDetailShadow = 2131166330;
            
            // aapt resource value: 0x7f07047b
            public static int StationMonitorDetailText = 2131166331;
            
            // aapt resource value: 0x7f07047c
            public static int StationMonitorDetailTextInfo = 2131166332;
            
            // aapt resource value: 0x7f07047d
            public static int StationMonitorDetailTypedLocationImage = 2131166333;

            // aapt resource value: 0x7f07047e
            public static int StationMonitorFilterAndTimeBackground = 2131166334;
            
            // aapt resource value: 0x7f07047f
            public static int StationMonitorInputBackground = 2131166335;
            
            // aapt resource value: 0x7f070480
            public static int StationMonitorLastSearches = 2131166336;
            
            // aapt resource value: 0x7f070481
            public static int StationMonitorLocationImage = 2131166337;
            
            // aapt resource value: 0x7f070482
            public static int StationMonitorModelBackground = 2131166338;
            
            // aapt resource value: 0x7f070483
            public static int StationMonitorModelDivider = 2131166339;
            
            // aapt resource value: 0x7f070484
            public static int StationMonitorModelShadow = 2131166340;
            
            // aapt resource value: 0x7f070485
            public static int StationMonitorModelText = 2131166341;
            
            // aapt resource value: 0x7f070486
            public static int StationMonitorStopType = 2131166342;
            
            // aapt resource value: 0x7f070487
            public static int StationMonitorTimeImage = 2131166343;
            
            // aapt resource value: 0x7f070488
            public static int StationMonitorTimeLabel = 2131166344;
            
            // aapt resource value: 0x7f070489
            public static int StatusbarBackground = 2131166345;
            
            // aapt resource value: 0x7f07048a
            public static int StatusbarBackgroundAndroid = 2131166346;
            
            // aapt resource value: 0x7f07048b
            public static int StatusbarContent = 2131166347;
            
            // aapt resource value: 0x7f07048c
            public static int StepperCurrentValueText = 2131166348;
            
            // aapt resource value: 0x7f07048d
            public static int StepperIconsBackground = 2131166349;
            
            // aapt resource value: 0x7f07048e
            public static int StepperIconsForeground = 2131166350;
            
            // aapt resource value: 0x7f07048f
            public static int StepperItemBackground = 2131166351;
            
            // aapt resource value: 0x7f070490
            public static int StepperItemDescription = 2131166352;
            
            // aapt resource value: 0x7f070491
            public static int SubscriptionDisplayModelBackground = 2131166353;
            
            // aapt resource value: 0x7f070492
            public static int SubscriptionDisplayModelImage = 2131166354;
            
            // aapt resource value: 0x7f070493
            public static int SubscriptionDisplayModelLine = 2131166355;
            
            // aapt resource value: 0x7f070494
            public static int SubscriptionDisplayModelText = 2131166356;

            // aapt resource value: 0x7f070495
            public static int SwitchItemBackground = 2131166357;
            
            // aapt resource value: 0x7f070496
            public static int SwitchItemDetail = 2131166358;
            
            // aapt resource value: 0x7f070497
            public static int SwitchItemDivider = 2131166359;
            
            // aapt resource value: 0x7f070498
            public static int SwitchItemHeader = 2131166360;
            
            // aapt resource value: 0x7f070499
            public static int SwitchItemInvertedDetail = 2131166361;
            
            // aapt resource value: 0x7f07049a
            public static int SwitchItemInvertedDivider = 2131166362;
            
            // aapt resource value: 0x7f07049b
            public static int SwitchItemInvertedHeader = 2131166363;
            
            // aapt resource value: 0x7f07049c
            public static int SwitchItemInvertedSwitchBackground = 2131166364;
            
            // aapt resource value: 0x7f07049d
            public static int SwitchItemInvertedSwitchTint = 2131166365;
            
            // aapt resource value: 0x7f07049e
            public static int SwitchItemInvertedSwitchTintOn = 2131166366;
            
            // aapt resource value: 0x7f07049f
            public static int SwitchItemSwitchBackground = 2131166367;
            
            // aapt resource value: 0x7f0704a0
            public static int SwitchItemSwitchTint = 2131166368;
            
            // aapt resource value: 0x7f0704a1
            public static int SwitchItemSwitchTintOn = 2131166369;
            
            // aapt resource value: 0x7f0704a2
            public static int switch_thumb_disabled_material_dark = 2131166370;
            
            // aapt resource value: 0x7f0704a3
            public static int switch_thumb_disabled_material_light = 2131166371;
            
            // aapt resource value: 0x7f0704a4
            public static int switch_thumb_material_dark = 2131166372;
            
            // aapt resource value: 0x7f0704a5
            public static int switch_thumb_material_light = 2131166373;
            
            // aapt resource value: 0x7f0704a6
            public static int switch_thumb_normal_material_dark = 2131166374;
            
            // aapt resource value: 0x7f0704a7
            public static int switch_thumb_normal_material_light = 2131166375;
            
            // aapt resource value: 0x7f0704a8
            public static int TabBackground = 2131166376;

            // aapt resource value: 0x7f0704a9
            public static int TabBackgroundSelected = 2131166377;
            
            // aapt resource value: 0x7f0704aa
            public static int TabCategoryButtonBackgroundActive = 2131166378;
            
            // aapt resource value: 0x7f0704ab
            public static int TabCategoryButtonBackgroundInactive = 2131166379;
            
            // aapt resource value: 0x7f0704ac
            public static int TabCategoryButtonBorderActive = 2131166380;
            
            // aapt resource value: 0x7f0704ad
            public static int TabCategoryButtonBorderInactive = 2131166381;
            
            // aapt resource value: 0x7f0704ae
            public static int TabCategoryButtonContentActive = 2131166382;
            
            // aapt resource value: 0x7f0704af
            public static int TabCategoryButtonContentInactive = 2131166383;
            
            // aapt resource value: 0x7f0704b0
            public static int TabContent = 2131166384;
            
            // aapt resource value: 0x7f0704b1
            public static int TabContentSelected = 2131166385;
            
            // aapt resource value: 0x7f0704b2
            public static int TariffPointSelectionGoogleMapFullScreenButtonBackground = 2131166386;
            
            // aapt resource value: 0x7f0704b3
            public static int TariffPointSelectionGoogleMapFullScreenButtonShadow = 2131166387;
            
            // aapt resource value: 0x7f0704b4
            public static int TariffPointSelectionGoogleMapFullScreenButtonTint = 2131166388;
            
            // aapt resource value: 0x7f0704b5
            public static int TariffPointSelectionGoogleMapLocateButtonBackground = 2131166389;
            
            // aapt resource value: 0x7f0704b6
            public static int TariffPointSelectionGoogleMapLocateButtonShadow = 2131166390;
            
            // aapt resource value: 0x7f0704b7
            public static int TariffPointSelectionGoogleMapLocateButtonTint = 2131166391;
            
            // aapt resource value: 0x7f0704b8
            public static int TariffPointSelectionGoogleMapNoStationsLabel = 2131166392;
            
            // aapt resource value: 0x7f0704b9
            public static int TariffPointSelectionGoogleMapNoStationsLabelBackground = 2131166393;
            
            // aapt resource value: 0x7f0704ba
            public static int TariffPointSelectionGoogleMapSpinner = 2131166394;
            
            // aapt resource value: 0x7f0704bb
            public static int TariffPointSelectionGoogleMapSpinnerBackground = 2131166395;
            
            // aapt resource value: 0x7f0704bc
            public static int TariffPointSelectionGoogleMapSpinnerShadow = 2131166396;
            
            // aapt resource value: 0x7f0704bd
            public static int TariffPointSelectionHeader = 2131166397;
            
            // aapt resource value: 0x7f0704be
            public static int TariffPointSelectionMapSelectedStation = 2131166398;
            
            // aapt resource value: 0x7f0704bf
            public static int TariffPointSelectionNoGPSBackground = 2131166399;
            
            // aapt resource value: 0x7f0704c0
            public static int TariffPointSelectionNoGPSImage = 2131166400;
            
            // aapt resource value: 0x7f0704c1
            public static int TariffPointSelectionNoGPSLabel = 2131166401;
            
            // aapt resource value: 0x7f0704c2
            public static int TariffPointSelectionNoGPSLabelClick = 2131166402;
            
            // aapt resource value: 0x7f0704c3
            public static int TariffPointSelectionSearchDeleteSearchTextImage = 2131166403;
            
            // aapt resource value: 0x7f0704c4
            public static int TariffPointSelectionSearchDivider = 2131166404;
            
            // aapt resource value: 0x7f0704c5
            public static int TariffPointSelectionSearchImage = 2131166405;
            
            // aapt resource value: 0x7f0704c6
            public static int TariffPointSelectionSearchImages = 2131166406;
            
            // aapt resource value: 0x7f0704c7
            public static int TariffPointSelectionSearchImagesText = 2131166407;

            // aapt resource value: 0x7f0704c8
            public static int TariffPointSelectionSelectButtonHoldingBackground = 2131166408;
            
            // aapt resource value: 0x7f0704c9
            public static int TariffPointSelectionSelectButtonHoldingShadow = 2131166409;
            
            // aapt resource value: 0x7f0704ca
            public static int TariffZoneName = 2131166410;
            
            // aapt resource value: 0x7f0704cb
            public static int TextInputWidgetEnquiryTextFieldBackground = 2131166411;
            
            // aapt resource value: 0x7f0704cc
            public static int TextInputWidgetEnquiryTextFieldBorder = 2131166412;
            
            // aapt resource value: 0x7f0704cd
            public static int TextInputWidgetEnquiryTextFieldHighlightedBackground = 2131166413;
            
            // aapt resource value: 0x7f0704ce
            public static int TextInputWidgetEnquiryTextFieldPlaceholder = 2131166414;
            
            // aapt resource value: 0x7f0704cf
            public static int TextInputWidgetEnquiryTextFieldText = 2131166415;

            // aapt resource value: 0x7f0704d0
            public static int TextItemBackground = 2131166416;
            
            // aapt resource value: 0x7f0704d1
            public static int TextItemText = 2131166417;
            
            // aapt resource value: 0x7f0704d2
            public static int TextItemTextCreditCardLogPayInfo = 2131166418;
            
            // aapt resource value: 0x7f0704d3
            public static int TicketBackground = 2131166419;
            
            // aapt resource value: 0x7f0704d4
            public static int TicketGroupPresentationHeader = 2131166420;
            
            // aapt resource value: 0x7f0704d5
            public static int TicketHistoryItemBackground = 2131166421;
            
            // aapt resource value: 0x7f0704d6
            public static int TicketHistoryItemDetail = 2131166422;

            // aapt resource value: 0x7f0704d7
            public static int TicketHistoryItemHeader = 2131166423;
            
            // aapt resource value: 0x7f0704d8
            public static int TicketHistoryItemIndicatorImage = 2131166424;
            
            // aapt resource value: 0x7f0704d9
            public static int TicketHolderItemBackground = 2131166425;
            
            // aapt resource value: 0x7f0704da
            public static int TicketHolderItemBorder = 2131166426;
            
            // aapt resource value: 0x7f0704db
            public static int TicketHolderItemDetail = 2131166427;
            
            // aapt resource value: 0x7f0704dc
            public static int TicketHolderItemHeader = 2131166428;
            
            // aapt resource value: 0x7f0704dd
            public static int TicketItemBackground = 2131166429;
            
            // aapt resource value: 0x7f0704de
            public static int TicketItemFrom = 2131166430;
            
            // aapt resource value: 0x7f0704df
            public static int TicketItemFromDesc = 2131166431;
            
            // aapt resource value: 0x7f0704e0
            public static int TicketItemHeader = 2131166432;

            // aapt resource value: 0x7f0704e1
            public static int TicketItemHoldingBackground = 2131166433;
            
            // aapt resource value: 0x7f0704e2
            public static int TicketItemIndicatorImage = 2131166434;
            
            // aapt resource value: 0x7f0704e3
            public static int TicketItemPurchaseDate = 2131166435;
            
            // aapt resource value: 0x7f0704e4
            public static int TicketItemShadow = 2131166436;
            
            // aapt resource value: 0x7f0704e5
            public static int TicketItemSpatialValidity = 2131166437;
            
            // aapt resource value: 0x7f0704e6
            public static int TicketItemTo = 2131166438;
            
            // aapt resource value: 0x7f0704e7
            public static int TicketItemToDesc = 2131166439;
            
            // aapt resource value: 0x7f0704e8
            public static int TicketItemValidFrom = 2131166440;
            
            // aapt resource value: 0x7f0704e9
            public static int TicketItemValidSince = 2131166441;
            
            // aapt resource value: 0x7f0704ea
            public static int TicketItemValidUntil = 2131166442;
            
            // aapt resource value: 0x7f0704eb
            public static int TicketItemVia = 2131166443;

            // aapt resource value: 0x7f0704ec
            public static int TicketItemViaDesc = 2131166444;
            
            // aapt resource value: 0x7f0704ed
            public static int TicketProgressBarInvalidEndBackground = 2131166445;
            
            // aapt resource value: 0x7f0704ee
            public static int TicketProgressBarInvalidEndForeground = 2131166446;
            
            // aapt resource value: 0x7f0704ef
            public static int TicketProgressBarInvalidStartBackground = 2131166447;
            
            // aapt resource value: 0x7f0704f0
            public static int TicketProgressBarInvalidStartForeground = 2131166448;
            
            // aapt resource value: 0x7f0704f1
            public static int TicketProgressBarInvalidTime = 2131166449;
            
            // aapt resource value: 0x7f0704f2
            public static int TicketProgressBarValidEndBackground = 2131166450;
            
            // aapt resource value: 0x7f0704f3
            public static int TicketProgressBarValidEndForeground = 2131166451;
            
            // aapt resource value: 0x7f0704f4
            public static int TicketProgressBarValidStartBackground = 2131166452;
            
            // aapt resource value: 0x7f0704f5
            public static int TicketProgressBarValidStartForeground = 2131166453;
            
            // aapt resource value: 0x7f0704f6
            public static int TicketProgressBarValidTime = 2131166454;
            
            // aapt resource value: 0x7f0704f7
            public static int TicketShopLoadingDescription = 2131166455;

            // aapt resource value: 0x7f0704f8
            public static int TicketShopLoadingSpinner = 2131166456;
            
            // aapt resource value: 0x7f0704f9
            public static int TicketShopPatternCartButtonBackground = 2131166457;
            
            // aapt resource value: 0x7f0704fa
            public static int TicketShopPatternCartButtonContent = 2131166458;
            
            // aapt resource value: 0x7f0704fb
            public static int TicketShopPatternTitle = 2131166459;
            
            // aapt resource value: 0x7f0704fc
            public static int tooltip_background_dark = 2131166460;
            
            // aapt resource value: 0x7f0704fd
            public static int tooltip_background_light = 2131166461;
            
            // aapt resource value: 0x7f0704fe
            public static int TravelEnquiryConnectionModelBackground = 2131166462;
            
            // aapt resource value: 0x7f0704ff
            public static int TravelEnquiryConnectionModelDivider = 2131166463;

            // aapt resource value: 0x7f070500
            public static int TravelEnquiryConnectionModelImage = 2131166464;
            
            // aapt resource value: 0x7f070501
            public static int TravelEnquiryConnectionModelShadow = 2131166465;
            
            // aapt resource value: 0x7f070502
            public static int TravelEnquiryConnectionModelText = 2131166466;
            
            // aapt resource value: 0x7f070503
            public static int TravelInformationModelBackground = 2131166467;
            
            // aapt resource value: 0x7f070504
            public static int TravelInformationModelDivider = 2131166468;
            
            // aapt resource value: 0x7f070505
            public static int TravelInformationModelShadow = 2131166469;

            // aapt resource value: 0x7f070506
            public static int TravelInformationModelText = 2131166470;
            
            // aapt resource value: 0x7f070507
            public static int TravelPointsDestination = 2131166471;
            
            // aapt resource value: 0x7f070508
            public static int TravelPointsDestinationDescription = 2131166472;
            
            // aapt resource value: 0x7f070509
            public static int TravelPointsStart = 2131166473;
            
            // aapt resource value: 0x7f07050a
            public static int TravelPointsStartDescription = 2131166474;
            
            // aapt resource value: 0x7f07050b
            public static int TravelPointsVia = 2131166475;
            
            // aapt resource value: 0x7f07050c
            public static int TravelPointsViaDescription = 2131166476;
            
            // aapt resource value: 0x7f07050d
            public static int UserNotificationTicketShopBackground = 2131166477;
            
            // aapt resource value: 0x7f07050e
            public static int UserNotificationTicketShopForeground = 2131166478;

            // aapt resource value: 0x7f07050f
            public static int UserNotificationTicketWalletBackground = 2131166479;
            
            // aapt resource value: 0x7f070510
            public static int UserNotificationTicketWalletForeground = 2131166480;
            
            // aapt resource value: 0x7f070511
            public static int WalletFavoriteButton = 2131166481;
            
            // aapt resource value: 0x7f070512
            public static int WalletHistoryButton = 2131166482;
            
            // aapt resource value: 0x7f070513
            public static int WalletImage = 2131166483;
            
            // aapt resource value: 0x7f070514
            public static int WalletImageLabel = 2131166484;
        }
    }
}
#pragma warning restore 1591
