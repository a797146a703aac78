#pragma warning disable 1591

namespace Ralranor.App.Module.ExternalWallet.Droid {
	
	
	public partial class Resource {
		
		public partial class Color {
			
			// aapt resource value: 0x7f050286
			public static int abc_background_cache_hint_selector_material_dark = 2131034758;
			
			// aapt resource value: 0x7f050287
			public static int abc_background_cache_hint_selector_material_light = 2131034759;
			
			// aapt resource value: 0x7f050288
			public static int abc_btn_colored_borderless_text_material = 2131034760;
			
			// aapt resource value: 0x7f050289
			public static int abc_btn_colored_text_material = 2131034761;
			
			// aapt resource value: 0x7f05028a
			public static int abc_color_highlight_material = 2131034762;
			
			// aapt resource value: 0x7f05028b
			public static int abc_decor_view_status_guard = 2131034763;
			
			// aapt resource value: 0x7f05028c
			public static int abc_decor_view_status_guard_light = 2131034764;
			
			// aapt resource value: 0x7f05028d
			public static int abc_hint_foreground_material_dark = 2131034765;
			
			// aapt resource value: 0x7f05028e
			public static int abc_hint_foreground_material_light = 2131034766;
			
			// aapt resource value: 0x7f05028f
			public static int abc_primary_text_disable_only_material_dark = 2131034767;
			
			// aapt resource value: 0x7f050290
			public static int abc_primary_text_disable_only_material_light = 2131034768;
			
			// aapt resource value: 0x7f050291
			public static int abc_primary_text_material_dark = 2131034769;
			
			// aapt resource value: 0x7f050292
			public static int abc_primary_text_material_light = 2131034770;
			
			// aapt resource value: 0x7f050293
			public static int abc_search_url_text = 2131034771;
			
			// aapt resource value: 0x7f050294
			public static int abc_search_url_text_normal = 2131034772;
			
			// aapt resource value: 0x7f050295
			public static int abc_search_url_text_pressed = 2131034773;
			
			// aapt resource value: 0x7f050296
			public static int abc_search_url_text_selected = 2131034774;
			
			// aapt resource value: 0x7f050297
			public static int abc_secondary_text_material_dark = 2131034775;
			
			// aapt resource value: 0x7f050298
			public static int abc_secondary_text_material_light = 2131034776;
			
			// aapt resource value: 0x7f050299
			public static int abc_tint_btn_checkable = 2131034777;
			
			// aapt resource value: 0x7f05029a
			public static int abc_tint_default = 2131034778;
			
			// aapt resource value: 0x7f05029b
			public static int abc_tint_edittext = 2131034779;
			
			// aapt resource value: 0x7f05029c
			public static int abc_tint_seek_thumb = 2131034780;
			
			// aapt resource value: 0x7f05029d
			public static int abc_tint_spinner = 2131034781;
			
			// aapt resource value: 0x7f05029e
			public static int abc_tint_switch_track = 2131034782;
			
			// aapt resource value: 0x7f050000
			public static int AboutVersionLabel = 2131034112;
			
			// aapt resource value: 0x7f05029f
			public static int accent_material_dark = 2131034783;
			
			// aapt resource value: 0x7f0502a0
			public static int accent_material_light = 2131034784;
			
			// aapt resource value: 0x7f050001
			public static int AddNewPayMethodItemBackground = 2131034113;
			
			// aapt resource value: 0x7f050002
			public static int AddNewPayMethodItemFrame = 2131034114;
			
			// aapt resource value: 0x7f050003
			public static int AddNewPayMethodItemLabel = 2131034115;
			
			// aapt resource value: 0x7f050004
			public static int AnalogClockBackground = 2131034116;
			
			// aapt resource value: 0x7f050005
			public static int AnalogClockBorder = 2131034117;
			
			// aapt resource value: 0x7f050006
			public static int AnalogClockFirstTwoMinutes = 2131034118;
			
			// aapt resource value: 0x7f050007
			public static int AnalogClockHour = 2131034119;
			
			// aapt resource value: 0x7f050008
			public static int AnalogClockHourTicker = 2131034120;
			
			// aapt resource value: 0x7f050009
			public static int AnalogClockMidCircle = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public static int AnalogClockMinute = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public static int AnalogClockMinuteTicker = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public static int AnalogClockSecondTicker = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public static int AndroidAccent = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public static int AndroidPrimary = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public static int AndroidPrimaryDark = 2131034127;
			
			// aapt resource value: 0x7f0502a1
			public static int androidx_core_ripple_material_light = 2131034785;
			
			// aapt resource value: 0x7f0502a2
			public static int androidx_core_secondary_text_default_material_light = 2131034786;
			
			// aapt resource value: 0x7f050010
			public static int AskPermissionCloseButtonContent = 2131034128;
			
			// aapt resource value: 0x7f050011
			public static int AskPermissionDenyButtonContent = 2131034129;
			
			// aapt resource value: 0x7f050012
			public static int AskPermissionDescription = 2131034130;
			
			// aapt resource value: 0x7f050013
			public static int AskPermissionHeader = 2131034131;
			
			// aapt resource value: 0x7f050014
			public static int BackgroundDefault = 2131034132;
			
			// aapt resource value: 0x7f050015
			public static int BackgroundLoading = 2131034133;
			
			// aapt resource value: 0x7f0502a3
			public static int background_floating_material_dark = 2131034787;
			
			// aapt resource value: 0x7f0502a4
			public static int background_floating_material_light = 2131034788;
			
			// aapt resource value: 0x7f0502a5
			public static int background_material_dark = 2131034789;
			
			// aapt resource value: 0x7f0502a6
			public static int background_material_light = 2131034790;
			
			// aapt resource value: 0x7f0502a7
			public static int bright_foreground_disabled_material_dark = 2131034791;
			
			// aapt resource value: 0x7f0502a8
			public static int bright_foreground_disabled_material_light = 2131034792;
			
			// aapt resource value: 0x7f0502a9
			public static int bright_foreground_inverse_material_dark = 2131034793;
			
			// aapt resource value: 0x7f0502aa
			public static int bright_foreground_inverse_material_light = 2131034794;
			
			// aapt resource value: 0x7f0502ab
			public static int bright_foreground_material_dark = 2131034795;
			
			// aapt resource value: 0x7f0502ac
			public static int bright_foreground_material_light = 2131034796;
			
			// aapt resource value: 0x7f0502ad
			public static int browser_actions_bg_grey = 2131034797;
			
			// aapt resource value: 0x7f0502ae
			public static int browser_actions_divider_color = 2131034798;
			
			// aapt resource value: 0x7f0502af
			public static int browser_actions_text_color = 2131034799;
			
			// aapt resource value: 0x7f0502b0
			public static int browser_actions_title_color = 2131034800;
			
			// aapt resource value: 0x7f050016
			public static int ButtonAddToCartBackground = 2131034134;
			
			// aapt resource value: 0x7f050017
			public static int ButtonAddToCartBorder = 2131034135;
			
			// aapt resource value: 0x7f050018
			public static int ButtonAddToCartContent = 2131034136;
			
			// aapt resource value: 0x7f050019
			public static int ButtonAddToCartDisabledBackground = 2131034137;
			
			// aapt resource value: 0x7f05001a
			public static int ButtonAddToCartDisabledBorder = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public static int ButtonAddToCartDisabledContent = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public static int ButtonAddToCartRelationalBackground = 2131034140;
			
			// aapt resource value: 0x7f05001d
			public static int ButtonAddToCartRelationalBorder = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public static int ButtonAddToCartRelationalContent = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public static int ButtonAddToCartRelationalDisabledBackground = 2131034143;
			
			// aapt resource value: 0x7f050020
			public static int ButtonAddToCartRelationalDisabledBorder = 2131034144;
			
			// aapt resource value: 0x7f050021
			public static int ButtonAddToCartRelationalDisabledContent = 2131034145;
			
			// aapt resource value: 0x7f050022
			public static int ButtonBuyActionBackground = 2131034146;
			
			// aapt resource value: 0x7f050023
			public static int ButtonBuyActionBorder = 2131034147;
			
			// aapt resource value: 0x7f050024
			public static int ButtonBuyActionContent = 2131034148;
			
			// aapt resource value: 0x7f050025
			public static int ButtonBuyActionDisabledBackground = 2131034149;
			
			// aapt resource value: 0x7f050026
			public static int ButtonBuyActionDisabledBorder = 2131034150;
			
			// aapt resource value: 0x7f050027
			public static int ButtonBuyActionDisabledContent = 2131034151;
			
			// aapt resource value: 0x7f050028
			public static int ButtonCancelBackground = 2131034152;
			
			// aapt resource value: 0x7f050029
			public static int ButtonCancelBorder = 2131034153;
			
			// aapt resource value: 0x7f05002a
			public static int ButtonCancelContent = 2131034154;
			
			// aapt resource value: 0x7f05002b
			public static int ButtonDefaultBackground = 2131034155;
			
			// aapt resource value: 0x7f05002c
			public static int ButtonDefaultBorder = 2131034156;
			
			// aapt resource value: 0x7f05002d
			public static int ButtonDefaultContent = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public static int ButtonDefaultDisabledBackground = 2131034158;
			
			// aapt resource value: 0x7f05002f
			public static int ButtonDefaultDisabledBorder = 2131034159;
			
			// aapt resource value: 0x7f050030
			public static int ButtonDefaultDisabledContent = 2131034160;
			
			// aapt resource value: 0x7f050031
			public static int ButtonDestructiveBackground = 2131034161;
			
			// aapt resource value: 0x7f050032
			public static int ButtonDestructiveBorder = 2131034162;
			
			// aapt resource value: 0x7f050033
			public static int ButtonDestructiveContent = 2131034163;
			
			// aapt resource value: 0x7f050034
			public static int ButtonItemBackground = 2131034164;
			
			// aapt resource value: 0x7f050035
			public static int ButtonItemDetail = 2131034165;
			
			// aapt resource value: 0x7f050036
			public static int ButtonItemDivider = 2131034166;
			
			// aapt resource value: 0x7f050037
			public static int ButtonItemElevation = 2131034167;
			
			// aapt resource value: 0x7f050038
			public static int ButtonItemHeader = 2131034168;
			
			// aapt resource value: 0x7f050039
			public static int ButtonItemTitleImage = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public static int ButtonLoginBackground = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public static int ButtonLoginBorder = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public static int ButtonLoginContent = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public static int ButtonMyAppAccountActionBackground = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public static int ButtonMyAppAccountActionBorder = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public static int ButtonMyAppAccountActionContent = 2131034175;
			
			// aapt resource value: 0x7f050040
			public static int ButtonMyAppActionBackground = 2131034176;
			
			// aapt resource value: 0x7f050041
			public static int ButtonMyAppActionBorder = 2131034177;
			
			// aapt resource value: 0x7f050042
			public static int ButtonMyAppActionContent = 2131034178;
			
			// aapt resource value: 0x7f050043
			public static int ButtonNextPreviousConnectionsBackground = 2131034179;
			
			// aapt resource value: 0x7f050044
			public static int ButtonNextPreviousConnectionsBorder = 2131034180;
			
			// aapt resource value: 0x7f050045
			public static int ButtonNextPreviousConnectionsContent = 2131034181;
			
			// aapt resource value: 0x7f050046
			public static int ButtonRegisterBackground = 2131034182;
			
			// aapt resource value: 0x7f050047
			public static int ButtonRegisterBorder = 2131034183;
			
			// aapt resource value: 0x7f050048
			public static int ButtonRegisterContent = 2131034184;
			
			// aapt resource value: 0x7f050049
			public static int ButtonSecondActionBackground = 2131034185;
			
			// aapt resource value: 0x7f05004a
			public static int ButtonSecondActionBorder = 2131034186;
			
			// aapt resource value: 0x7f05004b
			public static int ButtonSecondActionContent = 2131034187;
			
			// aapt resource value: 0x7f05004c
			public static int ButtonThirdActionBackground = 2131034188;
			
			// aapt resource value: 0x7f05004d
			public static int ButtonThirdActionBorder = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public static int ButtonThirdActionContent = 2131034190;
			
			// aapt resource value: 0x7f0502b1
			public static int button_material_dark = 2131034801;
			
			// aapt resource value: 0x7f0502b2
			public static int button_material_light = 2131034802;
			
			// aapt resource value: 0x7f0502b3
			public static int cardview_dark_background = 2131034803;
			
			// aapt resource value: 0x7f0502b4
			public static int cardview_light_background = 2131034804;
			
			// aapt resource value: 0x7f0502b5
			public static int cardview_shadow_end_color = 2131034805;
			
			// aapt resource value: 0x7f0502b6
			public static int cardview_shadow_start_color = 2131034806;
			
			// aapt resource value: 0x7f050057
			public static int CheckoutDefaultButtonBackground = 2131034199;
			
			// aapt resource value: 0x7f050058
			public static int CheckoutDefaultButtonTitle = 2131034200;
			
			// aapt resource value: 0x7f05004f
			public static int CheckOutOverviewDetail = 2131034191;
			
			// aapt resource value: 0x7f050050
			public static int CheckOutOverviewDetailBackground = 2131034192;
			
			// aapt resource value: 0x7f050051
			public static int CheckOutReviewBackground = 2131034193;
			
			// aapt resource value: 0x7f050052
			public static int CheckOutReviewBuyButtonBottomLabel = 2131034194;
			
			// aapt resource value: 0x7f050053
			public static int CheckOutReviewDetail = 2131034195;
			
			// aapt resource value: 0x7f050054
			public static int CheckOutReviewDivider = 2131034196;
			
			// aapt resource value: 0x7f050055
			public static int CheckOutReviewHeader = 2131034197;
			
			// aapt resource value: 0x7f050056
			public static int CheckOutReviewNameInfo = 2131034198;
			
			// aapt resource value: 0x7f050059
			public static int CheckoutSecondDefaultButtonBackground = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public static int CheckoutSecondDefaultButtonTitle = 2131034202;
			
			// aapt resource value: 0x7f05005b
			public static int ClosableListItemBackground = 2131034203;
			
			// aapt resource value: 0x7f05005c
			public static int ClosableListItemInfoImageClosed = 2131034204;
			
			// aapt resource value: 0x7f05005d
			public static int ClosableListItemInfoImageOpened = 2131034205;
			
			// aapt resource value: 0x7f05005e
			public static int ClosableListItemTextClosed = 2131034206;
			
			// aapt resource value: 0x7f05005f
			public static int ClosableListItemTextOpened = 2131034207;
			
			// aapt resource value: 0x7f050060
			public static int ClosableListItemTitleImageClosed = 2131034208;
			
			// aapt resource value: 0x7f050061
			public static int ClosableListItemTitleImageOpened = 2131034209;
			
			// aapt resource value: 0x7f050062
			public static int CommandProgressBackgroundBlurred = 2131034210;
			
			// aapt resource value: 0x7f0502b7
			public static int common_google_signin_btn_text_dark = 2131034807;
			
			// aapt resource value: 0x7f0502b8
			public static int common_google_signin_btn_text_dark_default = 2131034808;
			
			// aapt resource value: 0x7f0502b9
			public static int common_google_signin_btn_text_dark_disabled = 2131034809;
			
			// aapt resource value: 0x7f0502ba
			public static int common_google_signin_btn_text_dark_focused = 2131034810;
			
			// aapt resource value: 0x7f0502bb
			public static int common_google_signin_btn_text_dark_pressed = 2131034811;
			
			// aapt resource value: 0x7f0502bc
			public static int common_google_signin_btn_text_light = 2131034812;
			
			// aapt resource value: 0x7f0502bd
			public static int common_google_signin_btn_text_light_default = 2131034813;
			
			// aapt resource value: 0x7f0502be
			public static int common_google_signin_btn_text_light_disabled = 2131034814;
			
			// aapt resource value: 0x7f0502bf
			public static int common_google_signin_btn_text_light_focused = 2131034815;
			
			// aapt resource value: 0x7f0502c0
			public static int common_google_signin_btn_text_light_pressed = 2131034816;
			
			// aapt resource value: 0x7f0502c1
			public static int common_google_signin_btn_tint = 2131034817;
			
			// aapt resource value: 0x7f050063
			public static int ConnectionModelAmountOfChanges = 2131034211;
			
			// aapt resource value: 0x7f050064
			public static int ConnectionModelArrivalTime = 2131034212;
			
			// aapt resource value: 0x7f050065
			public static int ConnectionModelBackground = 2131034213;
			
			// aapt resource value: 0x7f050066
			public static int ConnectionModelBuyTickets = 2131034214;
			
			// aapt resource value: 0x7f050067
			public static int ConnectionModelDepartureTime = 2131034215;
			
			// aapt resource value: 0x7f050068
			public static int ConnectionModelDivider = 2131034216;
			
			// aapt resource value: 0x7f050069
			public static int ConnectionModelDuration = 2131034217;
			
			// aapt resource value: 0x7f05006a
			public static int ConnectionModelInformation = 2131034218;
			
			// aapt resource value: 0x7f05006b
			public static int ConnectionModelLoading = 2131034219;
			
			// aapt resource value: 0x7f05006c
			public static int ConnectionModelShadow = 2131034220;
			
			// aapt resource value: 0x7f05006d
			public static int ConnectionNoTicketsAvailable = 2131034221;
			
			// aapt resource value: 0x7f05006f
			public static int ConnectionsBackground = 2131034223;
			
			// aapt resource value: 0x7f050070
			public static int ConnectionsDivider = 2131034224;
			
			// aapt resource value: 0x7f050071
			public static int ConnectionsInfoBackground = 2131034225;
			
			// aapt resource value: 0x7f050072
			public static int ConnectionsSections = 2131034226;
			
			// aapt resource value: 0x7f050073
			public static int ConnectionsText = 2131034227;
			
			// aapt resource value: 0x7f050074
			public static int ConnectionsTextInfo = 2131034228;
			
			// aapt resource value: 0x7f050075
			public static int ConnectionsTypedLocationImage = 2131034229;
			
			// aapt resource value: 0x7f05006e
			public static int ConnectionTicketsAvailable = 2131034222;
			
