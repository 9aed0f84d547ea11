#pragma warning disable 1591

namespace GMAT.Android
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public static void UpdateIdValues()
        {
        }

        public partial class Animation
        {
            // aapt resource value: 0x7f040000
            public const int translateOut = 2130968576;

            static Animation() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Animation() {
            }
        }

        public partial class Attribute
        {
            // aapt resource value: 0x7f010000
            public const int MvxBind = 2130771968;

            // aapt resource value: 0x7f010004
            public const int MvxDropDownItemTemplate = 2130771972;

            // aapt resource value: 0x7f010003
            public const int MvxItemTemplate = 2130771971;

            // aapt resource value: 0x7f010001
            public const int MvxLang = 2130771969;

            // aapt resource value: 0x7f010005
            public const int MvxSource = 2130771973;

            // aapt resource value: 0x7f010002
            public const int MvxTemplate = 2130771970;

            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute() {
            }
        }

        public partial class Drawable
        {
            // aapt resource value: 0x7f020000
            public const int black_A = 2130837504;

            // aapt resource value: 0x7f020001
            public const int black_B = 2130837505;

            // aapt resource value: 0x7f020002
            public const int black_C = 2130837506;

            // aapt resource value: 0x7f020003
            public const int black_D = 2130837507;

            // aapt resource value: 0x7f020004
            public const int black_E = 2130837508;

            // aapt resource value: 0x7f020005
            public const int black_flag = 2130837509;

            // aapt resource value: 0x7f020006
            public const int border_black = 2130837510;

            // aapt resource value: 0x7f020007
            public const int correct = 2130837511;

            // aapt resource value: 0x7f02002a
            public const int cross_mark = 2130837546;

            // aapt resource value: 0x7f020008
            public const int dots = 2130837512;

            // aapt resource value: 0x7f02002b
            public const int exclamation_mark = 2130837547;

            // aapt resource value: 0x7f020019
            public const int FlagGrey = 2130837529;

            // aapt resource value: 0x7f02001a
            public const int FlagYellow = 2130837530;

            // aapt resource value: 0x7f020009
            public const int green_A = 2130837513;

            // aapt resource value: 0x7f02000a
            public const int green_B = 2130837514;

            // aapt resource value: 0x7f02000b
            public const int green_C = 2130837515;

            // aapt resource value: 0x7f02000c
            public const int green_D = 2130837516;

            // aapt resource value: 0x7f02000d
            public const int green_E = 2130837517;

            // aapt resource value: 0x7f02000e
            public const int Icon = 2130837518;

            // aapt resource value: 0x7f02000f
            public const int incorrect = 2130837519;

            // aapt resource value: 0x7f02001b
            public const int List_Dark_A_W = 2130837531;

            // aapt resource value: 0x7f02001c
            public const int List_Dark_B_W = 2130837532;

            // aapt resource value: 0x7f02001d
            public const int List_Dark_C_W = 2130837533;

            // aapt resource value: 0x7f02001e
            public const int List_Dark_D_W = 2130837534;

            // aapt resource value: 0x7f02001f
            public const int List_Dark_E_W = 2130837535;

            // aapt resource value: 0x7f020020
            public const int List_Green_A_w = 2130837536;

            // aapt resource value: 0x7f020021
            public const int List_Green_B_w = 2130837537;

            // aapt resource value: 0x7f020022
            public const int List_Green_C_w = 2130837538;

            // aapt resource value: 0x7f020023
            public const int List_Green_D_w = 2130837539;

            // aapt resource value: 0x7f020024
            public const int List_Green_E_w = 2130837540;

            // aapt resource value: 0x7f020025
            public const int List_NoFill_A_W = 2130837541;

            // aapt resource value: 0x7f020026
            public const int List_NoFill_B_W = 2130837542;

            // aapt resource value: 0x7f020027
            public const int List_NoFill_C_W = 2130837543;

            // aapt resource value: 0x7f020028
            public const int List_NoFill_D_W = 2130837544;

            // aapt resource value: 0x7f020029
            public const int List_NoFill_E_W = 2130837545;

            // aapt resource value: 0x7f020010
            public const int next = 2130837520;

            // aapt resource value: 0x7f020011
            public const int red_A = 2130837521;

            // aapt resource value: 0x7f020012
            public const int red_B = 2130837522;

            // aapt resource value: 0x7f020013
            public const int red_C = 2130837523;

            // aapt resource value: 0x7f020014
            public const int red_D = 2130837524;

            // aapt resource value: 0x7f020015
            public const int red_E = 2130837525;

            // aapt resource value: 0x7f020016
            public const int skipped = 2130837526;

            // aapt resource value: 0x7f020017
            public const int splash = 2130837527;

            // aapt resource value: 0x7f020018
            public const int white_flag = 2130837528;

            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable() {
            }
        }

        public partial class Id
        {
            // aapt resource value: 0x7f050065
            public const int aboutTextView = 2131034213;

            // aapt resource value: 0x7f050066
            public const int barImageButton = 2131034214;

            // aapt resource value: 0x7f050058
            public const int ButtonSwitch = 2131034200;

            // aapt resource value: 0x7f050045
            public const int FlyOutContainer = 2131034181;

            // aapt resource value: 0x7f050001
            public const int FlyOutContent = 2131034113;

            // aapt resource value: 0x7f050051
            public const int FlyOutMenu = 2131034193;

            // aapt resource value: 0x7f050067
            public const int helpTextView = 2131034215;

            // aapt resource value: 0x7f050059
            public const int IconMarkerCheck = 2131034201;

            // aapt resource value: 0x7f050068
            public const int layout2 = 2131034216;

            // aapt resource value: 0x7f050069
            public const int linearLayout = 2131034217;

            // aapt resource value: 0x7f05006a
            public const int linearLayoutMenu = 2131034218;

            // aapt resource value: 0x7f05006b
            public const int linearLayoutSlider = 2131034219;

            // aapt resource value: 0x7f05006d
            public const int listViewMcq = 2131034221;

            // aapt resource value: 0x7f05005a
            public const int ListViewQuestionDetail = 2131034202;

            // aapt resource value: 0x7f05005b
            public const int ListViewSummary = 2131034203;

            // aapt resource value: 0x7f05006c
            public const int lisViewMcq1 = 2131034220;

            // aapt resource value: 0x7f05005c
            public const int MenuContainer = 2131034204;

            // aapt resource value: 0x7f050000
            public const int MvxBindingTagUnique = 2131034112;

            // aapt resource value: 0x7f050040
            public const int buttonSwitchClick = 2131034176;

            // aapt resource value: 0x7f050053
            public const int imageView1 = 2131034195;

            // aapt resource value: 0x7f050005
            public const int imageView2 = 2131034117;

            // aapt resource value: 0x7f05001a
            public const int imageViewA = 2131034138;

            // aapt resource value: 0x7f05001f
            public const int imageViewArrow = 2131034143;

            // aapt resource value: 0x7f05001b
            public const int imageViewB = 2131034139;

            // aapt resource value: 0x7f05001c
            public const int imageViewC = 2131034140;

            // aapt resource value: 0x7f05001d
            public const int imageViewD = 2131034141;

            // aapt resource value: 0x7f05001e
            public const int imageViewE = 2131034142;

            // aapt resource value: 0x7f050019
            public const int imageViewFlag = 2131034137;

            // aapt resource value: 0x7f050003
            public const int imageViewIcon = 2131034115;

            // aapt resource value: 0x7f050012
            public const int imageViewMenu = 2131034130;

            // aapt resource value: 0x7f05004b
            public const int imageViewQuestion = 2131034187;

            // aapt resource value: 0x7f050047
            public const int imageViewStatus = 2131034183;

            // aapt resource value: 0x7f050020
            public const int layoutMenu = 2131034144;

            // aapt resource value: 0x7f050006
            public const int linearLayout1 = 2131034118;

            // aapt resource value: 0x7f05000b
            public const int linearLayout2 = 2131034123;

            // aapt resource value: 0x7f050002
            public const int linearLayout3 = 2131034114;

            // aapt resource value: 0x7f050004
            public const int linearLayout4 = 2131034116;

            // aapt resource value: 0x7f05000e
            public const int linearLayout5 = 2131034126;

            // aapt resource value: 0x7f050024
            public const int linearLayout6 = 2131034148;

            // aapt resource value: 0x7f050025
            public const int linearLayout7 = 2131034149;

            // aapt resource value: 0x7f050026
            public const int linearLayout8 = 2131034150;

            // aapt resource value: 0x7f050027
            public const int linearLayout9 = 2131034151;

            // aapt resource value: 0x7f05000f
            public const int linearLayoutLoading = 2131034127;

            // aapt resource value: 0x7f050039
            public const int linearLayoutRangeSlider = 2131034169;

            // aapt resource value: 0x7f050022
            public const int linearLayoutSummary = 2131034146;

            // aapt resource value: 0x7f05003e
            public const int listViewPracticeDetailScore = 2131034174;

            // aapt resource value: 0x7f05003f
            public const int listViewQuestionDetail = 2131034175;

            // aapt resource value: 0x7f050017
            public const int listViewQuestionItems = 2131034135;

            // aapt resource value: 0x7f050018
            public const int listViewQuestionItems1 = 2131034136;

            // aapt resource value: 0x7f050010
            public const int progressBar1 = 2131034128;

            // aapt resource value: 0x7f05006e
            public const int questionView = 2131034222;

            // aapt resource value: 0x7f050021
            public const int scrollView1 = 2131034145;

            // aapt resource value: 0x7f050007
            public const int textView1 = 2131034119;

            // aapt resource value: 0x7f05000a
            public const int textView2 = 2131034122;

            // aapt resource value: 0x7f050014
            public const int textView3 = 2131034132;

            // aapt resource value: 0x7f050015
            public const int textView4 = 2131034133;

            // aapt resource value: 0x7f050056
            public const int textViewAbout = 2131034198;

            // aapt resource value: 0x7f050049
            public const int textViewAnswerContent = 2131034185;

            // aapt resource value: 0x7f05005d
            public const int TextViewAnswerContent = 2131034205;

            // aapt resource value: 0x7f050048
            public const int textViewAnswerTitle = 2131034184;

            // aapt resource value: 0x7f05005e
            public const int TextViewAnswerTitle = 2131034206;

            // aapt resource value: 0x7f05005f
            public const int TextViewContent = 2131034207;

            // aapt resource value: 0x7f05003a
            public const int textViewCorrect = 2131034170;

            // aapt resource value: 0x7f05006f
            public const int textViewCorrectAll = 2131034223;

            // aapt resource value: 0x7f05004e
            public const int textViewCorrectAnswer = 2131034190;

            // aapt resource value: 0x7f05004f
            public const int textViewCorrectAnswerContent = 2131034191;

            // aapt resource value: 0x7f050034
            public const int textViewCorrectOverall = 2131034164;

            // aapt resource value: 0x7f050028
            public const int textViewCorrectPractice = 2131034152;

            // aapt resource value: 0x7f05002c
            public const int textViewCorrectReview = 2131034156;

            // aapt resource value: 0x7f050030
            public const int textViewCorrectTest = 2131034160;

            // aapt resource value: 0x7f05003d
            public const int textViewDetailTitle = 2131034173;

            // aapt resource value: 0x7f05004a
            public const int textViewExplanation = 2131034186;

            // aapt resource value: 0x7f050060
            public const int TextViewExplanation = 2131034208;

            // aapt resource value: 0x7f050050
            public const int textViewExplanationContent = 2131034192;

            // aapt resource value: 0x7f050061
            public const int TextViewExplanationContent = 2131034209;

            // aapt resource value: 0x7f050054
            public const int textViewHelp = 2131034196;

            // aapt resource value: 0x7f05007d
            public const int textViewHome = 2131034237;

            // aapt resource value: 0x7f05003b
            public const int textViewIncorrect = 2131034171;

            // aapt resource value: 0x7f050070
            public const int textViewIncorrectAll = 2131034224;

            // aapt resource value: 0x7f050035
            public const int textViewIncorrectOverall = 2131034165;

            // aapt resource value: 0x7f050029
            public const int textViewIncorrectPractice = 2131034153;

            // aapt resource value: 0x7f05002d
            public const int textViewIncorrectReview = 2131034157;

            // aapt resource value: 0x7f050031
            public const int textViewIncorrectTest = 2131034161;

            // aapt resource value: 0x7f050038
            public const int textViewNumberOfQuestions = 2131034168;

            // aapt resource value: 0x7f050044
            public const int textViewOverallScore = 2131034180;

            // aapt resource value: 0x7f050081
            public const int textViewOverallSummary = 2131034241;

            // aapt resource value: 0x7f050016
            public const int textViewPercent = 2131034134;

            // aapt resource value: 0x7f05000d
            public const int textViewPercentAttempted = 2131034125;

            // aapt resource value: 0x7f05000c
            public const int textViewPercentCorrect = 2131034124;

            // aapt resource value: 0x7f050037
            public const int textViewPercentOverall = 2131034167;

            // aapt resource value: 0x7f05002b
            public const int textViewPercentPractice = 2131034155;

            // aapt resource value: 0x7f05002f
            public const int textViewPercentReview = 2131034159;

            // aapt resource value: 0x7f050033
            public const int textViewPercentTest = 2131034163;

            // aapt resource value: 0x7f050008
            public const int textViewPractice = 2131034120;

            // aapt resource value: 0x7f050041
            public const int textViewPracticeScore = 2131034177;

            // aapt resource value: 0x7f05007e
            public const int textViewPracticeSummary = 2131034238;

            // aapt resource value: 0x7f05004c
            public const int textViewQuestion = 2131034188;

            // aapt resource value: 0x7f050062
            public const int TextViewQuestion = 2131034210;

            // aapt resource value: 0x7f050046
            public const int textViewQuestionNumber = 2131034182;

            // aapt resource value: 0x7f050063
            public const int TextViewQuestionNumber = 2131034211;

            // aapt resource value: 0x7f05004d
            public const int textViewQuestionText = 2131034189;

            // aapt resource value: 0x7f050071
            public const int textViewQuestionTimer = 2131034225;

            // aapt resource value: 0x7f050013
            public const int textViewQuite = 2131034131;

            // aapt resource value: 0x7f050009
            public const int textViewReview = 2131034121;

            // aapt resource value: 0x7f050042
            public const int textViewReviewScore = 2131034178;

            // aapt resource value: 0x7f05007f
            public const int textViewReviewSummary = 2131034239;

            // aapt resource value: 0x7f050072
            public const int textViewScore = 2131034226;

            // aapt resource value: 0x7f050073
            public const int textViewScoreAll = 2131034227;

            // aapt resource value: 0x7f050074
            public const int textViewScorePractice = 2131034228;

            // aapt resource value: 0x7f050075
            public const int textViewScoreReview = 2131034229;

            // aapt resource value: 0x7f050076
            public const int textViewScoreTest = 2131034230;

            // aapt resource value: 0x7f05007b
            public const int textViewSettings = 2131034235;

            // aapt resource value: 0x7f05003c
            public const int textViewSkipped = 2131034172;

            // aapt resource value: 0x7f050077
            public const int textViewSkippedAll = 2131034231;

            // aapt resource value: 0x7f050036
            public const int textViewSkippedOverall = 2131034166;

            // aapt resource value: 0x7f05002a
            public const int textViewSkippedPractice = 2131034154;

            // aapt resource value: 0x7f05002e
            public const int textViewSkippedReview = 2131034158;

            // aapt resource value: 0x7f050032
            public const int textViewSkippedTest = 2131034162;

            // aapt resource value: 0x7f050078
            public const int textViewSliderText = 2131034232;

            // aapt resource value: 0x7f05007c
            public const int textViewSummary = 2131034236;

            // aapt resource value: 0x7f050023
            public const int textViewSummaryTitle = 2131034147;

            // aapt resource value: 0x7f05007a
            public const int textViewTest = 2131034234;

            // aapt resource value: 0x7f050043
            public const int textViewTestScore = 2131034179;

            // aapt resource value: 0x7f050080
            public const int textViewTestSummary = 2131034240;

            // aapt resource value: 0x7f050011
            public const int textViewTimer = 2131034129;

            // aapt resource value: 0x7f050064
            public const int TextViewTitle = 2131034212;

            // aapt resource value: 0x7f050079
            public const int textViewTitle = 2131034233;

            // aapt resource value: 0x7f050052
            public const int view1 = 2131034194;

            // aapt resource value: 0x7f050055
            public const int view2 = 2131034197;

            // aapt resource value: 0x7f050057
            public const int view3 = 2131034199;

            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id() {
            }
        }

        public partial class Layout
        {
            // aapt resource value: 0x7f030000
            public const int act_home = 2130903040;

            // aapt resource value: 0x7f030001
            public const int act_mcq = 2130903041;

            // aapt resource value: 0x7f030002
            public const int act_overallSummary = 2130903042;

            // aapt resource value: 0x7f030003
            public const int act_settings = 2130903043;

            // aapt resource value: 0x7f030004
            public const int act_summary = 2130903044;

            // aapt resource value: 0x7f030005
            public const int act_summaryList = 2130903045;

            // aapt resource value: 0x7f030014
            public const int AnswerLayout = 2130903060;

            // aapt resource value: 0x7f030006
            public const int FirstView = 2130903046;

            // aapt resource value: 0x7f030007
            public const int Home = 2130903047;

            // aapt resource value: 0x7f030008
            public const int imt_summaryListItem = 2130903048;

            // aapt resource value: 0x7f030009
            public const int itm_answerListItem = 2130903049;

            // aapt resource value: 0x7f03000a
            public const int itm_explanationListItem = 2130903050;

            // aapt resource value: 0x7f03000b
            public const int itm_questionListItem = 2130903051;

            // aapt resource value: 0x7f03000c
            public const int itm_reviewDetailListItem = 2130903052;

            // aapt resource value: 0x7f03000d
            public const int Mcq = 2130903053;

            // aapt resource value: 0x7f030015
            public const int McqQuestion = 2130903061;

            // aapt resource value: 0x7f03000e
            public const int MenuLayout = 2130903054;

            // aapt resource value: 0x7f03000f
            public const int OverallSummary = 2130903055;

            // aapt resource value: 0x7f030016
            public const int OverallSummaryView = 2130903062;

            // aapt resource value: 0x7f030017
            public const int ReviewDetailItemLayout = 2130903063;

            // aapt resource value: 0x7f030018
            public const int ReviewTopComponent = 2130903064;

            // aapt resource value: 0x7f030010
            public const int Settings = 2130903056;

            // aapt resource value: 0x7f030019
            public const int SettingsView = 2130903065;

            // aapt resource value: 0x7f030011
            public const int SplashScreen = 2130903057;

            // aapt resource value: 0x7f030012
            public const int Summary = 2130903058;

            // aapt resource value: 0x7f030013
            public const int SummaryList = 2130903059;

            // aapt resource value: 0x7f03001a
            public const int SummaryQuestionLayout = 2130903066;

            // aapt resource value: 0x7f03001b
            public const int SummaryView = 2130903067;

            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout() {
            }
        }

        public partial class String
        {
            // aapt resource value: 0x7f070001
            public const int ApplicationName = 2131165185;

            // aapt resource value: 0x7f070000
            public const int Hello = 2131165184;

            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String() {
            }
        }

        public partial class Style
        {
            // aapt resource value: 0x7f060000
            public const int Theme_Splash = 2131099648;

            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style() {
            }
        }

        public partial class Styleable
        {
            // aapt resource value: { 0x7f010000, 0x7f010001 }
            public static int[] MvxBinding = new int[] {
        2130771968,
        2130771969};

            // aapt resource value: { 0x7f010002 }
            public static int[] MvxControl = new int[] {
        2130771970};

            // aapt resource value: { 0x7f010005 }
            public static int[] MvxImageView = new int[] {
        2130771973};

            // aapt resource value: { 0x7f010003, 0x7f010004 }
            public static int[] MvxListView = new int[] {
        2130771971,
        2130771972 };
            
            // aapt resource value: 0x0
            public const int MvxBinding_MvxBind = 0;

            // aapt resource value: 1
            public const int MvxBinding_MvxLang = 1;

            // aapt resource value: 0
            public const int MvxControl_MvxTemplate = 0;

            // aapt resource value: 0
            public const int MvxImageView_MvxSource = 0;

            // aapt resource value: 1
            public const int MvxListView_MvxDropDownItemTemplate = 1;

            // aapt resource value: 0
            public const int MvxListView_MvxItemTemplate = 0;
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