			// aapt resource value: 0x7f050076
			public static int ContentPrimary = 2131034230;
			
			// aapt resource value: 0x7f050077
			public static int ContentSecondary = 2131034231;
			
			// aapt resource value: 0x7f050078
			public static int ContentTertiary = 2131034232;
			
			// aapt resource value: 0x7f050079
			public static int CustomActionSheetBackground = 2131034233;
			
			// aapt resource value: 0x7f05007a
			public static int CustomActionSheetBackgroundBlurred = 2131034234;
			
			// aapt resource value: 0x7f05007b
			public static int CustomActionSheetDetail = 2131034235;
			
			// aapt resource value: 0x7f05007c
			public static int CustomActionSheetDivider = 2131034236;
			
			// aapt resource value: 0x7f05007d
			public static int CustomActionSheetHeader = 2131034237;
			
			// aapt resource value: 0x7f05007e
			public static int CustomAlertActionBackground = 2131034238;
			
			// aapt resource value: 0x7f05007f
			public static int CustomAlertActionContent = 2131034239;
			
			// aapt resource value: 0x7f050080
			public static int CustomAlertActionDivider = 2131034240;
			
			// aapt resource value: 0x7f050081
			public static int CustomerNotificationBackground = 2131034241;
			
			// aapt resource value: 0x7f050082
			public static int CustomerNotificationButtonDivider = 2131034242;
			
			// aapt resource value: 0x7f050083
			public static int CustomerNotificationButtonNegativeBackground = 2131034243;
			
			// aapt resource value: 0x7f050084
			public static int CustomerNotificationButtonNegativeContent = 2131034244;
			
			// aapt resource value: 0x7f050085
			public static int CustomerNotificationButtonPositiveBackground = 2131034245;
			
			// aapt resource value: 0x7f050086
			public static int CustomerNotificationButtonPositiveContent = 2131034246;
			
			// aapt resource value: 0x7f050087
			public static int CustomerNotificationMessage = 2131034247;
			
			// aapt resource value: 0x7f050088
			public static int CustomerNotificationTitle = 2131034248;
			
			// aapt resource value: 0x7f050089
			public static int DateAndTimePickerBackground = 2131034249;
			
			// aapt resource value: 0x7f05008a
			public static int DateAndTimePickerBackgroundBlurred = 2131034250;
			
			// aapt resource value: 0x7f05008b
			public static int DateAndTimePickerContent = 2131034251;
			
			// aapt resource value: 0x7f05008c
			public static int DayOfWeekMultipleChoiceItemTitle = 2131034252;
			
			// aapt resource value: 0x7f05008d
			public static int DescriptionMenuItemBackground = 2131034253;
			
			// aapt resource value: 0x7f05008e
			public static int DescriptionMenuItemSubtitle = 2131034254;
			
			// aapt resource value: 0x7f05008f
			public static int DescriptionMenuItemTitle = 2131034255;
			
			// aapt resource value: 0x7f0502c2
			public static int design_bottom_navigation_shadow_color = 2131034818;
			
			// aapt resource value: 0x7f0502c3
			public static int design_box_stroke_color = 2131034819;
			
			// aapt resource value: 0x7f0502c4
			public static int design_dark_default_color_background = 2131034820;
			
			// aapt resource value: 0x7f0502c5
			public static int design_dark_default_color_error = 2131034821;
			
			// aapt resource value: 0x7f0502c6
			public static int design_dark_default_color_on_background = 2131034822;
			
			// aapt resource value: 0x7f0502c7
			public static int design_dark_default_color_on_error = 2131034823;
			
			// aapt resource value: 0x7f0502c8
			public static int design_dark_default_color_on_primary = 2131034824;
			
			// aapt resource value: 0x7f0502c9
			public static int design_dark_default_color_on_secondary = 2131034825;
			
			// aapt resource value: 0x7f0502ca
			public static int design_dark_default_color_on_surface = 2131034826;
			
			// aapt resource value: 0x7f0502cb
			public static int design_dark_default_color_primary = 2131034827;
			
			// aapt resource value: 0x7f0502cc
			public static int design_dark_default_color_primary_dark = 2131034828;
			
			// aapt resource value: 0x7f0502cd
			public static int design_dark_default_color_primary_variant = 2131034829;
			
			// aapt resource value: 0x7f0502ce
			public static int design_dark_default_color_secondary = 2131034830;
			
			// aapt resource value: 0x7f0502cf
			public static int design_dark_default_color_secondary_variant = 2131034831;
			
			// aapt resource value: 0x7f0502d0
			public static int design_dark_default_color_surface = 2131034832;
			
			// aapt resource value: 0x7f0502d1
			public static int design_default_color_background = 2131034833;
			
			// aapt resource value: 0x7f0502d2
			public static int design_default_color_error = 2131034834;
			
			// aapt resource value: 0x7f0502d3
			public static int design_default_color_on_background = 2131034835;
			
			// aapt resource value: 0x7f0502d4
			public static int design_default_color_on_error = 2131034836;
			
			// aapt resource value: 0x7f0502d5
			public static int design_default_color_on_primary = 2131034837;
			
			// aapt resource value: 0x7f0502d6
			public static int design_default_color_on_secondary = 2131034838;
			
			// aapt resource value: 0x7f0502d7
			public static int design_default_color_on_surface = 2131034839;
			
			// aapt resource value: 0x7f0502d8
			public static int design_default_color_primary = 2131034840;
			
			// aapt resource value: 0x7f0502d9
			public static int design_default_color_primary_dark = 2131034841;
			
			// aapt resource value: 0x7f0502da
			public static int design_default_color_primary_variant = 2131034842;
			
			// aapt resource value: 0x7f0502db
			public static int design_default_color_secondary = 2131034843;
			
			// aapt resource value: 0x7f0502dc
			public static int design_default_color_secondary_variant = 2131034844;
			
			// aapt resource value: 0x7f0502dd
			public static int design_default_color_surface = 2131034845;
			
			// aapt resource value: 0x7f0502de
			public static int design_error = 2131034846;
			
			// aapt resource value: 0x7f0502df
			public static int design_fab_shadow_end_color = 2131034847;
			
			// aapt resource value: 0x7f0502e0
			public static int design_fab_shadow_mid_color = 2131034848;
			
			// aapt resource value: 0x7f0502e1
			public static int design_fab_shadow_start_color = 2131034849;
			
			// aapt resource value: 0x7f0502e2
			public static int design_fab_stroke_end_inner_color = 2131034850;
			
			// aapt resource value: 0x7f0502e3
			public static int design_fab_stroke_end_outer_color = 2131034851;
			
			// aapt resource value: 0x7f0502e4
			public static int design_fab_stroke_top_inner_color = 2131034852;
			
			// aapt resource value: 0x7f0502e5
			public static int design_fab_stroke_top_outer_color = 2131034853;
			
			// aapt resource value: 0x7f0502e6
			public static int design_icon_tint = 2131034854;
			
			// aapt resource value: 0x7f0502e7
			public static int design_snackbar_background_color = 2131034855;
			
			// aapt resource value: 0x7f050090
			public static int DialogTemplateBackground = 2131034256;
			
			// aapt resource value: 0x7f050091
			public static int DialogTemplateBackgroundBlurred = 2131034257;
			
			// aapt resource value: 0x7f050092
			public static int DialogTemplateDetail = 2131034258;
			
			// aapt resource value: 0x7f050093
			public static int DialogTemplateDivider = 2131034259;
			
			// aapt resource value: 0x7f050094
			public static int DialogTemplateHeader = 2131034260;
			
			// aapt resource value: 0x7f050095
			public static int DialogTemplateLabelsBackground = 2131034261;
			
			// aapt resource value: 0x7f050096
			public static int DialogTemplatePlaceholderBackground = 2131034262;
			
			// aapt resource value: 0x7f0502e8
			public static int dim_foreground_disabled_material_dark = 2131034856;
			
			// aapt resource value: 0x7f0502e9
			public static int dim_foreground_disabled_material_light = 2131034857;
			
			// aapt resource value: 0x7f0502ea
			public static int dim_foreground_material_dark = 2131034858;
			
			// aapt resource value: 0x7f0502eb
			public static int dim_foreground_material_light = 2131034859;
			
			// aapt resource value: 0x7f050097
			public static int DropDownItemBackground = 2131034263;
			
			// aapt resource value: 0x7f050098
			public static int DropDownItemText = 2131034264;
			
			// aapt resource value: 0x7f050099
			public static int EnquiryConnectionDetailBackground = 2131034265;
			
			// aapt resource value: 0x7f05009a
			public static int EnquiryConnectionDetailDivider = 2131034266;
			
			// aapt resource value: 0x7f05009b
			public static int EnquiryConnectionDetailIndicatorImage = 2131034267;
			
			// aapt resource value: 0x7f05009c
			public static int EnquiryConnectionDetailLabels = 2131034268;
			
			// aapt resource value: 0x7f05009d
			public static int EnquiryConnectionDetailModeOfTransportImage = 2131034269;
			
			// aapt resource value: 0x7f05009e
			public static int EnquiryConnectionDetailShadow = 2131034270;
			
			// aapt resource value: 0x7f05009f
			public static int EnquiryConnectionsSectionModelBackground = 2131034271;
			
			// aapt resource value: 0x7f0500a0
			public static int EnquiryConnectionsSectionModelLine = 2131034272;
			
			// aapt resource value: 0x7f0500a1
			public static int EnquiryConnectionsSectionModelModeOfTransportImage = 2131034273;
			
			// aapt resource value: 0x7f0500a2
			public static int EnquiryConnectionsSectionModelModeOfTransportIndicator = 2131034274;
			
			// aapt resource value: 0x7f0500a3
			public static int EnquiryConnectionsSectionModelModeOfTransportLabel = 2131034275;
			
			// aapt resource value: 0x7f0500a4
			public static int EnquiryConnectionsSectionModelTravelPointLine = 2131034276;
			
			// aapt resource value: 0x7f0500a5
			public static int EnquiryConnectionsSectionModelTravelPointTime = 2131034277;
			
			// aapt resource value: 0x7f0500a6
			public static int EnquiryConnectionsSectionModelTravelPointTrack = 2131034278;
			
			// aapt resource value: 0x7f0500a7
			public static int EnquiryConnectionsSectionModelTravelPointTravelPoint = 2131034279;
			
			// aapt resource value: 0x7f0500a8
			public static int EnquiryFavouriteImageActive = 2131034280;
			
			// aapt resource value: 0x7f0500a9
			public static int EnquiryFavouriteImageInactive = 2131034281;
			
			// aapt resource value: 0x7f0500aa
			public static int EnquiryFilterAndTimeBackground = 2131034282;
			
			// aapt resource value: 0x7f0500ab
			public static int EnquiryLastSearches = 2131034283;
			
			// aapt resource value: 0x7f0500ac
			public static int EnquiryMapMarker = 2131034284;
			
			// aapt resource value: 0x7f0500ad
			public static int EnquiryMapMarkerSelected = 2131034285;
			
			// aapt resource value: 0x7f0500ae
			public static int EnquiryMapSearchBackground = 2131034286;
			
			// aapt resource value: 0x7f0500af
			public static int EnquiryMapSearchDivider = 2131034287;
			
			// aapt resource value: 0x7f0500b0
			public static int EnquiryMapSearchName = 2131034288;
			
			// aapt resource value: 0x7f0500b1
			public static int EnquiryMapSearchNoStationsText = 2131034289;
			
			// aapt resource value: 0x7f0500b2
			public static int EnquiryMapSearchNoStationsTextBackground = 2131034290;
			
			// aapt resource value: 0x7f0500b3
			public static int EnquiryMapSearchShadow = 2131034291;
			
			// aapt resource value: 0x7f0500b4
			public static int EnquiryMapSelectedStation = 2131034292;
			
			// aapt resource value: 0x7f0500b5
			public static int EnquirySearchBackground = 2131034293;
			
			// aapt resource value: 0x7f0500b6
			public static int EnquirySearchButtonBackground = 2131034294;
			
			// aapt resource value: 0x7f0500b7
			public static int EnquirySearchButtonLabel = 2131034295;
			
			// aapt resource value: 0x7f0500b8
			public static int EnquirySearchDivider = 2131034296;
			
			// aapt resource value: 0x7f0500b9
			public static int EnquirySearchFilterImage = 2131034297;
			
			// aapt resource value: 0x7f0500ba
			public static int EnquirySearchImages = 2131034298;
			
			// aapt resource value: 0x7f0500bb
			public static int EnquirySearchLabel = 2131034299;
			
			// aapt resource value: 0x7f0500bc
			public static int EnquirySearchShadow = 2131034300;
			
			// aapt resource value: 0x7f0500bd
			public static int EnquirySearchTimeImage = 2131034301;
			
			// aapt resource value: 0x7f0500be
			public static int EnquirySearchUserInputBackground = 2131034302;
			
			// aapt resource value: 0x7f0500bf
			public static int EnquirySearchUserInputLocationImage = 2131034303;
			
			// aapt resource value: 0x7f0500c0
			public static int EnquirySearchUserInputSwapImage = 2131034304;
			
			// aapt resource value: 0x7f0500c1
			public static int EnquiryStationEventModelBackground = 2131034305;
			
			// aapt resource value: 0x7f0500c2
			public static int EnquiryStationEventModelDiscrepancyNegative = 2131034306;
			
			// aapt resource value: 0x7f0500c3
			public static int EnquiryStationEventModelDiscrepancyPositive = 2131034307;
			
			// aapt resource value: 0x7f0500c4
			public static int EnquiryStationEventModelDivider = 2131034308;
			
			// aapt resource value: 0x7f0500c5
			public static int EnquiryStationEventModelIndicator = 2131034309;
			
			// aapt resource value: 0x7f0500c6
			public static int EnquiryStationEventModelLine = 2131034310;
			
			// aapt resource value: 0x7f0500c7
			public static int EnquiryStationEventModelLineLabel = 2131034311;
			
			// aapt resource value: 0x7f0500c8
			public static int EnquiryStationEventModelMoTImage = 2131034312;
			
			// aapt resource value: 0x7f0500c9
			public static int EnquiryStationEventModelShadow = 2131034313;
			
			// aapt resource value: 0x7f0500ca
			public static int EnquiryStationEventModelText = 2131034314;
			
			// aapt resource value: 0x7f0500cb
			public static int EnquiryStationModelConnectionsBackground = 2131034315;
			
			// aapt resource value: 0x7f0500cc
			public static int EnquiryStationModelConnectionsStation = 2131034316;
			
			// aapt resource value: 0x7f0500cd
			public static int EnquiryStationModelConnectionsTime = 2131034317;
			
			// aapt resource value: 0x7f0500ce
			public static int EnquiryStationModelStationMonitorStation = 2131034318;
			
			// aapt resource value: 0x7f0500cf
			public static int EnquiryStationModelStationMonitorTime = 2131034319;
			
			// aapt resource value: 0x7f0500d0
			public static int EnquiryStationModelStationMonitorTrack = 2131034320;
			
			// aapt resource value: 0x7f0500d1
			public static int EnquiryStopType = 2131034321;
			
			// aapt resource value: 0x7f0500d2
			public static int EnquiryTicketShopDivider = 2131034322;
			
			// aapt resource value: 0x7f0500d3
			public static int EnquiryTicketShopText = 2131034323;
			
			// aapt resource value: 0x7f0500d4
			public static int EnquiryTicketShopTypedImage = 2131034324;
			
			// aapt resource value: 0x7f0500d5
			public static int EnquiryTime = 2131034325;
			
			// aapt resource value: 0x7f0500d6
			public static int EnquiryTransitionTimeLabel = 2131034326;
			
			// aapt resource value: 0x7f0500d7
			public static int EnquiryTransitionTimeLine = 2131034327;
			
			// aapt resource value: 0x7f0500d8
			public static int EnquiryTravelInformationsBackground = 2131034328;
			
			// aapt resource value: 0x7f0500d9
			public static int EnquiryTravelInformationsDivider = 2131034329;
			
			// aapt resource value: 0x7f0500da
			public static int EnquiryTravelInformationsTravelDate = 2131034330;
			
			// aapt resource value: 0x7f0500db
			public static int EnquiryTravelInformationsTypedImage = 2131034331;
			
			// aapt resource value: 0x7f0502ec
			public static int error_color_material_dark = 2131034860;
			
			// aapt resource value: 0x7f0502ed
			public static int error_color_material_light = 2131034861;
			
			// aapt resource value: 0x7f0500dc
			public static int FavoriteTicketBackground = 2131034332;
			
			// aapt resource value: 0x7f0500dd
			public static int FavoriteTicketDescription = 2131034333;
			
			// aapt resource value: 0x7f0500de
			public static int FavoriteTicketHoldingBackground = 2131034334;
			
			// aapt resource value: 0x7f0500df
			public static int FavoriteTicketHoldingShadow = 2131034335;
			
			// aapt resource value: 0x7f0500e0
			public static int FavoriteTicketIndicator = 2131034336;
			
			// aapt resource value: 0x7f0500e1
			public static int FavoriteTicketName = 2131034337;
			
			// aapt resource value: 0x7f0500e2
			public static int FavoriteTicketValue = 2131034338;
			
			// aapt resource value: 0x7f0500e3
			public static int FingerprintBackground = 2131034339;
			
			// aapt resource value: 0x7f0500e4
			public static int FingerprintBackgroundBlurred = 2131034340;
			
			// aapt resource value: 0x7f0500e5
			public static int FingerprintInfo = 2131034341;
			
			// aapt resource value: 0x7f0500e6
			public static int FingerprintStatus = 2131034342;
			
			// aapt resource value: 0x7f0502ee
			public static int foreground_material_dark = 2131034862;
			
			// aapt resource value: 0x7f0502ef
			public static int foreground_material_light = 2131034863;
			
			// aapt resource value: 0x7f0500e7
			public static int HeaderItemBackground = 2131034343;
			
			// aapt resource value: 0x7f0500e8
			public static int HeaderItemDetail = 2131034344;
			
			// aapt resource value: 0x7f0500e9
			public static int HeaderItemDivider = 2131034345;
			
			// aapt resource value: 0x7f0500ea
			public static int HeaderItemEnquiryBackground = 2131034346;
			
			// aapt resource value: 0x7f0500eb
			public static int HeaderItemEnquiryHeader = 2131034347;
			
			// aapt resource value: 0x7f0500ec
			public static int HeaderItemHeader = 2131034348;
			
			// aapt resource value: 0x7f0500ed
			public static int HelpSupportDetail = 2131034349;
			
			// aapt resource value: 0x7f0500ee
			public static int HelpSupportDivider = 2131034350;
			
			// aapt resource value: 0x7f0500ef
			public static int HelpSupportFAQ = 2131034351;
			
			// aapt resource value: 0x7f0500f0
			public static int HelpSupportFooter = 2131034352;
			
			// aapt resource value: 0x7f0500f1
			public static int HelpSupportFooterDivider = 2131034353;
			
			// aapt resource value: 0x7f0500f2
			public static int HelpSupportHeader = 2131034354;
			
			// aapt resource value: 0x7f0502f0
			public static int highlighted_text_material_dark = 2131034864;
			
			// aapt resource value: 0x7f0502f1
			public static int highlighted_text_material_light = 2131034865;
			
			// aapt resource value: 0x7f0500f3
			public static int ImageDialogBackground = 2131034355;
			
			// aapt resource value: 0x7f0500f4
			public static int ImageDialogBackgroundBlurred = 2131034356;
			
			// aapt resource value: 0x7f0500f5
			public static int ImageDialogDetailText = 2131034357;
			
			// aapt resource value: 0x7f0500f6
			public static int ImageDialogDoNotShowAgainText = 2131034358;
			
			// aapt resource value: 0x7f0500f7
			public static int InfoDialogBackground = 2131034359;
			
			// aapt resource value: 0x7f0500f8
			public static int InfoDialogContent = 2131034360;
			
			// aapt resource value: 0x7f0500f9
			public static int InfoFAQItemBackground = 2131034361;
			
			// aapt resource value: 0x7f0500fa
			public static int InfoItemBackground = 2131034362;
			
			// aapt resource value: 0x7f0500fb
			public static int InfoItemDivider = 2131034363;
			
			// aapt resource value: 0x7f0500fc
			public static int InfoItemImageClosed = 2131034364;
			
			// aapt resource value: 0x7f0500fd
			public static int InfoItemImageOpened = 2131034365;
			
			// aapt resource value: 0x7f0500fe
			public static int InfoItemSubTitle = 2131034366;
			
			// aapt resource value: 0x7f0500ff
			public static int InfoItemSubTitleOpened = 2131034367;
			
			// aapt resource value: 0x7f050100
			public static int InfoItemTextViewContent = 2131034368;
			
			// aapt resource value: 0x7f050101
			public static int InfoItemTitle = 2131034369;
			
			// aapt resource value: 0x7f050102
			public static int InfoItemTitleOpened = 2131034370;
			
			// aapt resource value: 0x7f050103
			public static int LabelValueItemBackground = 2131034371;
			
			// aapt resource value: 0x7f050104
			public static int LabelValueItemDivider = 2131034372;
			
			// aapt resource value: 0x7f050105
			public static int LabelValueItemLabel = 2131034373;
			
			// aapt resource value: 0x7f050106
			public static int LabelValueItemValue = 2131034374;
			
			// aapt resource value: 0x7f050107
			public static int LegalBackground = 2131034375;
			
			// aapt resource value: 0x7f050108
			public static int LegalContent = 2131034376;
			
			// aapt resource value: 0x7f050109
			public static int LinkTextColor = 2131034377;
			
			// aapt resource value: 0x7f05010a
			public static int ListSelectionDialogBackground = 2131034378;
			
			// aapt resource value: 0x7f05010b
			public static int ListSelectionDialogDescription = 2131034379;
			
			// aapt resource value: 0x7f05010c
			public static int ListSelectionDialogDivider = 2131034380;
			
			// aapt resource value: 0x7f05010d
			public static int ListSelectionDialogFrameBackground = 2131034381;
			
			// aapt resource value: 0x7f05010e
			public static int ListSelectionItemBackground = 2131034382;
			
			// aapt resource value: 0x7f05010f
			public static int ListSelectionItemDropDownBackground = 2131034383;
			
			// aapt resource value: 0x7f050110
			public static int ListSelectionItemDropDownBorder = 2131034384;
			
			// aapt resource value: 0x7f050111
			public static int ListSelectionItemHelpImage = 2131034385;
			
			// aapt resource value: 0x7f050112
			public static int ListSelectionItemHint = 2131034386;
			
			// aapt resource value: 0x7f050113
			public static int ListSelectionItemTitle = 2131034387;
			
			// aapt resource value: 0x7f050114
			public static int ListSelectionLabel = 2131034388;
			
			// aapt resource value: 0x7f050115
			public static int ListSelectionParameterBackground = 2131034389;
			
			// aapt resource value: 0x7f050116
			public static int ListSelectionParameterDetailLeft = 2131034390;
			
			// aapt resource value: 0x7f050117
			public static int ListSelectionParameterDetailRight = 2131034391;
			
			// aapt resource value: 0x7f050118
			public static int ListSelectionParameterHeader = 2131034392;
			
			// aapt resource value: 0x7f050119
			public static int LoadingIndicatorItem = 2131034393;
			
			// aapt resource value: 0x7f05011a
			public static int LoadingIndicatorItemBackground = 2131034394;
			
			// aapt resource value: 0x7f05011b
			public static int LoadingIndicatorItemBackgroundConnections = 2131034395;
			
			// aapt resource value: 0x7f05011c
			public static int LoadingIndicatorItemBackgroundStations = 2131034396;
			
			// aapt resource value: 0x7f05011d
			public static int LoadingIndicatorItemBackgroundTariffPointSelectionSearch = 2131034397;
			
			// aapt resource value: 0x7f05011e
			public static int LoadingIndicatorItemBackgroundTicketHistory = 2131034398;
			
			// aapt resource value: 0x7f05011f
			public static int LoadingIndicatorItemBuyButton = 2131034399;
			
			// aapt resource value: 0x7f050120
			public static int LoadingIndicatorItemConnections = 2131034400;
			
			// aapt resource value: 0x7f050121
			public static int LoadingIndicatorItemStations = 2131034401;
			
			// aapt resource value: 0x7f050122
			public static int LoadingIndicatorItemTariffPointSelectionSearch = 2131034402;
			
			// aapt resource value: 0x7f050123
			public static int LoadingIndicatorItemTicketHistory = 2131034403;
			
			// aapt resource value: 0x7f050124
			public static int LoadingSpinnerBackground = 2131034404;
			
			// aapt resource value: 0x7f050125
			public static int LoadingSpinnerBackgroundBlurred = 2131034405;
			
			// aapt resource value: 0x7f050126
			public static int LoadingSpinnerContent = 2131034406;
			
			// aapt resource value: 0x7f0502f2
			public static int m3_appbar_overlay_color = 2131034866;
			
			// aapt resource value: 0x7f0502f3
			public static int m3_assist_chip_icon_tint_color = 2131034867;
			
			// aapt resource value: 0x7f0502f4
			public static int m3_assist_chip_stroke_color = 2131034868;
			
			// aapt resource value: 0x7f0502f5
			public static int m3_button_background_color_selector = 2131034869;
			
			// aapt resource value: 0x7f0502f6
			public static int m3_button_foreground_color_selector = 2131034870;
			
			// aapt resource value: 0x7f0502f7
			public static int m3_button_outline_color_selector = 2131034871;
			
			// aapt resource value: 0x7f0502f8
			public static int m3_button_ripple_color = 2131034872;
			
			// aapt resource value: 0x7f0502f9
			public static int m3_button_ripple_color_selector = 2131034873;
			
			// aapt resource value: 0x7f0502fa
			public static int m3_calendar_item_disabled_text = 2131034874;
			
			// aapt resource value: 0x7f0502fb
			public static int m3_calendar_item_stroke_color = 2131034875;
			
			// aapt resource value: 0x7f0502fc
			public static int m3_card_foreground_color = 2131034876;
			
			// aapt resource value: 0x7f0502fd
			public static int m3_card_ripple_color = 2131034877;
			
			// aapt resource value: 0x7f0502fe
			public static int m3_card_stroke_color = 2131034878;
			
			// aapt resource value: 0x7f0502ff
			public static int m3_checkbox_button_icon_tint = 2131034879;
			
			// aapt resource value: 0x7f050300
			public static int m3_checkbox_button_tint = 2131034880;
			
			// aapt resource value: 0x7f050301
			public static int m3_chip_assist_text_color = 2131034881;
			
			// aapt resource value: 0x7f050302
			public static int m3_chip_background_color = 2131034882;
			
			// aapt resource value: 0x7f050303
			public static int m3_chip_ripple_color = 2131034883;
			
			// aapt resource value: 0x7f050304
			public static int m3_chip_stroke_color = 2131034884;
			
			// aapt resource value: 0x7f050305
			public static int m3_chip_text_color = 2131034885;
			
			// aapt resource value: 0x7f050306
			public static int m3_dark_default_color_primary_text = 2131034886;
			
			// aapt resource value: 0x7f050307
			public static int m3_dark_default_color_secondary_text = 2131034887;
			
			// aapt resource value: 0x7f050308
			public static int m3_dark_highlighted_text = 2131034888;
			
			// aapt resource value: 0x7f050309
			public static int m3_dark_hint_foreground = 2131034889;
			
			// aapt resource value: 0x7f05030a
			public static int m3_dark_primary_text_disable_only = 2131034890;
			
			// aapt resource value: 0x7f05030b
			public static int m3_default_color_primary_text = 2131034891;
			
			// aapt resource value: 0x7f05030c
			public static int m3_default_color_secondary_text = 2131034892;
			
			// aapt resource value: 0x7f05030d
			public static int m3_dynamic_dark_default_color_primary_text = 2131034893;
			
			// aapt resource value: 0x7f05030e
			public static int m3_dynamic_dark_default_color_secondary_text = 2131034894;
			
			// aapt resource value: 0x7f05030f
			public static int m3_dynamic_dark_highlighted_text = 2131034895;
			
			// aapt resource value: 0x7f050310
			public static int m3_dynamic_dark_hint_foreground = 2131034896;
			
			// aapt resource value: 0x7f050311
			public static int m3_dynamic_dark_primary_text_disable_only = 2131034897;
			
			// aapt resource value: 0x7f050312
			public static int m3_dynamic_default_color_primary_text = 2131034898;
			
			// aapt resource value: 0x7f050313
			public static int m3_dynamic_default_color_secondary_text = 2131034899;
			
			// aapt resource value: 0x7f050314
			public static int m3_dynamic_highlighted_text = 2131034900;
			
			// aapt resource value: 0x7f050315
			public static int m3_dynamic_hint_foreground = 2131034901;
			
			// aapt resource value: 0x7f050316
			public static int m3_dynamic_primary_text_disable_only = 2131034902;
			
			// aapt resource value: 0x7f050317
			public static int m3_efab_ripple_color_selector = 2131034903;
			
			// aapt resource value: 0x7f050318
			public static int m3_elevated_chip_background_color = 2131034904;
			
			// aapt resource value: 0x7f050319
			public static int m3_fab_efab_background_color_selector = 2131034905;
			
			// aapt resource value: 0x7f05031a
			public static int m3_fab_efab_foreground_color_selector = 2131034906;
			
			// aapt resource value: 0x7f05031b
			public static int m3_fab_ripple_color_selector = 2131034907;
			
			// aapt resource value: 0x7f05031c
			public static int m3_filled_icon_button_container_color_selector = 2131034908;
			
			// aapt resource value: 0x7f05031d
			public static int m3_highlighted_text = 2131034909;
			
			// aapt resource value: 0x7f05031e
			public static int m3_hint_foreground = 2131034910;
			
			// aapt resource value: 0x7f05031f
			public static int m3_icon_button_icon_color_selector = 2131034911;
			
			// aapt resource value: 0x7f050320
			public static int m3_navigation_bar_item_with_indicator_icon_tint = 2131034912;
			
			// aapt resource value: 0x7f050321
			public static int m3_navigation_bar_item_with_indicator_label_tint = 2131034913;
			
			// aapt resource value: 0x7f050322
			public static int m3_navigation_bar_ripple_color_selector = 2131034914;
			
			// aapt resource value: 0x7f050323
			public static int m3_navigation_item_background_color = 2131034915;
			
			// aapt resource value: 0x7f050324
			public static int m3_navigation_item_icon_tint = 2131034916;
			
			// aapt resource value: 0x7f050325
			public static int m3_navigation_item_ripple_color = 2131034917;
			
			// aapt resource value: 0x7f050326
			public static int m3_navigation_item_text_color = 2131034918;
			
			// aapt resource value: 0x7f050327
			public static int m3_popupmenu_overlay_color = 2131034919;
			
			// aapt resource value: 0x7f050328
			public static int m3_primary_text_disable_only = 2131034920;
			
			// aapt resource value: 0x7f050329
			public static int m3_radiobutton_button_tint = 2131034921;
			
			// aapt resource value: 0x7f05032a
			public static int m3_radiobutton_ripple_tint = 2131034922;
			
			// aapt resource value: 0x7f05032b
			public static int m3_ref_palette_black = 2131034923;
			
			// aapt resource value: 0x7f05032c
			public static int m3_ref_palette_dynamic_neutral0 = 2131034924;
			
			// aapt resource value: 0x7f05032d
			public static int m3_ref_palette_dynamic_neutral10 = 2131034925;
			
			// aapt resource value: 0x7f05032e
			public static int m3_ref_palette_dynamic_neutral100 = 2131034926;
			
			// aapt resource value: 0x7f05032f
			public static int m3_ref_palette_dynamic_neutral20 = 2131034927;
			
			// aapt resource value: 0x7f050330
			public static int m3_ref_palette_dynamic_neutral30 = 2131034928;
			
			// aapt resource value: 0x7f050331
			public static int m3_ref_palette_dynamic_neutral40 = 2131034929;
			
			// aapt resource value: 0x7f050332
			public static int m3_ref_palette_dynamic_neutral50 = 2131034930;
			
			// aapt resource value: 0x7f050333
			public static int m3_ref_palette_dynamic_neutral60 = 2131034931;
			
			// aapt resource value: 0x7f050334
			public static int m3_ref_palette_dynamic_neutral70 = 2131034932;
			
			// aapt resource value: 0x7f050335
			public static int m3_ref_palette_dynamic_neutral80 = 2131034933;
			
			// aapt resource value: 0x7f050336
			public static int m3_ref_palette_dynamic_neutral90 = 2131034934;
			
			// aapt resource value: 0x7f050337
			public static int m3_ref_palette_dynamic_neutral95 = 2131034935;
			
			// aapt resource value: 0x7f050338
			public static int m3_ref_palette_dynamic_neutral99 = 2131034936;
			
			// aapt resource value: 0x7f050339
			public static int m3_ref_palette_dynamic_neutral_variant0 = 2131034937;
			
			// aapt resource value: 0x7f05033a
			public static int m3_ref_palette_dynamic_neutral_variant10 = 2131034938;
			
			// aapt resource value: 0x7f05033b
			public static int m3_ref_palette_dynamic_neutral_variant100 = 2131034939;
			
			// aapt resource value: 0x7f05033c
			public static int m3_ref_palette_dynamic_neutral_variant20 = 2131034940;
			
			// aapt resource value: 0x7f05033d
			public static int m3_ref_palette_dynamic_neutral_variant30 = 2131034941;
			
			// aapt resource value: 0x7f05033e
			public static int m3_ref_palette_dynamic_neutral_variant40 = 2131034942;
			
			// aapt resource value: 0x7f05033f
			public static int m3_ref_palette_dynamic_neutral_variant50 = 2131034943;
			
			// aapt resource value: 0x7f050340
			public static int m3_ref_palette_dynamic_neutral_variant60 = 2131034944;
			
			// aapt resource value: 0x7f050341
			public static int m3_ref_palette_dynamic_neutral_variant70 = 2131034945;
			
			// aapt resource value: 0x7f050342
			public static int m3_ref_palette_dynamic_neutral_variant80 = 2131034946;
			
			// aapt resource value: 0x7f050343
			public static int m3_ref_palette_dynamic_neutral_variant90 = 2131034947;
			
			// aapt resource value: 0x7f050344
			public static int m3_ref_palette_dynamic_neutral_variant95 = 2131034948;
			
			// aapt resource value: 0x7f050345
			public static int m3_ref_palette_dynamic_neutral_variant99 = 2131034949;
			
			// aapt resource value: 0x7f050346
			public static int m3_ref_palette_dynamic_primary0 = 2131034950;
			
			// aapt resource value: 0x7f050347
			public static int m3_ref_palette_dynamic_primary10 = 2131034951;
			
			// aapt resource value: 0x7f050348
			public static int m3_ref_palette_dynamic_primary100 = 2131034952;
			
			// aapt resource value: 0x7f050349
			public static int m3_ref_palette_dynamic_primary20 = 2131034953;
			
			// aapt resource value: 0x7f05034a
			public static int m3_ref_palette_dynamic_primary30 = 2131034954;
			
			// aapt resource value: 0x7f05034b
			public static int m3_ref_palette_dynamic_primary40 = 2131034955;
			
			// aapt resource value: 0x7f05034c
			public static int m3_ref_palette_dynamic_primary50 = 2131034956;
			
			// aapt resource value: 0x7f05034d
			public static int m3_ref_palette_dynamic_primary60 = 2131034957;
			
			// aapt resource value: 0x7f05034e
			public static int m3_ref_palette_dynamic_primary70 = 2131034958;
			
			// aapt resource value: 0x7f05034f
			public static int m3_ref_palette_dynamic_primary80 = 2131034959;
			
			// aapt resource value: 0x7f050350
			public static int m3_ref_palette_dynamic_primary90 = 2131034960;
			
			// aapt resource value: 0x7f050351
			public static int m3_ref_palette_dynamic_primary95 = 2131034961;
			
			// aapt resource value: 0x7f050352
			public static int m3_ref_palette_dynamic_primary99 = 2131034962;
			
			// aapt resource value: 0x7f050353
			public static int m3_ref_palette_dynamic_secondary0 = 2131034963;
			
			// aapt resource value: 0x7f050354
			public static int m3_ref_palette_dynamic_secondary10 = 2131034964;
			
			// aapt resource value: 0x7f050355
			public static int m3_ref_palette_dynamic_secondary100 = 2131034965;
			
			// aapt resource value: 0x7f050356
			public static int m3_ref_palette_dynamic_secondary20 = 2131034966;
			
			// aapt resource value: 0x7f050357
			public static int m3_ref_palette_dynamic_secondary30 = 2131034967;
			
			// aapt resource value: 0x7f050358
			public static int m3_ref_palette_dynamic_secondary40 = 2131034968;
			
			// aapt resource value: 0x7f050359
			public static int m3_ref_palette_dynamic_secondary50 = 2131034969;
			
			// aapt resource value: 0x7f05035a
			public static int m3_ref_palette_dynamic_secondary60 = 2131034970;
			
			// aapt resource value: 0x7f05035b
			public static int m3_ref_palette_dynamic_secondary70 = 2131034971;
			
			// aapt resource value: 0x7f05035c
			public static int m3_ref_palette_dynamic_secondary80 = 2131034972;
			
			// aapt resource value: 0x7f05035d
			public static int m3_ref_palette_dynamic_secondary90 = 2131034973;
			
			// aapt resource value: 0x7f05035e
			public static int m3_ref_palette_dynamic_secondary95 = 2131034974;
			
			// aapt resource value: 0x7f05035f
			public static int m3_ref_palette_dynamic_secondary99 = 2131034975;
			
			// aapt resource value: 0x7f050360
			public static int m3_ref_palette_dynamic_tertiary0 = 2131034976;
			
			// aapt resource value: 0x7f050361
			public static int m3_ref_palette_dynamic_tertiary10 = 2131034977;
			
			// aapt resource value: 0x7f050362
			public static int m3_ref_palette_dynamic_tertiary100 = 2131034978;
			
			// aapt resource value: 0x7f050363
			public static int m3_ref_palette_dynamic_tertiary20 = 2131034979;
			
			// aapt resource value: 0x7f050364
			public static int m3_ref_palette_dynamic_tertiary30 = 2131034980;
			
			// aapt resource value: 0x7f050365
			public static int m3_ref_palette_dynamic_tertiary40 = 2131034981;
			
			// aapt resource value: 0x7f050366
			public static int m3_ref_palette_dynamic_tertiary50 = 2131034982;
			
			// aapt resource value: 0x7f050367
			public static int m3_ref_palette_dynamic_tertiary60 = 2131034983;
			
			// aapt resource value: 0x7f050368
			public static int m3_ref_palette_dynamic_tertiary70 = 2131034984;
			
			// aapt resource value: 0x7f050369
			public static int m3_ref_palette_dynamic_tertiary80 = 2131034985;
			
			// aapt resource value: 0x7f05036a
			public static int m3_ref_palette_dynamic_tertiary90 = 2131034986;
			
			// aapt resource value: 0x7f05036b
			public static int m3_ref_palette_dynamic_tertiary95 = 2131034987;
			
			// aapt resource value: 0x7f05036c
			public static int m3_ref_palette_dynamic_tertiary99 = 2131034988;
			
			// aapt resource value: 0x7f05036d
			public static int m3_ref_palette_error0 = 2131034989;
			
			// aapt resource value: 0x7f05036e
			public static int m3_ref_palette_error10 = 2131034990;
			
			// aapt resource value: 0x7f05036f
			public static int m3_ref_palette_error100 = 2131034991;
			
			// aapt resource value: 0x7f050370
			public static int m3_ref_palette_error20 = 2131034992;
			
			// aapt resource value: 0x7f050371
			public static int m3_ref_palette_error30 = 2131034993;
			
			// aapt resource value: 0x7f050372
			public static int m3_ref_palette_error40 = 2131034994;
			
			// aapt resource value: 0x7f050373
			public static int m3_ref_palette_error50 = 2131034995;
			
			// aapt resource value: 0x7f050374
			public static int m3_ref_palette_error60 = 2131034996;
			
			// aapt resource value: 0x7f050375
			public static int m3_ref_palette_error70 = 2131034997;
			
			// aapt resource value: 0x7f050376
			public static int m3_ref_palette_error80 = 2131034998;
			
			// aapt resource value: 0x7f050377
			public static int m3_ref_palette_error90 = 2131034999;
			
			// aapt resource value: 0x7f050378
			public static int m3_ref_palette_error95 = 2131035000;
			
			// aapt resource value: 0x7f050379
			public static int m3_ref_palette_error99 = 2131035001;
			
			// aapt resource value: 0x7f05037a
			public static int m3_ref_palette_neutral0 = 2131035002;
			
			// aapt resource value: 0x7f05037b
			public static int m3_ref_palette_neutral10 = 2131035003;
			
			// aapt resource value: 0x7f05037c
			public static int m3_ref_palette_neutral100 = 2131035004;
			
			// aapt resource value: 0x7f05037d
			public static int m3_ref_palette_neutral20 = 2131035005;
			
			// aapt resource value: 0x7f05037e
			public static int m3_ref_palette_neutral30 = 2131035006;
			
			// aapt resource value: 0x7f05037f
			public static int m3_ref_palette_neutral40 = 2131035007;
			
			// aapt resource value: 0x7f050380
			public static int m3_ref_palette_neutral50 = 2131035008;
			
			// aapt resource value: 0x7f050381
			public static int m3_ref_palette_neutral60 = 2131035009;
			
			// aapt resource value: 0x7f050382
			public static int m3_ref_palette_neutral70 = 2131035010;
			
			// aapt resource value: 0x7f050383
			public static int m3_ref_palette_neutral80 = 2131035011;
			
			// aapt resource value: 0x7f050384
			public static int m3_ref_palette_neutral90 = 2131035012;
			
			// aapt resource value: 0x7f050385
			public static int m3_ref_palette_neutral95 = 2131035013;
			
			// aapt resource value: 0x7f050386
			public static int m3_ref_palette_neutral99 = 2131035014;
			
			// aapt resource value: 0x7f050387
			public static int m3_ref_palette_neutral_variant0 = 2131035015;
			
			// aapt resource value: 0x7f050388
			public static int m3_ref_palette_neutral_variant10 = 2131035016;
			
			// aapt resource value: 0x7f050389
			public static int m3_ref_palette_neutral_variant100 = 2131035017;
			
			// aapt resource value: 0x7f05038a
			public static int m3_ref_palette_neutral_variant20 = 2131035018;
			
			// aapt resource value: 0x7f05038b
			public static int m3_ref_palette_neutral_variant30 = 2131035019;
			
			// aapt resource value: 0x7f05038c
			public static int m3_ref_palette_neutral_variant40 = 2131035020;
			
			// aapt resource value: 0x7f05038d
			public static int m3_ref_palette_neutral_variant50 = 2131035021;
			
			// aapt resource value: 0x7f05038e
			public static int m3_ref_palette_neutral_variant60 = 2131035022;
			
			// aapt resource value: 0x7f05038f
			public static int m3_ref_palette_neutral_variant70 = 2131035023;
			
			// aapt resource value: 0x7f050390
			public static int m3_ref_palette_neutral_variant80 = 2131035024;
			
			// aapt resource value: 0x7f050391
			public static int m3_ref_palette_neutral_variant90 = 2131035025;
			
			// aapt resource value: 0x7f050392
			public static int m3_ref_palette_neutral_variant95 = 2131035026;
			
			// aapt resource value: 0x7f050393
			public static int m3_ref_palette_neutral_variant99 = 2131035027;
			
			// aapt resource value: 0x7f050394
			public static int m3_ref_palette_primary0 = 2131035028;
			
			// aapt resource value: 0x7f050395
			public static int m3_ref_palette_primary10 = 2131035029;
			
			// aapt resource value: 0x7f050396
			public static int m3_ref_palette_primary100 = 2131035030;
			
			// aapt resource value: 0x7f050397
			public static int m3_ref_palette_primary20 = 2131035031;
			
			// aapt resource value: 0x7f050398
			public static int m3_ref_palette_primary30 = 2131035032;
			
			// aapt resource value: 0x7f050399
			public static int m3_ref_palette_primary40 = 2131035033;
			
			// aapt resource value: 0x7f05039a
			public static int m3_ref_palette_primary50 = 2131035034;
			
			// aapt resource value: 0x7f05039b
			public static int m3_ref_palette_primary60 = 2131035035;
			
			// aapt resource value: 0x7f05039c
			public static int m3_ref_palette_primary70 = 2131035036;
			
			// aapt resource value: 0x7f05039d
			public static int m3_ref_palette_primary80 = 2131035037;
			
			// aapt resource value: 0x7f05039e
			public static int m3_ref_palette_primary90 = 2131035038;
			
			// aapt resource value: 0x7f05039f
			public static int m3_ref_palette_primary95 = 2131035039;
			
			// aapt resource value: 0x7f0503a0
			public static int m3_ref_palette_primary99 = 2131035040;
			
			// aapt resource value: 0x7f0503a1
			public static int m3_ref_palette_secondary0 = 2131035041;
			
			// aapt resource value: 0x7f0503a2
			public static int m3_ref_palette_secondary10 = 2131035042;
			
			// aapt resource value: 0x7f0503a3
			public static int m3_ref_palette_secondary100 = 2131035043;
			
			// aapt resource value: 0x7f0503a4
			public static int m3_ref_palette_secondary20 = 2131035044;
			
			// aapt resource value: 0x7f0503a5
			public static int m3_ref_palette_secondary30 = 2131035045;
			
			// aapt resource value: 0x7f0503a6
			public static int m3_ref_palette_secondary40 = 2131035046;
			
			// aapt resource value: 0x7f0503a7
			public static int m3_ref_palette_secondary50 = 2131035047;
			
			// aapt resource value: 0x7f0503a8
			public static int m3_ref_palette_secondary60 = 2131035048;
			
			// aapt resource value: 0x7f0503a9
			public static int m3_ref_palette_secondary70 = 2131035049;
			
			// aapt resource value: 0x7f0503aa
			public static int m3_ref_palette_secondary80 = 2131035050;
			
			// aapt resource value: 0x7f0503ab
			public static int m3_ref_palette_secondary90 = 2131035051;
			
			// aapt resource value: 0x7f0503ac
			public static int m3_ref_palette_secondary95 = 2131035052;
			
			// aapt resource value: 0x7f0503ad
			public static int m3_ref_palette_secondary99 = 2131035053;
			
			// aapt resource value: 0x7f0503ae
			public static int m3_ref_palette_tertiary0 = 2131035054;
			
			// aapt resource value: 0x7f0503af
			public static int m3_ref_palette_tertiary10 = 2131035055;
			
			// aapt resource value: 0x7f0503b0
			public static int m3_ref_palette_tertiary100 = 2131035056;
			
			// aapt resource value: 0x7f0503b1
			public static int m3_ref_palette_tertiary20 = 2131035057;
			
			// aapt resource value: 0x7f0503b2
			public static int m3_ref_palette_tertiary30 = 2131035058;
			
			// aapt resource value: 0x7f0503b3
			public static int m3_ref_palette_tertiary40 = 2131035059;
			
			// aapt resource value: 0x7f0503b4
			public static int m3_ref_palette_tertiary50 = 2131035060;
			
			// aapt resource value: 0x7f0503b5
			public static int m3_ref_palette_tertiary60 = 2131035061;
			
			// aapt resource value: 0x7f0503b6
			public static int m3_ref_palette_tertiary70 = 2131035062;
			
			// aapt resource value: 0x7f0503b7
			public static int m3_ref_palette_tertiary80 = 2131035063;
			
			// aapt resource value: 0x7f0503b8
			public static int m3_ref_palette_tertiary90 = 2131035064;
			
			// aapt resource value: 0x7f0503b9
			public static int m3_ref_palette_tertiary95 = 2131035065;
			
			// aapt resource value: 0x7f0503ba
			public static int m3_ref_palette_tertiary99 = 2131035066;
			
			// aapt resource value: 0x7f0503bb
			public static int m3_ref_palette_white = 2131035067;
			
			// aapt resource value: 0x7f0503bc
			public static int m3_selection_control_ripple_color_selector = 2131035068;
			
			// aapt resource value: 0x7f0503bd
			public static int m3_simple_item_ripple_color = 2131035069;
			
			// aapt resource value: 0x7f0503be
			public static int m3_slider_active_track_color = 2131035070;
			
			// aapt resource value: 0x7f0503bf
			public static int m3_slider_halo_color = 2131035071;
			
			// aapt resource value: 0x7f0503c0
			public static int m3_slider_inactive_track_color = 2131035072;
			
			// aapt resource value: 0x7f0503c1
			public static int m3_slider_thumb_color = 2131035073;
			
			// aapt resource value: 0x7f0503c2
			public static int m3_switch_thumb_tint = 2131035074;
			
			// aapt resource value: 0x7f0503c3
			public static int m3_switch_track_tint = 2131035075;
			
			// aapt resource value: 0x7f0503c4
			public static int m3_sys_color_dark_background = 2131035076;
			
			// aapt resource value: 0x7f0503c5
			public static int m3_sys_color_dark_error = 2131035077;
			
			// aapt resource value: 0x7f0503c6
			public static int m3_sys_color_dark_error_container = 2131035078;
			
			// aapt resource value: 0x7f0503c7
			public static int m3_sys_color_dark_inverse_on_surface = 2131035079;
			
			// aapt resource value: 0x7f0503c8
			public static int m3_sys_color_dark_inverse_primary = 2131035080;
			
			// aapt resource value: 0x7f0503c9
			public static int m3_sys_color_dark_inverse_surface = 2131035081;
			
			// aapt resource value: 0x7f0503ca
			public static int m3_sys_color_dark_on_background = 2131035082;
			
			// aapt resource value: 0x7f0503cb
			public static int m3_sys_color_dark_on_error = 2131035083;
			
			// aapt resource value: 0x7f0503cc
			public static int m3_sys_color_dark_on_error_container = 2131035084;
			
			// aapt resource value: 0x7f0503cd
			public static int m3_sys_color_dark_on_primary = 2131035085;
			
			// aapt resource value: 0x7f0503ce
			public static int m3_sys_color_dark_on_primary_container = 2131035086;
			
			// aapt resource value: 0x7f0503cf
			public static int m3_sys_color_dark_on_secondary = 2131035087;
			
			// aapt resource value: 0x7f0503d0
			public static int m3_sys_color_dark_on_secondary_container = 2131035088;
			
			// aapt resource value: 0x7f0503d1
			public static int m3_sys_color_dark_on_surface = 2131035089;
			
			// aapt resource value: 0x7f0503d2
			public static int m3_sys_color_dark_on_surface_variant = 2131035090;
			
			// aapt resource value: 0x7f0503d3
			public static int m3_sys_color_dark_on_tertiary = 2131035091;
			
			// aapt resource value: 0x7f0503d4
			public static int m3_sys_color_dark_on_tertiary_container = 2131035092;
			
			// aapt resource value: 0x7f0503d5
			public static int m3_sys_color_dark_outline = 2131035093;
			
			// aapt resource value: 0x7f0503d6
			public static int m3_sys_color_dark_outline_variant = 2131035094;
			
			// aapt resource value: 0x7f0503d7
			public static int m3_sys_color_dark_primary = 2131035095;
			
			// aapt resource value: 0x7f0503d8
			public static int m3_sys_color_dark_primary_container = 2131035096;
			
			// aapt resource value: 0x7f0503d9
			public static int m3_sys_color_dark_secondary = 2131035097;
			
			// aapt resource value: 0x7f0503da
			public static int m3_sys_color_dark_secondary_container = 2131035098;
			
			// aapt resource value: 0x7f0503db
			public static int m3_sys_color_dark_surface = 2131035099;
			
			// aapt resource value: 0x7f0503dc
			public static int m3_sys_color_dark_surface_variant = 2131035100;
			
			// aapt resource value: 0x7f0503dd
			public static int m3_sys_color_dark_tertiary = 2131035101;
			
			// aapt resource value: 0x7f0503de
			public static int m3_sys_color_dark_tertiary_container = 2131035102;
			
			// aapt resource value: 0x7f0503df
			public static int m3_sys_color_dynamic_dark_background = 2131035103;
			
			// aapt resource value: 0x7f0503e0
			public static int m3_sys_color_dynamic_dark_inverse_on_surface = 2131035104;
			
			// aapt resource value: 0x7f0503e1
			public static int m3_sys_color_dynamic_dark_inverse_primary = 2131035105;
			
			// aapt resource value: 0x7f0503e2
			public static int m3_sys_color_dynamic_dark_inverse_surface = 2131035106;
			
			// aapt resource value: 0x7f0503e3
			public static int m3_sys_color_dynamic_dark_on_background = 2131035107;
			
			// aapt resource value: 0x7f0503e4
			public static int m3_sys_color_dynamic_dark_on_primary = 2131035108;
			
			// aapt resource value: 0x7f0503e5
			public static int m3_sys_color_dynamic_dark_on_primary_container = 2131035109;
			
			// aapt resource value: 0x7f0503e6
			public static int m3_sys_color_dynamic_dark_on_secondary = 2131035110;
			
			// aapt resource value: 0x7f0503e7
			public static int m3_sys_color_dynamic_dark_on_secondary_container = 2131035111;
			
			// aapt resource value: 0x7f0503e8
			public static int m3_sys_color_dynamic_dark_on_surface = 2131035112;
			
			// aapt resource value: 0x7f0503e9
			public static int m3_sys_color_dynamic_dark_on_surface_variant = 2131035113;
			
			// aapt resource value: 0x7f0503ea
			public static int m3_sys_color_dynamic_dark_on_tertiary = 2131035114;
			
			// aapt resource value: 0x7f0503eb
			public static int m3_sys_color_dynamic_dark_on_tertiary_container = 2131035115;
			
			// aapt resource value: 0x7f0503ec
			public static int m3_sys_color_dynamic_dark_outline = 2131035116;
			
			// aapt resource value: 0x7f0503ed
			public static int m3_sys_color_dynamic_dark_outline_variant = 2131035117;
			
			// aapt resource value: 0x7f0503ee
			public static int m3_sys_color_dynamic_dark_primary = 2131035118;
			
			// aapt resource value: 0x7f0503ef
			public static int m3_sys_color_dynamic_dark_primary_container = 2131035119;
			
			// aapt resource value: 0x7f0503f0
			public static int m3_sys_color_dynamic_dark_secondary = 2131035120;
			
			// aapt resource value: 0x7f0503f1
			public static int m3_sys_color_dynamic_dark_secondary_container = 2131035121;
			
			// aapt resource value: 0x7f0503f2
			public static int m3_sys_color_dynamic_dark_surface = 2131035122;
			
			// aapt resource value: 0x7f0503f3
			public static int m3_sys_color_dynamic_dark_surface_variant = 2131035123;
			
			// aapt resource value: 0x7f0503f4
			public static int m3_sys_color_dynamic_dark_tertiary = 2131035124;
			
			// aapt resource value: 0x7f0503f5
			public static int m3_sys_color_dynamic_dark_tertiary_container = 2131035125;
			
			// aapt resource value: 0x7f0503f6
			public static int m3_sys_color_dynamic_light_background = 2131035126;
			
			// aapt resource value: 0x7f0503f7
			public static int m3_sys_color_dynamic_light_inverse_on_surface = 2131035127;
			
			// aapt resource value: 0x7f0503f8
			public static int m3_sys_color_dynamic_light_inverse_primary = 2131035128;
			
			// aapt resource value: 0x7f0503f9
			public static int m3_sys_color_dynamic_light_inverse_surface = 2131035129;
			
			// aapt resource value: 0x7f0503fa
			public static int m3_sys_color_dynamic_light_on_background = 2131035130;
			
			// aapt resource value: 0x7f0503fb
			public static int m3_sys_color_dynamic_light_on_primary = 2131035131;
			
			// aapt resource value: 0x7f0503fc
			public static int m3_sys_color_dynamic_light_on_primary_container = 2131035132;
			
			// aapt resource value: 0x7f0503fd
			public static int m3_sys_color_dynamic_light_on_secondary = 2131035133;
			
			// aapt resource value: 0x7f0503fe
			public static int m3_sys_color_dynamic_light_on_secondary_container = 2131035134;
			
			// aapt resource value: 0x7f0503ff
			public static int m3_sys_color_dynamic_light_on_surface = 2131035135;
			
			// aapt resource value: 0x7f050400
			public static int m3_sys_color_dynamic_light_on_surface_variant = 2131035136;
			
			// aapt resource value: 0x7f050401
			public static int m3_sys_color_dynamic_light_on_tertiary = 2131035137;
			
			// aapt resource value: 0x7f050402
			public static int m3_sys_color_dynamic_light_on_tertiary_container = 2131035138;
			
			// aapt resource value: 0x7f050403
			public static int m3_sys_color_dynamic_light_outline = 2131035139;
			
			// aapt resource value: 0x7f050404
			public static int m3_sys_color_dynamic_light_outline_variant = 2131035140;
			
			// aapt resource value: 0x7f050405
			public static int m3_sys_color_dynamic_light_primary = 2131035141;
			
			// aapt resource value: 0x7f050406
			public static int m3_sys_color_dynamic_light_primary_container = 2131035142;
			
			// aapt resource value: 0x7f050407
			public static int m3_sys_color_dynamic_light_secondary = 2131035143;
			
			// aapt resource value: 0x7f050408
			public static int m3_sys_color_dynamic_light_secondary_container = 2131035144;
			
			// aapt resource value: 0x7f050409
			public static int m3_sys_color_dynamic_light_surface = 2131035145;
			
			// aapt resource value: 0x7f05040a
			public static int m3_sys_color_dynamic_light_surface_variant = 2131035146;
			
			// aapt resource value: 0x7f05040b
			public static int m3_sys_color_dynamic_light_tertiary = 2131035147;
			
			// aapt resource value: 0x7f05040c
			public static int m3_sys_color_dynamic_light_tertiary_container = 2131035148;
			
			// aapt resource value: 0x7f05040d
			public static int m3_sys_color_light_background = 2131035149;
			
			// aapt resource value: 0x7f05040e
			public static int m3_sys_color_light_error = 2131035150;
			
			// aapt resource value: 0x7f05040f
			public static int m3_sys_color_light_error_container = 2131035151;
			
			// aapt resource value: 0x7f050410
			public static int m3_sys_color_light_inverse_on_surface = 2131035152;
			
			// aapt resource value: 0x7f050411
			public static int m3_sys_color_light_inverse_primary = 2131035153;
			
			// aapt resource value: 0x7f050412
			public static int m3_sys_color_light_inverse_surface = 2131035154;
			
			// aapt resource value: 0x7f050413
			public static int m3_sys_color_light_on_background = 2131035155;
			
			// aapt resource value: 0x7f050414
			public static int m3_sys_color_light_on_error = 2131035156;
			
			// aapt resource value: 0x7f050415
			public static int m3_sys_color_light_on_error_container = 2131035157;
			
			// aapt resource value: 0x7f050416
			public static int m3_sys_color_light_on_primary = 2131035158;
			
			// aapt resource value: 0x7f050417
			public static int m3_sys_color_light_on_primary_container = 2131035159;
			
			// aapt resource value: 0x7f050418
			public static int m3_sys_color_light_on_secondary = 2131035160;
			
			// aapt resource value: 0x7f050419
			public static int m3_sys_color_light_on_secondary_container = 2131035161;
			
			// aapt resource value: 0x7f05041a
			public static int m3_sys_color_light_on_surface = 2131035162;
			
			// aapt resource value: 0x7f05041b
			public static int m3_sys_color_light_on_surface_variant = 2131035163;
			
			// aapt resource value: 0x7f05041c
			public static int m3_sys_color_light_on_tertiary = 2131035164;
			
			// aapt resource value: 0x7f05041d
			public static int m3_sys_color_light_on_tertiary_container = 2131035165;
			
			// aapt resource value: 0x7f05041e
			public static int m3_sys_color_light_outline = 2131035166;
			
			// aapt resource value: 0x7f05041f
			public static int m3_sys_color_light_outline_variant = 2131035167;
			
			// aapt resource value: 0x7f050420
			public static int m3_sys_color_light_primary = 2131035168;
			
			// aapt resource value: 0x7f050421
			public static int m3_sys_color_light_primary_container = 2131035169;
			
			// aapt resource value: 0x7f050422
			public static int m3_sys_color_light_secondary = 2131035170;
			
			// aapt resource value: 0x7f050423
			public static int m3_sys_color_light_secondary_container = 2131035171;
			
			// aapt resource value: 0x7f050424
			public static int m3_sys_color_light_surface = 2131035172;
			
			// aapt resource value: 0x7f050425
			public static int m3_sys_color_light_surface_variant = 2131035173;
			
			// aapt resource value: 0x7f050426
			public static int m3_sys_color_light_tertiary = 2131035174;
			
			// aapt resource value: 0x7f050427
			public static int m3_sys_color_light_tertiary_container = 2131035175;
			
			// aapt resource value: 0x7f050428
			public static int m3_tabs_icon_color = 2131035176;
			
			// aapt resource value: 0x7f050429
			public static int m3_tabs_icon_color_secondary = 2131035177;
			
			// aapt resource value: 0x7f05042a
			public static int m3_tabs_ripple_color = 2131035178;
			
			// aapt resource value: 0x7f05042b
			public static int m3_tabs_ripple_color_secondary = 2131035179;
			
			// aapt resource value: 0x7f05042c
			public static int m3_tabs_text_color = 2131035180;
			
			// aapt resource value: 0x7f05042d
			public static int m3_tabs_text_color_secondary = 2131035181;
			
			// aapt resource value: 0x7f050431
			public static int m3_textfield_filled_background_color = 2131035185;
			
			// aapt resource value: 0x7f050432
			public static int m3_textfield_indicator_text_color = 2131035186;
			
			// aapt resource value: 0x7f050433
			public static int m3_textfield_input_text_color = 2131035187;
			
			// aapt resource value: 0x7f050434
			public static int m3_textfield_label_color = 2131035188;
			
			// aapt resource value: 0x7f050435
			public static int m3_textfield_stroke_color = 2131035189;
			
			// aapt resource value: 0x7f05042e
			public static int m3_text_button_background_color_selector = 2131035182;
			
			// aapt resource value: 0x7f05042f
			public static int m3_text_button_foreground_color_selector = 2131035183;
			
			// aapt resource value: 0x7f050430
			public static int m3_text_button_ripple_color_selector = 2131035184;
			
			// aapt resource value: 0x7f050436
			public static int m3_timepicker_button_background_color = 2131035190;
			
			// aapt resource value: 0x7f050437
			public static int m3_timepicker_button_ripple_color = 2131035191;
			
			// aapt resource value: 0x7f050438
			public static int m3_timepicker_button_text_color = 2131035192;
			
			// aapt resource value: 0x7f050439
			public static int m3_timepicker_clock_text_color = 2131035193;
			
			// aapt resource value: 0x7f05043a
			public static int m3_timepicker_display_background_color = 2131035194;
			
			// aapt resource value: 0x7f05043b
			public static int m3_timepicker_display_ripple_color = 2131035195;
			
			// aapt resource value: 0x7f05043c
			public static int m3_timepicker_display_stroke_color = 2131035196;
			
			// aapt resource value: 0x7f05043d
			public static int m3_timepicker_display_text_color = 2131035197;
			
			// aapt resource value: 0x7f05043e
			public static int m3_timepicker_secondary_text_button_ripple_color = 2131035198;
			
			// aapt resource value: 0x7f05043f
			public static int m3_timepicker_secondary_text_button_text_color = 2131035199;
			
			// aapt resource value: 0x7f050440
			public static int m3_tonal_button_ripple_color_selector = 2131035200;
			
			// aapt resource value: 0x7f050127
			public static int MapInfoWindowText = 2131034407;
			
			// aapt resource value: 0x7f050441
			public static int material_blue_grey_800 = 2131035201;
			
			// aapt resource value: 0x7f050442
			public static int material_blue_grey_900 = 2131035202;
			
			// aapt resource value: 0x7f050443
			public static int material_blue_grey_950 = 2131035203;
			
			// aapt resource value: 0x7f050444
			public static int material_cursor_color = 2131035204;
			
			// aapt resource value: 0x7f050445
			public static int material_deep_teal_200 = 2131035205;
			
			// aapt resource value: 0x7f050446
			public static int material_deep_teal_500 = 2131035206;
			
			// aapt resource value: 0x7f050447
			public static int material_divider_color = 2131035207;
			
			// aapt resource value: 0x7f050448
			public static int material_dynamic_neutral0 = 2131035208;
			
			// aapt resource value: 0x7f050449
			public static int material_dynamic_neutral10 = 2131035209;
			
			// aapt resource value: 0x7f05044a
			public static int material_dynamic_neutral100 = 2131035210;
			
			// aapt resource value: 0x7f05044b
			public static int material_dynamic_neutral20 = 2131035211;
			
			// aapt resource value: 0x7f05044c
			public static int material_dynamic_neutral30 = 2131035212;
			
			// aapt resource value: 0x7f05044d
			public static int material_dynamic_neutral40 = 2131035213;
			
			// aapt resource value: 0x7f05044e
			public static int material_dynamic_neutral50 = 2131035214;
			
			// aapt resource value: 0x7f05044f
			public static int material_dynamic_neutral60 = 2131035215;
			
			// aapt resource value: 0x7f050450
			public static int material_dynamic_neutral70 = 2131035216;
			
			// aapt resource value: 0x7f050451
			public static int material_dynamic_neutral80 = 2131035217;
			
			// aapt resource value: 0x7f050452
			public static int material_dynamic_neutral90 = 2131035218;
			
			// aapt resource value: 0x7f050453
			public static int material_dynamic_neutral95 = 2131035219;
			
			// aapt resource value: 0x7f050454
			public static int material_dynamic_neutral99 = 2131035220;
			
			// aapt resource value: 0x7f050455
			public static int material_dynamic_neutral_variant0 = 2131035221;
			
			// aapt resource value: 0x7f050456
			public static int material_dynamic_neutral_variant10 = 2131035222;
			
			// aapt resource value: 0x7f050457
			public static int material_dynamic_neutral_variant100 = 2131035223;
			
			// aapt resource value: 0x7f050458
			public static int material_dynamic_neutral_variant20 = 2131035224;
			
			// aapt resource value: 0x7f050459
			public static int material_dynamic_neutral_variant30 = 2131035225;
			
			// aapt resource value: 0x7f05045a
			public static int material_dynamic_neutral_variant40 = 2131035226;
			
			// aapt resource value: 0x7f05045b
			public static int material_dynamic_neutral_variant50 = 2131035227;
			
			// aapt resource value: 0x7f05045c
			public static int material_dynamic_neutral_variant60 = 2131035228;
			
			// aapt resource value: 0x7f05045d
			public static int material_dynamic_neutral_variant70 = 2131035229;
			
			// aapt resource value: 0x7f05045e
			public static int material_dynamic_neutral_variant80 = 2131035230;
			
			// aapt resource value: 0x7f05045f
			public static int material_dynamic_neutral_variant90 = 2131035231;
			
			// aapt resource value: 0x7f050460
			public static int material_dynamic_neutral_variant95 = 2131035232;
			
			// aapt resource value: 0x7f050461
			public static int material_dynamic_neutral_variant99 = 2131035233;
			
			// aapt resource value: 0x7f050462
			public static int material_dynamic_primary0 = 2131035234;
			
			// aapt resource value: 0x7f050463
			public static int material_dynamic_primary10 = 2131035235;
			
			// aapt resource value: 0x7f050464
			public static int material_dynamic_primary100 = 2131035236;
			
			// aapt resource value: 0x7f050465
			public static int material_dynamic_primary20 = 2131035237;
			
			// aapt resource value: 0x7f050466
			public static int material_dynamic_primary30 = 2131035238;
			
			// aapt resource value: 0x7f050467
			public static int material_dynamic_primary40 = 2131035239;
			
			// aapt resource value: 0x7f050468
			public static int material_dynamic_primary50 = 2131035240;
			
			// aapt resource value: 0x7f050469
			public static int material_dynamic_primary60 = 2131035241;
			
			// aapt resource value: 0x7f05046a
			public static int material_dynamic_primary70 = 2131035242;
			
			// aapt resource value: 0x7f05046b
			public static int material_dynamic_primary80 = 2131035243;
			
			// aapt resource value: 0x7f05046c
			public static int material_dynamic_primary90 = 2131035244;
			
			// aapt resource value: 0x7f05046d
			public static int material_dynamic_primary95 = 2131035245;
			
			// aapt resource value: 0x7f05046e
			public static int material_dynamic_primary99 = 2131035246;
			
			// aapt resource value: 0x7f05046f
			public static int material_dynamic_secondary0 = 2131035247;
			
			// aapt resource value: 0x7f050470
			public static int material_dynamic_secondary10 = 2131035248;
			
			// aapt resource value: 0x7f050471
			public static int material_dynamic_secondary100 = 2131035249;
			
			// aapt resource value: 0x7f050472
			public static int material_dynamic_secondary20 = 2131035250;
			
			// aapt resource value: 0x7f050473
			public static int material_dynamic_secondary30 = 2131035251;
			
			// aapt resource value: 0x7f050474
			public static int material_dynamic_secondary40 = 2131035252;
			
			// aapt resource value: 0x7f050475
			public static int material_dynamic_secondary50 = 2131035253;
			
			// aapt resource value: 0x7f050476
			public static int material_dynamic_secondary60 = 2131035254;
			
			// aapt resource value: 0x7f050477
			public static int material_dynamic_secondary70 = 2131035255;
			
			// aapt resource value: 0x7f050478
			public static int material_dynamic_secondary80 = 2131035256;
			
			// aapt resource value: 0x7f050479
			public static int material_dynamic_secondary90 = 2131035257;
			
			// aapt resource value: 0x7f05047a
			public static int material_dynamic_secondary95 = 2131035258;
			
			// aapt resource value: 0x7f05047b
			public static int material_dynamic_secondary99 = 2131035259;
			
			// aapt resource value: 0x7f05047c
			public static int material_dynamic_tertiary0 = 2131035260;
			
			// aapt resource value: 0x7f05047d
			public static int material_dynamic_tertiary10 = 2131035261;
			
			// aapt resource value: 0x7f05047e
			public static int material_dynamic_tertiary100 = 2131035262;
			
			// aapt resource value: 0x7f05047f
			public static int material_dynamic_tertiary20 = 2131035263;
			
			// aapt resource value: 0x7f050480
			public static int material_dynamic_tertiary30 = 2131035264;
			
			// aapt resource value: 0x7f050481
			public static int material_dynamic_tertiary40 = 2131035265;
			
			// aapt resource value: 0x7f050482
			public static int material_dynamic_tertiary50 = 2131035266;
			
			// aapt resource value: 0x7f050483
			public static int material_dynamic_tertiary60 = 2131035267;
			
			// aapt resource value: 0x7f050484
			public static int material_dynamic_tertiary70 = 2131035268;
			
			// aapt resource value: 0x7f050485
			public static int material_dynamic_tertiary80 = 2131035269;
			
			// aapt resource value: 0x7f050486
			public static int material_dynamic_tertiary90 = 2131035270;
			
			// aapt resource value: 0x7f050487
			public static int material_dynamic_tertiary95 = 2131035271;
			
			// aapt resource value: 0x7f050488
			public static int material_dynamic_tertiary99 = 2131035272;
			
			// aapt resource value: 0x7f050489
			public static int material_grey_100 = 2131035273;
			
			// aapt resource value: 0x7f05048a
			public static int material_grey_300 = 2131035274;
			
			// aapt resource value: 0x7f05048b
			public static int material_grey_50 = 2131035275;
			
			// aapt resource value: 0x7f05048c
			public static int material_grey_600 = 2131035276;
			
			// aapt resource value: 0x7f05048d
			public static int material_grey_800 = 2131035277;
			
			// aapt resource value: 0x7f05048e
			public static int material_grey_850 = 2131035278;
			
			// aapt resource value: 0x7f05048f
			public static int material_grey_900 = 2131035279;
			
			// aapt resource value: 0x7f050490
			public static int material_harmonized_color_error = 2131035280;
			
			// aapt resource value: 0x7f050491
			public static int material_harmonized_color_error_container = 2131035281;
			
			// aapt resource value: 0x7f050492
			public static int material_harmonized_color_on_error = 2131035282;
			
			// aapt resource value: 0x7f050493
			public static int material_harmonized_color_on_error_container = 2131035283;
			
			// aapt resource value: 0x7f050494
			public static int material_on_background_disabled = 2131035284;
			
			// aapt resource value: 0x7f050495
			public static int material_on_background_emphasis_high_type = 2131035285;
			
			// aapt resource value: 0x7f050496
			public static int material_on_background_emphasis_medium = 2131035286;
			
			// aapt resource value: 0x7f050497
			public static int material_on_primary_disabled = 2131035287;
			
			// aapt resource value: 0x7f050498
			public static int material_on_primary_emphasis_high_type = 2131035288;
			
			// aapt resource value: 0x7f050499
			public static int material_on_primary_emphasis_medium = 2131035289;
			
			// aapt resource value: 0x7f05049a
			public static int material_on_surface_disabled = 2131035290;
			
			// aapt resource value: 0x7f05049b
			public static int material_on_surface_emphasis_high_type = 2131035291;
			
			// aapt resource value: 0x7f05049c
			public static int material_on_surface_emphasis_medium = 2131035292;
			
			// aapt resource value: 0x7f05049d
			public static int material_on_surface_stroke = 2131035293;
			
			// aapt resource value: 0x7f05049e
			public static int material_personalized_color_background = 2131035294;
			
			// aapt resource value: 0x7f05049f
			public static int material_personalized_color_error = 2131035295;
			
			// aapt resource value: 0x7f0504a0
			public static int material_personalized_color_error_container = 2131035296;
			
			// aapt resource value: 0x7f0504a1
			public static int material_personalized_color_on_background = 2131035297;
			
			// aapt resource value: 0x7f0504a2
			public static int material_personalized_color_on_error = 2131035298;
			
			// aapt resource value: 0x7f0504a3
			public static int material_personalized_color_on_error_container = 2131035299;
			
			// aapt resource value: 0x7f0504a4
			public static int material_personalized_color_on_primary = 2131035300;
			
			// aapt resource value: 0x7f0504a5
			public static int material_personalized_color_on_primary_container = 2131035301;
			
			// aapt resource value: 0x7f0504a6
			public static int material_personalized_color_on_secondary = 2131035302;
			
			// aapt resource value: 0x7f0504a7
			public static int material_personalized_color_on_secondary_container = 2131035303;
			
			// aapt resource value: 0x7f0504a8
			public static int material_personalized_color_on_surface = 2131035304;
			
			// aapt resource value: 0x7f0504a9
			public static int material_personalized_color_on_surface_inverse = 2131035305;
			
			// aapt resource value: 0x7f0504aa
			public static int material_personalized_color_on_surface_variant = 2131035306;
			
			// aapt resource value: 0x7f0504ab
			public static int material_personalized_color_on_tertiary = 2131035307;
			
			// aapt resource value: 0x7f0504ac
			public static int material_personalized_color_on_tertiary_container = 2131035308;
			
			// aapt resource value: 0x7f0504ad
			public static int material_personalized_color_primary = 2131035309;
			
			// aapt resource value: 0x7f0504ae
			public static int material_personalized_color_primary_container = 2131035310;
			
			// aapt resource value: 0x7f0504af
			public static int material_personalized_color_primary_inverse = 2131035311;
			
			// aapt resource value: 0x7f0504b0
			public static int material_personalized_color_secondary = 2131035312;
			
			// aapt resource value: 0x7f0504b1
			public static int material_personalized_color_secondary_container = 2131035313;
			
			// aapt resource value: 0x7f0504b2
			public static int material_personalized_color_surface = 2131035314;
			
			// aapt resource value: 0x7f0504b3
			public static int material_personalized_color_surface_inverse = 2131035315;
			
			// aapt resource value: 0x7f0504b4
			public static int material_personalized_color_surface_outline = 2131035316;
			
			// aapt resource value: 0x7f0504b5
			public static int material_personalized_color_surface_variant = 2131035317;
			
			// aapt resource value: 0x7f0504b6
			public static int material_personalized_color_tertiary = 2131035318;
			
			// aapt resource value: 0x7f0504b7
			public static int material_personalized_color_tertiary_container = 2131035319;
			
			// aapt resource value: 0x7f0504b8
			public static int material_slider_active_tick_marks_color = 2131035320;
			
			// aapt resource value: 0x7f0504b9
			public static int material_slider_active_track_color = 2131035321;
			
			// aapt resource value: 0x7f0504ba
			public static int material_slider_halo_color = 2131035322;
			
			// aapt resource value: 0x7f0504bb
			public static int material_slider_inactive_tick_marks_color = 2131035323;
			
			// aapt resource value: 0x7f0504bc
			public static int material_slider_inactive_track_color = 2131035324;
			
			// aapt resource value: 0x7f0504bd
			public static int material_slider_thumb_color = 2131035325;
			
			// aapt resource value: 0x7f0504be
			public static int material_timepicker_button_background = 2131035326;
			
			// aapt resource value: 0x7f0504bf
			public static int material_timepicker_button_stroke = 2131035327;
			
			// aapt resource value: 0x7f0504c1
			public static int material_timepicker_clockface = 2131035329;
			
			// aapt resource value: 0x7f0504c0
			public static int material_timepicker_clock_text_color = 2131035328;
			
			// aapt resource value: 0x7f0504c2
			public static int material_timepicker_modebutton_tint = 2131035330;
			
			// aapt resource value: 0x7f050128
			public static int MenuBackground = 2131034408;
			
			// aapt resource value: 0x7f050129
			public static int MenuDetail = 2131034409;
			
			// aapt resource value: 0x7f05012a
			public static int MenuHeader = 2131034410;
			
			// aapt resource value: 0x7f05012b
			public static int MenuLoading = 2131034411;
			
			// aapt resource value: 0x7f05012c
			public static int ModeOfTransportImage = 2131034412;
			
			// aapt resource value: 0x7f05012d
			public static int ModeOfTransportName = 2131034413;
			
			// aapt resource value: 0x7f0504c3
			public static int mtrl_btn_bg_color_selector = 2131035331;
			
			// aapt resource value: 0x7f0504c4
			public static int mtrl_btn_ripple_color = 2131035332;
			
			// aapt resource value: 0x7f0504c5
			public static int mtrl_btn_stroke_color_selector = 2131035333;
			
			// aapt resource value: 0x7f0504c6
			public static int mtrl_btn_text_btn_bg_color_selector = 2131035334;
			
			// aapt resource value: 0x7f0504c7
			public static int mtrl_btn_text_btn_ripple_color = 2131035335;
			
			// aapt resource value: 0x7f0504c8
			public static int mtrl_btn_text_color_disabled = 2131035336;
			
			// aapt resource value: 0x7f0504c9
			public static int mtrl_btn_text_color_selector = 2131035337;
			
			// aapt resource value: 0x7f0504ca
			public static int mtrl_btn_transparent_bg_color = 2131035338;
			
			// aapt resource value: 0x7f0504cb
			public static int mtrl_calendar_item_stroke_color = 2131035339;
			
			// aapt resource value: 0x7f0504cc
			public static int mtrl_calendar_selected_range = 2131035340;
			
			// aapt resource value: 0x7f0504cd
			public static int mtrl_card_view_foreground = 2131035341;
			
			// aapt resource value: 0x7f0504ce
			public static int mtrl_card_view_ripple = 2131035342;
			
			// aapt resource value: 0x7f0504cf
			public static int mtrl_chip_background_color = 2131035343;
			
			// aapt resource value: 0x7f0504d0
			public static int mtrl_chip_close_icon_tint = 2131035344;
			
			// aapt resource value: 0x7f0504d1
			public static int mtrl_chip_surface_color = 2131035345;
			
			// aapt resource value: 0x7f0504d2
			public static int mtrl_chip_text_color = 2131035346;
			
			// aapt resource value: 0x7f0504d3
			public static int mtrl_choice_chip_background_color = 2131035347;
			
			// aapt resource value: 0x7f0504d4
			public static int mtrl_choice_chip_ripple_color = 2131035348;
			
			// aapt resource value: 0x7f0504d5
			public static int mtrl_choice_chip_text_color = 2131035349;
			
			// aapt resource value: 0x7f0504d6
			public static int mtrl_error = 2131035350;
			
			// aapt resource value: 0x7f0504d7
			public static int mtrl_fab_bg_color_selector = 2131035351;
			
			// aapt resource value: 0x7f0504d8
			public static int mtrl_fab_icon_text_color_selector = 2131035352;
			
			// aapt resource value: 0x7f0504d9
			public static int mtrl_fab_ripple_color = 2131035353;
			
			// aapt resource value: 0x7f0504da
			public static int mtrl_filled_background_color = 2131035354;
			
			// aapt resource value: 0x7f0504db
			public static int mtrl_filled_icon_tint = 2131035355;
			
			// aapt resource value: 0x7f0504dc
			public static int mtrl_filled_stroke_color = 2131035356;
			
			// aapt resource value: 0x7f0504dd
			public static int mtrl_indicator_text_color = 2131035357;
			
			// aapt resource value: 0x7f0504de
			public static int mtrl_navigation_bar_colored_item_tint = 2131035358;
			
			// aapt resource value: 0x7f0504df
			public static int mtrl_navigation_bar_colored_ripple_color = 2131035359;
			
			// aapt resource value: 0x7f0504e0
			public static int mtrl_navigation_bar_item_tint = 2131035360;
			
			// aapt resource value: 0x7f0504e1
			public static int mtrl_navigation_bar_ripple_color = 2131035361;
			
			// aapt resource value: 0x7f0504e2
			public static int mtrl_navigation_item_background_color = 2131035362;
			
			// aapt resource value: 0x7f0504e3
			public static int mtrl_navigation_item_icon_tint = 2131035363;
			
			// aapt resource value: 0x7f0504e4
			public static int mtrl_navigation_item_text_color = 2131035364;
			
			// aapt resource value: 0x7f0504e5
			public static int mtrl_on_primary_text_btn_text_color_selector = 2131035365;
			
			// aapt resource value: 0x7f0504e6
			public static int mtrl_on_surface_ripple_color = 2131035366;
			
			// aapt resource value: 0x7f0504e7
			public static int mtrl_outlined_icon_tint = 2131035367;
			
			// aapt resource value: 0x7f0504e8
			public static int mtrl_outlined_stroke_color = 2131035368;
			
			// aapt resource value: 0x7f0504e9
			public static int mtrl_popupmenu_overlay_color = 2131035369;
			
			// aapt resource value: 0x7f0504ea
			public static int mtrl_scrim_color = 2131035370;
			
			// aapt resource value: 0x7f0504eb
			public static int mtrl_switch_thumb_icon_tint = 2131035371;
			
			// aapt resource value: 0x7f0504ec
			public static int mtrl_switch_thumb_tint = 2131035372;
			
			// aapt resource value: 0x7f0504ed
			public static int mtrl_switch_track_decoration_tint = 2131035373;
			
			// aapt resource value: 0x7f0504ee
			public static int mtrl_switch_track_tint = 2131035374;
			
			// aapt resource value: 0x7f0504ef
			public static int mtrl_tabs_colored_ripple_color = 2131035375;
			
			// aapt resource value: 0x7f0504f0
			public static int mtrl_tabs_icon_color_selector = 2131035376;
			
			// aapt resource value: 0x7f0504f1
			public static int mtrl_tabs_icon_color_selector_colored = 2131035377;
			
			// aapt resource value: 0x7f0504f2
			public static int mtrl_tabs_legacy_text_color_selector = 2131035378;
			
			// aapt resource value: 0x7f0504f3
			public static int mtrl_tabs_ripple_color = 2131035379;
			
			// aapt resource value: 0x7f0504f5
			public static int mtrl_textinput_default_box_stroke_color = 2131035381;
			
			// aapt resource value: 0x7f0504f6
			public static int mtrl_textinput_disabled_color = 2131035382;
			
			// aapt resource value: 0x7f0504f7
			public static int mtrl_textinput_filled_box_default_background_color = 2131035383;
			
			// aapt resource value: 0x7f0504f8
			public static int mtrl_textinput_focused_box_stroke_color = 2131035384;
			
			// aapt resource value: 0x7f0504f9
			public static int mtrl_textinput_hovered_box_stroke_color = 2131035385;
			
			// aapt resource value: 0x7f0504f4
			public static int mtrl_text_btn_text_color_selector = 2131035380;
			
			// aapt resource value: 0x7f05012e
			public static int MultipleChoiceMenuItemBackground = 2131034414;
			
			// aapt resource value: 0x7f05012f
			public static int MultipleChoiceMenuItemDivider = 2131034415;
			
			// aapt resource value: 0x7f050130
			public static int MultipleChoiceMenuItemTitle = 2131034416;
			
			// aapt resource value: 0x7f050131
			public static int MultipleChoiceRequestParamsAlertActionDivider = 2131034417;
			
			// aapt resource value: 0x7f050132
			public static int MultipleChoiceRequestParamsAlertActionLabel = 2131034418;
			
			// aapt resource value: 0x7f050133
			public static int MultipleChoiceRequestParamsAlertActionSwitchBackground = 2131034419;
			
			// aapt resource value: 0x7f050134
			public static int MultipleChoiceRequestParamsAlertActionSwitchTint = 2131034420;
			
			// aapt resource value: 0x7f050135
			public static int MultipleChoiceRequestParamsAlertActionSwitchTintOn = 2131034421;
			
			// aapt resource value: 0x7f050136
			public static int MyAppItemBackground = 2131034422;
			
			// aapt resource value: 0x7f050137
			public static int NavigationbarBackground = 2131034423;
			
			// aapt resource value: 0x7f050138
			public static int NavigationbarContent = 2131034424;
			
			// aapt resource value: 0x7f050139
			public static int NavigationbarContentDisabled = 2131034425;
			
			// aapt resource value: 0x7f05013a
			public static int NavigationbarDivider = 2131034426;
			
			// aapt resource value: 0x7f05013b
			public static int NavigationbarDividerShadow = 2131034427;
			
			// aapt resource value: 0x7f05013c
			public static int NavigationbarEditText = 2131034428;
			
			// aapt resource value: 0x7f05013d
			public static int NavigationbarShadow = 2131034429;
			
			// aapt resource value: 0x7f05013e
			public static int NavigationbarSubBackground = 2131034430;
			
			// aapt resource value: 0x7f05013f
			public static int NavigationbarSubContent = 2131034431;
			
			// aapt resource value: 0x7f050140
			public static int NavigationbarSubSubBackground = 2131034432;
			
			// aapt resource value: 0x7f050141
			public static int NavigationbarSubSubContent = 2131034433;
			
			// aapt resource value: 0x7f050142
			public static int NotificationLEDColor = 2131034434;
			
			// aapt resource value: 0x7f0504fa
			public static int notification_action_color_filter = 2131035386;
			
			// aapt resource value: 0x7f0504fb
			public static int notification_icon_bg_color = 2131035387;
			
			// aapt resource value: 0x7f050143
			public static int OnBoardingDetail = 2131034435;
			
			// aapt resource value: 0x7f050144
			public static int OnBoardingHeader = 2131034436;
			
			// aapt resource value: 0x7f050145
			public static int OnBoardingPageControl = 2131034437;
			
			// aapt resource value: 0x7f050146
			public static int OnBoardingPageControlCurrent = 2131034438;
			
			// aapt resource value: 0x7f050147
			public static int OnBoardingSkip = 2131034439;
			
			// aapt resource value: 0x7f050149
			public static int PassengerInputDivider = 2131034441;
			
			// aapt resource value: 0x7f05014a
			public static int PassengerInputHeader = 2131034442;
			
			// aapt resource value: 0x7f05014b
			public static int PayMethodActiveBackground = 2131034443;
			
			// aapt resource value: 0x7f05014c
			public static int PayMethodActiveContent = 2131034444;
			
			// aapt resource value: 0x7f05014d
			public static int PayMethodActiveContentSecondary = 2131034445;
			
			// aapt resource value: 0x7f05014e
			public static int PayMethodInactiveBackground = 2131034446;
			
			// aapt resource value: 0x7f05014f
			public static int PayMethodInactiveContent = 2131034447;
			
			// aapt resource value: 0x7f050150
			public static int PayMethodInactiveContentSecondary = 2131034448;
			
			// aapt resource value: 0x7f050151
			public static int PayMethodModelBackground = 2131034449;
			
			// aapt resource value: 0x7f050152
			public static int PayMethodModelBackgroundSelected = 2131034450;
			
			// aapt resource value: 0x7f050153
			public static int PayMethodModelBorder = 2131034451;
			
			// aapt resource value: 0x7f050154
			public static int PayMethodModelDetail = 2131034452;
			
			// aapt resource value: 0x7f050155
			public static int PayMethodModelHeader = 2131034453;
			
			// aapt resource value: 0x7f050148
			public static int PINHeader = 2131034440;
			
			// aapt resource value: 0x7f050156
			public static int PlaceholderBackground = 2131034454;
			
			// aapt resource value: 0x7f0504fc
			public static int primary_dark_material_dark = 2131035388;
			
			// aapt resource value: 0x7f0504fd
			public static int primary_dark_material_light = 2131035389;
			
			// aapt resource value: 0x7f0504fe
			public static int primary_material_dark = 2131035390;
			
			// aapt resource value: 0x7f0504ff
			public static int primary_material_light = 2131035391;
			
			// aapt resource value: 0x7f050500
			public static int primary_text_default_material_dark = 2131035392;
			
			// aapt resource value: 0x7f050501
			public static int primary_text_default_material_light = 2131035393;
			
			// aapt resource value: 0x7f050502
			public static int primary_text_disabled_material_dark = 2131035394;
			
			// aapt resource value: 0x7f050503
			public static int primary_text_disabled_material_light = 2131035395;
			
			// aapt resource value: 0x7f050157
			public static int ProductDisplayBackButton = 2131034455;
			
			// aapt resource value: 0x7f050158
			public static int ProductDisplayBundleTicketActivation = 2131034456;
			
			// aapt resource value: 0x7f050159
			public static int ProductDisplayBundleTicketActivationInactive = 2131034457;
			
			// aapt resource value: 0x7f05015a
			public static int ProductDisplayBundleTicketsActivatedTickets = 2131034458;
			
			// aapt resource value: 0x7f05015b
			public static int ProductDisplayBundleTicketsBackground = 2131034459;
			
			// aapt resource value: 0x7f05015c
			public static int ProductDisplayBundleTicketsDetail = 2131034460;
			
			// aapt resource value: 0x7f05015d
			public static int ProductDisplayBundleTicketsHeader = 2131034461;
			
			// aapt resource value: 0x7f05015e
			public static int ProductDisplayFavouriteImage = 2131034462;
			
			// aapt resource value: 0x7f05015f
			public static int ProductDisplayFavouriteImageActive = 2131034463;
			
			// aapt resource value: 0x7f050160
			public static int ProductDisplayPatternCurrentPayMethod = 2131034464;
			
			// aapt resource value: 0x7f050161
			public static int ProductDisplayPatternTermsInfo = 2131034465;
			
			// aapt resource value: 0x7f050162
			public static int ProductDisplayPaymentAdditionalInfo = 2131034466;
			
			// aapt resource value: 0x7f050163
			public static int ProductDisplayPaymentBackground = 2131034467;
			
			// aapt resource value: 0x7f050164
			public static int ProductDisplayPaymentPayMethod = 2131034468;
			
			// aapt resource value: 0x7f050165
			public static int ProductDisplayPaymentPayMethodDescription = 2131034469;
			
			// aapt resource value: 0x7f050166
			public static int ProductDisplayPaymentShadow = 2131034470;
			
			// aapt resource value: 0x7f050167
			public static int ProductDisplayShoppingCartImage = 2131034471;
			
			// aapt resource value: 0x7f050168
			public static int ProductDisplayTicketDiscountInformationBackground = 2131034472;
			
			// aapt resource value: 0x7f050169
			public static int ProductDisplayTicketDiscountInformationBackgroundGooglePay = 2131034473;
			
			// aapt resource value: 0x7f05016a
			public static int ProductDisplayTicketDiscountInformationContent = 2131034474;
			
			// aapt resource value: 0x7f05016b
			public static int ProductDisplayTicketDiscountInformationContentGooglePay = 2131034475;
			
			// aapt resource value: 0x7f05016c
			public static int ProductDisplayTicketInfoIcon = 2131034476;
			
			// aapt resource value: 0x7f05016d
			public static int ProductGroupDetail = 2131034477;
			
			// aapt resource value: 0x7f050170
			public static int ProductGroupsDivider = 2131034480;
			
			// aapt resource value: 0x7f050171
			public static int ProductGroupsTypedLocationImage = 2131034481;
			
			// aapt resource value: 0x7f05016e
			public static int ProductGroupTitle = 2131034478;
			
			// aapt resource value: 0x7f05016f
			public static int ProductGroupTypeModelBackground = 2131034479;
			
			// aapt resource value: 0x7f050172
			public static int ProductParameterActivityIndicator = 2131034482;
			
			// aapt resource value: 0x7f050173
			public static int ProductParameterBackground = 2131034483;
			
			// aapt resource value: 0x7f050174
			public static int ProductParameterDetail = 2131034484;
			
			// aapt resource value: 0x7f050175
			public static int ProductParameterDivider = 2131034485;
			
			// aapt resource value: 0x7f050176
			public static int ProductParameterError = 2131034486;
			
			// aapt resource value: 0x7f050177
			public static int ProductParameterHeader = 2131034487;
			
			// aapt resource value: 0x7f050178
			public static int ProductParameterHorizontalLayoutBackground = 2131034488;
			
			// aapt resource value: 0x7f050179
			public static int ProductParameterHorizontalLayoutDivider = 2131034489;
			
			// aapt resource value: 0x7f05017a
			public static int ProductParameterHorizontalLayoutLabelLeft = 2131034490;
			
			// aapt resource value: 0x7f05017b
			public static int ProductParameterHorizontalLayoutLabelRight = 2131034491;
			
			// aapt resource value: 0x7f05017c
			public static int ProductParameterImageInactive = 2131034492;
			
			// aapt resource value: 0x7f05017d
			public static int ProductParameterIndicatorImage = 2131034493;
			
			// aapt resource value: 0x7f05017e
			public static int ProductParameterText = 2131034494;
			
			// aapt resource value: 0x7f05017f
			public static int ProductParameterTextInactive = 2131034495;
			
			// aapt resource value: 0x7f050180
			public static int ProductRelationalGroupImageBackground = 2131034496;
			
			// aapt resource value: 0x7f050181
			public static int RadioButtonBackground = 2131034497;
			
			// aapt resource value: 0x7f050182
			public static int RadioButtonCircle = 2131034498;
			
			// aapt resource value: 0x7f050183
			public static int RadioButtonCircleChecked = 2131034499;
			
			// aapt resource value: 0x7f050184
			public static int RadioButtonFrame = 2131034500;
			
			// aapt resource value: 0x7f050185
			public static int RadioButtonMenuBackground = 2131034501;
			
			// aapt resource value: 0x7f050186
			public static int RadioButtonMenuDetail = 2131034502;
			
			// aapt resource value: 0x7f050187
			public static int RadioButtonMenuFrame = 2131034503;
			
			// aapt resource value: 0x7f050188
			public static int RadioButtonMenuFrameBorder = 2131034504;
			
			// aapt resource value: 0x7f050189
			public static int RadioButtonMenuHeader = 2131034505;
			
			// aapt resource value: 0x7f05018a
			public static int RadioButtonText = 2131034506;
			
			// aapt resource value: 0x7f05018b
			public static int RegisterPayMethodProviderLabel = 2131034507;
			
			// aapt resource value: 0x7f050190
			public static int RelationalGroupModelBackground = 2131034512;
			
			// aapt resource value: 0x7f050191
			public static int RelationalGroupModelDivider = 2131034513;
			
			// aapt resource value: 0x7f050192
			public static int RelationalGroupModelOverlay = 2131034514;
			
			// aapt resource value: 0x7f050193
			public static int RelationalGroupModelShadow = 2131034515;
			
			// aapt resource value: 0x7f050194
			public static int RelationalGroupModelText = 2131034516;
			
			// aapt resource value: 0x7f050195
			public static int RelationalProductDisplayBundleTicketsActivatedBundleTickets = 2131034517;
			
			// aapt resource value: 0x7f050196
			public static int RelationalProductDisplayBundleTicketsDescription = 2131034518;
			
			// aapt resource value: 0x7f050197
			public static int RelationalProductDisplayBundleTicketsHeader = 2131034519;
			
			// aapt resource value: 0x7f050198
			public static int RelationalProductDisplayInfoWidgetImageClosed = 2131034520;
			
			// aapt resource value: 0x7f050199
			public static int RelationalProductDisplayInfoWidgetImageOpened = 2131034521;
			
			// aapt resource value: 0x7f05019a
			public static int RelationalProductDisplayInfoWidgetText = 2131034522;
			
			// aapt resource value: 0x7f05019b
			public static int RelationalProductDisplayInfoWidgetTitle = 2131034523;
			
			// aapt resource value: 0x7f05019c
			public static int RelationalProductDisplayPatternBackground = 2131034524;
			
			// aapt resource value: 0x7f05019d
			public static int RelationalProductDisplayPatternDetail = 2131034525;
			
			// aapt resource value: 0x7f05019e
			public static int RelationalProductDisplayPatternHeader = 2131034526;
			
			// aapt resource value: 0x7f05019f
			public static int RelationalProductDisplayPaymethod = 2131034527;
			
			// aapt resource value: 0x7f0501a0
			public static int RelationalProductDisplayShadow = 2131034528;
			
			// aapt resource value: 0x7f0501a1
			public static int RelationalTicketShopDestinationStationText = 2131034529;
			
			// aapt resource value: 0x7f0501a2
			public static int RelationalTicketShopDestinationStationTextWarning = 2131034530;
			
			// aapt resource value: 0x7f0501a3
			public static int RelationalTicketShopDivider = 2131034531;
			
			// aapt resource value: 0x7f0501a4
			public static int RelationalTicketShopImageViewLabel = 2131034532;
			
			// aapt resource value: 0x7f0501a5
			public static int RelationalTicketShopInputBackground = 2131034533;
			
			// aapt resource value: 0x7f0501a6
			public static int RelationalTicketShopInputShadow = 2131034534;
			
			// aapt resource value: 0x7f0501a7
			public static int RelationalTicketShopPayMethodEditIcon = 2131034535;
			
			// aapt resource value: 0x7f0501a8
			public static int RelationalTicketShopPresentationPageControl = 2131034536;
			
			// aapt resource value: 0x7f0501a9
			public static int RelationalTicketShopPresentationPageControlCurrent = 2131034537;
			
			// aapt resource value: 0x7f0501aa
			public static int RelationalTicketShopShoppingCartImage = 2131034538;
			
			// aapt resource value: 0x7f0501ab
			public static int RelationalTicketShopSpinner = 2131034539;
			
			// aapt resource value: 0x7f0501ac
			public static int RelationalTicketShopStartStationText = 2131034540;
			
			// aapt resource value: 0x7f0501ad
			public static int RelationalTicketShopStartStationTextWarning = 2131034541;
			
			// aapt resource value: 0x7f0501ae
			public static int RelationalTicketShopSwapImage = 2131034542;
			
			// aapt resource value: 0x7f0501af
			public static int RelationalTicketShopTicketInfoIcon = 2131034543;
			
			// aapt resource value: 0x7f0501b0
			public static int RelationalTicketShopTypedLocationImage = 2131034544;
			
			// aapt resource value: 0x7f05018c
			public static int RelationStationsItemBackground = 2131034508;
			
			// aapt resource value: 0x7f05018d
			public static int RelationStationsItemDestinationStation = 2131034509;
			
			// aapt resource value: 0x7f05018e
			public static int RelationStationsItemImage = 2131034510;
			
			// aapt resource value: 0x7f05018f
			public static int RelationStationsItemStartStation = 2131034511;
			
			// aapt resource value: 0x7f0501b1
			public static int RequestParamsSelectionAlertActionDescription = 2131034545;
			
			// aapt resource value: 0x7f0501b2
			public static int RequestParamsSelectionAlertActionDivider = 2131034546;
			
			// aapt resource value: 0x7f0501b3
			public static int RequestParamsSelectionAlertActionIndicator = 2131034547;
			
			// aapt resource value: 0x7f0501b4
			public static int RequestParamsSelectionAlertActionValue = 2131034548;
			
			// aapt resource value: 0x7f0501b5
			public static int ResourceViewDivider = 2131034549;
			
			// aapt resource value: 0x7f0501b6
			public static int ResourceViewId = 2131034550;
			
			// aapt resource value: 0x7f0501b7
			public static int ResourceViewScreen = 2131034551;
			
			// aapt resource value: 0x7f0501b8
			public static int ResourceViewText = 2131034552;
			
			// aapt resource value: 0x7f0501b9
			public static int ResourceViewType = 2131034553;
			
			// aapt resource value: 0x7f050504
			public static int ripple_material_dark = 2131035396;
			
			// aapt resource value: 0x7f050505
			public static int ripple_material_light = 2131035397;
			
			// aapt resource value: 0x7f050506
			public static int secondary_text_default_material_dark = 2131035398;
			
			// aapt resource value: 0x7f050507
			public static int secondary_text_default_material_light = 2131035399;
			
			// aapt resource value: 0x7f050508
			public static int secondary_text_disabled_material_dark = 2131035400;
			
			// aapt resource value: 0x7f050509
			public static int secondary_text_disabled_material_light = 2131035401;
			
			// aapt resource value: 0x7f0501ba
			public static int SettingsItemBackground = 2131034554;
			
			// aapt resource value: 0x7f0501bb
			public static int ShoppingCartBackground = 2131034555;
			
			// aapt resource value: 0x7f0501bc
			public static int ShoppingCartHeader = 2131034556;
			
			// aapt resource value: 0x7f0501bd
			public static int ShoppingCartSumItemBackground = 2131034557;
			
			// aapt resource value: 0x7f0501be
			public static int ShoppingCartSumPrice = 2131034558;
			
			// aapt resource value: 0x7f0501bf
			public static int SimpleTextInputAdditionalActionImage = 2131034559;
			
			// aapt resource value: 0x7f0501c0
			public static int SimpleTextInputBackground = 2131034560;
			
			// aapt resource value: 0x7f0501c1
			public static int SimpleTextInputDivider = 2131034561;
			
			// aapt resource value: 0x7f0501c2
			public static int SimpleTextInputErrorText = 2131034562;
			
			// aapt resource value: 0x7f0501c3
			public static int SimpleTextInputHeaderText = 2131034563;
			
			// aapt resource value: 0x7f0501c4
			public static int SimpleTextInputPlaceholderText = 2131034564;
			
			// aapt resource value: 0x7f0501c5
			public static int SimpleTextInputTextFieldBackground = 2131034565;
			
			// aapt resource value: 0x7f0501c6
			public static int SimpleTextInputTextFieldBorder = 2131034566;
			
			// aapt resource value: 0x7f0501c7
			public static int SimpleTextInputTextFieldHighlightedBackground = 2131034567;
			
			// aapt resource value: 0x7f0501c8
			public static int SimpleTextInputTextFieldText = 2131034568;
			
			// aapt resource value: 0x7f0501c9
			public static int SimpleTextInputTextFieldUnderline = 2131034569;
			
			// aapt resource value: 0x7f0501ca
			public static int SimpleTextInputTextFieldUnderlineInactive = 2131034570;
			
			// aapt resource value: 0x7f0501cb
			public static int SingleDropDownDivider = 2131034571;
			
			// aapt resource value: 0x7f0501cc
			public static int SingleRequestParamsAlertActionDivider = 2131034572;
			
			// aapt resource value: 0x7f0501cd
			public static int SingleRequestParamsAlertActionLabel = 2131034573;
			
			// aapt resource value: 0x7f0501ce
			public static int SingleRequestParamsSelectionBackground = 2131034574;
			
			// aapt resource value: 0x7f0501cf
			public static int SingleRequestParamsSelectionDivider = 2131034575;
			
			// aapt resource value: 0x7f0501d0
			public static int SingleRequestParamsSelectionTitle = 2131034576;
			
			// aapt resource value: 0x7f0501d1
			public static int SingleTicketBackground = 2131034577;
			
			// aapt resource value: 0x7f0501d2
			public static int SingleTicketCount = 2131034578;
			
			// aapt resource value: 0x7f0501d3
			public static int SingleTicketDeleteIcon = 2131034579;
			
			// aapt resource value: 0x7f0501d4
			public static int SingleTicketDetailLabel = 2131034580;
			
			// aapt resource value: 0x7f0501d5
			public static int SingleTicketDivider = 2131034581;
			
			// aapt resource value: 0x7f0501d6
			public static int SingleTicketHeaderLabel = 2131034582;
			
			// aapt resource value: 0x7f0501d7
			public static int SingleTicketHistoryDetail = 2131034583;
			
			// aapt resource value: 0x7f0501d8
			public static int SingleTicketHistoryFavouriteImage = 2131034584;
			
			// aapt resource value: 0x7f0501d9
			public static int SingleTicketHistoryFavouriteImageActive = 2131034585;
			
			// aapt resource value: 0x7f0501da
			public static int SingleTicketHistoryHeader = 2131034586;
			
			// aapt resource value: 0x7f0501db
			public static int SingleTicketHistoryItemBackground = 2131034587;
			
			// aapt resource value: 0x7f0501dc
			public static int SingleTicketHistoryItemDetail = 2131034588;
			
			// aapt resource value: 0x7f0501dd
			public static int SingleTicketHistoryItemDivider = 2131034589;
			
			// aapt resource value: 0x7f0501de
			public static int SingleTicketHistoryItemHeader = 2131034590;
			
			// aapt resource value: 0x7f0501df
			public static int SingleTicketInfoIcon = 2131034591;
			
			// aapt resource value: 0x7f0501e0
			public static int SingleTicketInfoImage = 2131034592;
			
			// aapt resource value: 0x7f0501e1
			public static int SingleTicketInfoImageDisabled = 2131034593;
			
			// aapt resource value: 0x7f0501e2
			public static int SingleTicketPrice = 2131034594;
			
			// aapt resource value: 0x7f0501e3
			public static int SingleTicketPriceLevelLabel = 2131034595;
			
			// aapt resource value: 0x7f0501e4
			public static int SingleTicketStartPointLabel = 2131034596;
			
			// aapt resource value: 0x7f0501e5
			public static int SingleTicketTariffClassAndPriceLabel = 2131034597;
			
			// aapt resource value: 0x7f0501e6
			public static int SingleTicketValidityLabel = 2131034598;
			
			// aapt resource value: 0x7f0501e7
			public static int StartLoading = 2131034599;
			
			// aapt resource value: 0x7f0501e8
			public static int StationModelBackground = 2131034600;
			
			// aapt resource value: 0x7f0501e9
			public static int StationModelDistance = 2131034601;
			
			// aapt resource value: 0x7f0501ea
			public static int StationModelDivider = 2131034602;
			
			// aapt resource value: 0x7f0501eb
			public static int StationModelName = 2131034603;
			
			// aapt resource value: 0x7f0501ec
			public static int StationMonitorDetailBackground = 2131034604;
			
			// aapt resource value: 0x7f0501ed
			public static int StationMonitorDetailBadge = 2131034605;
			
			// aapt resource value: 0x7f0501ee
			public static int StationMonitorDetailDivider = 2131034606;
			
			// aapt resource value: 0x7f0501ef
			public static int StationMonitorDetailFavouriteImageActive = 2131034607;
			
			// aapt resource value: 0x7f0501f0
			public static int StationMonitorDetailFavouriteImageInactive = 2131034608;
			
			// aapt resource value: 0x7f0501f1
			public static int StationMonitorDetailIndicator = 2131034609;
			
			// aapt resource value: 0x7f0501f2
			public static int StationMonitorDetailInfoBackground = 2131034610;
			
			// aapt resource value: 0x7f0501f3
			public static int StationMonitorDetailShadow = 2131034611;
			
			// aapt resource value: 0x7f0501f4
			public static int StationMonitorDetailText = 2131034612;
			
			// aapt resource value: 0x7f0501f5
			public static int StationMonitorDetailTextInfo = 2131034613;
			
			// aapt resource value: 0x7f0501f6
			public static int StationMonitorDetailTypedLocationImage = 2131034614;
			
			// aapt resource value: 0x7f0501f7
			public static int StationMonitorFilterAndTimeBackground = 2131034615;
			
			// aapt resource value: 0x7f0501f8
			public static int StationMonitorInputBackground = 2131034616;
			
			// aapt resource value: 0x7f0501f9
			public static int StationMonitorLastSearches = 2131034617;
			
			// aapt resource value: 0x7f0501fa
			public static int StationMonitorLocationImage = 2131034618;
			
			// aapt resource value: 0x7f0501fb
			public static int StationMonitorModelBackground = 2131034619;
			
			// aapt resource value: 0x7f0501fc
			public static int StationMonitorModelDivider = 2131034620;
			
			// aapt resource value: 0x7f0501fd
			public static int StationMonitorModelShadow = 2131034621;
			
			// aapt resource value: 0x7f0501fe
			public static int StationMonitorModelText = 2131034622;
			
			// aapt resource value: 0x7f0501ff
			public static int StationMonitorStopType = 2131034623;
			
			// aapt resource value: 0x7f050200
			public static int StationMonitorTimeImage = 2131034624;
			
			// aapt resource value: 0x7f050201
			public static int StationMonitorTimeLabel = 2131034625;
			
			// aapt resource value: 0x7f050202
			public static int StatusbarBackground = 2131034626;
			
			// aapt resource value: 0x7f050203
			public static int StatusbarBackgroundAndroid = 2131034627;
			
			// aapt resource value: 0x7f050204
			public static int StatusbarContent = 2131034628;
			
			// aapt resource value: 0x7f050205
			public static int StepperCurrentValueText = 2131034629;
			
			// aapt resource value: 0x7f050206
			public static int StepperIconsBackground = 2131034630;
			
			// aapt resource value: 0x7f050207
			public static int StepperIconsForeground = 2131034631;
			
			// aapt resource value: 0x7f050208
			public static int StepperItemBackground = 2131034632;
			
			// aapt resource value: 0x7f050209
			public static int StepperItemDescription = 2131034633;
			
			// aapt resource value: 0x7f05020a
			public static int SubscriptionDisplayModelBackground = 2131034634;
			
			// aapt resource value: 0x7f05020b
			public static int SubscriptionDisplayModelImage = 2131034635;
			
			// aapt resource value: 0x7f05020c
			public static int SubscriptionDisplayModelLine = 2131034636;
			
			// aapt resource value: 0x7f05020d
			public static int SubscriptionDisplayModelText = 2131034637;
			
			// aapt resource value: 0x7f05020e
			public static int SwitchItemBackground = 2131034638;
			
			// aapt resource value: 0x7f05020f
			public static int SwitchItemDetail = 2131034639;
			
			// aapt resource value: 0x7f050210
			public static int SwitchItemDivider = 2131034640;
			
			// aapt resource value: 0x7f050211
			public static int SwitchItemHeader = 2131034641;
			
			// aapt resource value: 0x7f050212
			public static int SwitchItemInvertedDetail = 2131034642;
			
			// aapt resource value: 0x7f050213
			public static int SwitchItemInvertedDivider = 2131034643;
			
			// aapt resource value: 0x7f050214
			public static int SwitchItemInvertedHeader = 2131034644;
			
			// aapt resource value: 0x7f050215
			public static int SwitchItemInvertedSwitchBackground = 2131034645;
			
			// aapt resource value: 0x7f050216
			public static int SwitchItemInvertedSwitchTint = 2131034646;
			
			// aapt resource value: 0x7f050217
			public static int SwitchItemInvertedSwitchTintOn = 2131034647;
			
			// aapt resource value: 0x7f050218
			public static int SwitchItemSwitchBackground = 2131034648;
			
			// aapt resource value: 0x7f050219
			public static int SwitchItemSwitchTint = 2131034649;
			
			// aapt resource value: 0x7f05021a
			public static int SwitchItemSwitchTintOn = 2131034650;
			
			// aapt resource value: 0x7f05050a
			public static int switch_thumb_disabled_material_dark = 2131035402;
			
			// aapt resource value: 0x7f05050b
			public static int switch_thumb_disabled_material_light = 2131035403;
			
			// aapt resource value: 0x7f05050c
			public static int switch_thumb_material_dark = 2131035404;
			
			// aapt resource value: 0x7f05050d
			public static int switch_thumb_material_light = 2131035405;
			
			// aapt resource value: 0x7f05050e
			public static int switch_thumb_normal_material_dark = 2131035406;
			
			// aapt resource value: 0x7f05050f
			public static int switch_thumb_normal_material_light = 2131035407;
			
			// aapt resource value: 0x7f05021b
			public static int TabBackground = 2131034651;
			
			// aapt resource value: 0x7f05021c
			public static int TabBackgroundSelected = 2131034652;
			
			// aapt resource value: 0x7f05021d
			public static int TabCategoryButtonBackgroundActive = 2131034653;
			
			// aapt resource value: 0x7f05021e
			public static int TabCategoryButtonBackgroundInactive = 2131034654;
			
			// aapt resource value: 0x7f05021f
			public static int TabCategoryButtonBorderActive = 2131034655;
			
			// aapt resource value: 0x7f050220
			public static int TabCategoryButtonBorderInactive = 2131034656;
			
			// aapt resource value: 0x7f050221
			public static int TabCategoryButtonContentActive = 2131034657;
			
			// aapt resource value: 0x7f050222
			public static int TabCategoryButtonContentInactive = 2131034658;
			
			// aapt resource value: 0x7f050223
			public static int TabContent = 2131034659;
			
			// aapt resource value: 0x7f050224
			public static int TabContentSelected = 2131034660;
			
			// aapt resource value: 0x7f050225
			public static int TariffPointSelectionGoogleMapFullScreenButtonBackground = 2131034661;
			
			// aapt resource value: 0x7f050226
			public static int TariffPointSelectionGoogleMapFullScreenButtonShadow = 2131034662;
			
			// aapt resource value: 0x7f050227
			public static int TariffPointSelectionGoogleMapFullScreenButtonTint = 2131034663;
			
			// aapt resource value: 0x7f050228
			public static int TariffPointSelectionGoogleMapLocateButtonBackground = 2131034664;
			
			// aapt resource value: 0x7f050229
			public static int TariffPointSelectionGoogleMapLocateButtonShadow = 2131034665;
			
			// aapt resource value: 0x7f05022a
			public static int TariffPointSelectionGoogleMapLocateButtonTint = 2131034666;
			
			// aapt resource value: 0x7f05022b
			public static int TariffPointSelectionGoogleMapNoStationsLabel = 2131034667;
			
			// aapt resource value: 0x7f05022c
			public static int TariffPointSelectionGoogleMapNoStationsLabelBackground = 2131034668;
			
			// aapt resource value: 0x7f05022d
			public static int TariffPointSelectionGoogleMapSpinner = 2131034669;
			
			// aapt resource value: 0x7f05022e
			public static int TariffPointSelectionGoogleMapSpinnerBackground = 2131034670;
			
			// aapt resource value: 0x7f05022f
			public static int TariffPointSelectionGoogleMapSpinnerShadow = 2131034671;
			
			// aapt resource value: 0x7f050230
			public static int TariffPointSelectionHeader = 2131034672;
			
			// aapt resource value: 0x7f050231
			public static int TariffPointSelectionMapSelectedStation = 2131034673;
			
			// aapt resource value: 0x7f050232
			public static int TariffPointSelectionNoGPSBackground = 2131034674;
			
			// aapt resource value: 0x7f050233
			public static int TariffPointSelectionNoGPSImage = 2131034675;
			
			// aapt resource value: 0x7f050234
			public static int TariffPointSelectionNoGPSLabel = 2131034676;
			
			// aapt resource value: 0x7f050235
			public static int TariffPointSelectionNoGPSLabelClick = 2131034677;
			
			// aapt resource value: 0x7f050236
			public static int TariffPointSelectionSearchDeleteSearchTextImage = 2131034678;
			
			// aapt resource value: 0x7f050237
			public static int TariffPointSelectionSearchDivider = 2131034679;
			
			// aapt resource value: 0x7f050238
			public static int TariffPointSelectionSearchImage = 2131034680;
			
			// aapt resource value: 0x7f050239
			public static int TariffPointSelectionSearchImages = 2131034681;
			
			// aapt resource value: 0x7f05023a
			public static int TariffPointSelectionSearchImagesText = 2131034682;
			
			// aapt resource value: 0x7f05023b
			public static int TariffPointSelectionSelectButtonHoldingBackground = 2131034683;
			
			// aapt resource value: 0x7f05023c
			public static int TariffPointSelectionSelectButtonHoldingShadow = 2131034684;
			
			// aapt resource value: 0x7f05023d
			public static int TariffZoneName = 2131034685;
			
			// aapt resource value: 0x7f05023e
			public static int TextInputWidgetEnquiryTextFieldBackground = 2131034686;
			
			// aapt resource value: 0x7f05023f
			public static int TextInputWidgetEnquiryTextFieldBorder = 2131034687;
			
			// aapt resource value: 0x7f050240
			public static int TextInputWidgetEnquiryTextFieldHighlightedBackground = 2131034688;
			
			// aapt resource value: 0x7f050241
			public static int TextInputWidgetEnquiryTextFieldPlaceholder = 2131034689;
			
			// aapt resource value: 0x7f050242
			public static int TextInputWidgetEnquiryTextFieldText = 2131034690;
			
			// aapt resource value: 0x7f050243
			public static int TextItemBackground = 2131034691;
			
			// aapt resource value: 0x7f050244
			public static int TextItemText = 2131034692;
			
			// aapt resource value: 0x7f050245
			public static int TextItemTextCreditCardLogPayInfo = 2131034693;
			
			// aapt resource value: 0x7f050246
			public static int TicketBackground = 2131034694;
			
			// aapt resource value: 0x7f050247
			public static int TicketGroupPresentationHeader = 2131034695;
			
			// aapt resource value: 0x7f050248
			public static int TicketHistoryItemBackground = 2131034696;
			
			// aapt resource value: 0x7f050249
			public static int TicketHistoryItemDetail = 2131034697;
			
			// aapt resource value: 0x7f05024a
			public static int TicketHistoryItemHeader = 2131034698;
			
			// aapt resource value: 0x7f05024b
			public static int TicketHistoryItemIndicatorImage = 2131034699;
			
			// aapt resource value: 0x7f05024c
			public static int TicketHolderItemBackground = 2131034700;
			
			// aapt resource value: 0x7f05024d
			public static int TicketHolderItemBorder = 2131034701;
			
			// aapt resource value: 0x7f05024e
			public static int TicketHolderItemDetail = 2131034702;
			
			// aapt resource value: 0x7f05024f
			public static int TicketHolderItemHeader = 2131034703;
			
			// aapt resource value: 0x7f050250
			public static int TicketItemBackground = 2131034704;
			
			// aapt resource value: 0x7f050251
			public static int TicketItemFrom = 2131034705;
			
			// aapt resource value: 0x7f050252
			public static int TicketItemFromDesc = 2131034706;
			
			// aapt resource value: 0x7f050253
			public static int TicketItemHeader = 2131034707;
			
			// aapt resource value: 0x7f050254
			public static int TicketItemHoldingBackground = 2131034708;
			
			// aapt resource value: 0x7f050255
			public static int TicketItemIndicatorImage = 2131034709;
			
			// aapt resource value: 0x7f050256
			public static int TicketItemPurchaseDate = 2131034710;
			
			// aapt resource value: 0x7f050257
			public static int TicketItemShadow = 2131034711;
			
			// aapt resource value: 0x7f050258
			public static int TicketItemSpatialValidity = 2131034712;
			
			// aapt resource value: 0x7f050259
			public static int TicketItemTo = 2131034713;
			
			// aapt resource value: 0x7f05025a
			public static int TicketItemToDesc = 2131034714;
			
			// aapt resource value: 0x7f05025b
			public static int TicketItemValidFrom = 2131034715;
			
			// aapt resource value: 0x7f05025c
			public static int TicketItemValidSince = 2131034716;
			
			// aapt resource value: 0x7f05025d
			public static int TicketItemValidUntil = 2131034717;
			
			// aapt resource value: 0x7f05025e
			public static int TicketItemVia = 2131034718;
			
			// aapt resource value: 0x7f05025f
			public static int TicketItemViaDesc = 2131034719;
			
			// aapt resource value: 0x7f050260
			public static int TicketProgressBarInvalidEndBackground = 2131034720;
			
			// aapt resource value: 0x7f050261
			public static int TicketProgressBarInvalidEndForeground = 2131034721;
			
			// aapt resource value: 0x7f050262
			public static int TicketProgressBarInvalidStartBackground = 2131034722;
			
			// aapt resource value: 0x7f050263
			public static int TicketProgressBarInvalidStartForeground = 2131034723;
			
			// aapt resource value: 0x7f050264
			public static int TicketProgressBarInvalidTime = 2131034724;
			
			// aapt resource value: 0x7f050265
			public static int TicketProgressBarValidEndBackground = 2131034725;
			
			// aapt resource value: 0x7f050266
			public static int TicketProgressBarValidEndForeground = 2131034726;
			
			// aapt resource value: 0x7f050267
			public static int TicketProgressBarValidStartBackground = 2131034727;
			
			// aapt resource value: 0x7f050268
			public static int TicketProgressBarValidStartForeground = 2131034728;
			
			// aapt resource value: 0x7f050269
			public static int TicketProgressBarValidTime = 2131034729;
			
			// aapt resource value: 0x7f05026a
			public static int TicketShopLoadingDescription = 2131034730;
			
			// aapt resource value: 0x7f05026b
			public static int TicketShopLoadingSpinner = 2131034731;
			
			// aapt resource value: 0x7f05026c
			public static int TicketShopPatternCartButtonBackground = 2131034732;
			
			// aapt resource value: 0x7f05026d
			public static int TicketShopPatternCartButtonContent = 2131034733;
			
			// aapt resource value: 0x7f05026e
			public static int TicketShopPatternTitle = 2131034734;
			
			// aapt resource value: 0x7f050510
			public static int tooltip_background_dark = 2131035408;
			
			// aapt resource value: 0x7f050511
			public static int tooltip_background_light = 2131035409;
			
			// aapt resource value: 0x7f05026f
			public static int TravelEnquiryConnectionModelBackground = 2131034735;
			
			// aapt resource value: 0x7f050270
			public static int TravelEnquiryConnectionModelDivider = 2131034736;
			
			// aapt resource value: 0x7f050271
			public static int TravelEnquiryConnectionModelImage = 2131034737;
			
			// aapt resource value: 0x7f050272
			public static int TravelEnquiryConnectionModelShadow = 2131034738;
			
			// aapt resource value: 0x7f050273
			public static int TravelEnquiryConnectionModelText = 2131034739;
			
			// aapt resource value: 0x7f050274
			public static int TravelInformationModelBackground = 2131034740;
			
			// aapt resource value: 0x7f050275
			public static int TravelInformationModelDivider = 2131034741;
			
			// aapt resource value: 0x7f050276
			public static int TravelInformationModelShadow = 2131034742;
			
			// aapt resource value: 0x7f050277
			public static int TravelInformationModelText = 2131034743;
			
			// aapt resource value: 0x7f050278
			public static int TravelPointsDestination = 2131034744;
			
			// aapt resource value: 0x7f050279
			public static int TravelPointsDestinationDescription = 2131034745;
			
			// aapt resource value: 0x7f05027a
			public static int TravelPointsStart = 2131034746;
			
			// aapt resource value: 0x7f05027b
			public static int TravelPointsStartDescription = 2131034747;
			
			// aapt resource value: 0x7f05027c
			public static int TravelPointsVia = 2131034748;
			
			// aapt resource value: 0x7f05027d
			public static int TravelPointsViaDescription = 2131034749;
			
			// aapt resource value: 0x7f05027e
			public static int UserNotificationTicketShopBackground = 2131034750;
			
			// aapt resource value: 0x7f05027f
			public static int UserNotificationTicketShopForeground = 2131034751;
			
			// aapt resource value: 0x7f050280
			public static int UserNotificationTicketWalletBackground = 2131034752;
			
			// aapt resource value: 0x7f050281
			public static int UserNotificationTicketWalletForeground = 2131034753;
			
			// aapt resource value: 0x7f050282
			public static int WalletFavoriteButton = 2131034754;
			
			// aapt resource value: 0x7f050283
			public static int WalletHistoryButton = 2131034755;
			
			// aapt resource value: 0x7f050284
			public static int WalletImage = 2131034756;
			
			// aapt resource value: 0x7f050285
			public static int WalletImageLabel = 2131034757;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
		}
	}
}
#pragma warning restore 1591
