/*
 * Loads the user-interface strings for one language from an XML file embedded in the assembly and
 * exposes them as read-only properties of a single shared instance. When the runtime builds that
 * instance, the private constructor reads a language code from the HKLM registry and maps it to
 * "en" or "ru". It then streams the matching embedded XML and copies each recognised key/value
 * pair into its backing field through a private setter. After construction no code writes the
 * strings, so every caller sees the same values for the life of the process. Any key the XML lacks
 * stays null, and if the resource itself is missing the constructor finishes with every string
 * null.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml;
using Common.Core.Logging;
using Microsoft.Win32;
using Common.WinInterop.Helpers;

namespace Common.JalleNo.Localization
{
    /// <summary>
    /// Holds one backing field and one public property per UI string, plus _GUILanguage, which has
    /// no property. Adding a string takes three matching edits: a field, a property with a private
    /// setter, and a case in the switch in WriteGUIAttributes whose label equals the XML key
    /// exactly. An XML key without a case is read and dropped, and a case without an XML entry
    /// leaves its property null.
    /// </summary>
    public class SycLocalizedResoures
    {
        /// <summary>
        /// Holds the raw registry text, not a normalised code: a value of "RU" stays "RU" here, and
        /// only the constructor lowers it when picking a file. It is read once, by the constructor,
        /// and nothing exposes it.
        /// </summary>
        private string _GUILanguage;
        /// <summary>
        /// Every string field starts as null and gets a value only when the loaded XML contains an
        /// attribute element whose key matches its case label. A missing resource or a missing key
        /// leaves it null, so readers of these properties must allow for null.
        /// </summary>
        private string _CommonSubtitles;
        private string _PreferencesSubtitlesText1;
        private string _PreferencesSubtitlesText2;
        private string _ActivationResponseError;
        private string _PopupFinalizeContentMusic;
        private string _PopupFinalizeContentVideo;
        private string _PopupFinalizeContentRingtone;
        private string _DeviceTypeConverterContent1;
        private string _DeviceTypeConverterContent2;
        private string _CommonMusic;
        private string _CommonVideo;
        private string _CommonRingtone;
        private string _TrialExpirationString;
        private string _BottomViewContent1;
        private string _ItemsViewContent1;
        private string _ItemsViewContent2;
        private string _ItemsViewWatermarkText;
        private string _ItemsViewContent3;
        private string _CommonVideos;
        private string _ConvertSettingsViewContent1;
        private string _ConvertSettingsViewContent2;
        private string _CommonVideo1;
        private string _CommonAudio1;
        private string _CommonRingtone1;
        private string _ConvertSettingsViewContent3;
        private string _ConvertSettingsViewContent4;
        private string _ConvertSettingsViewContent5;
        private string _CommonWifi;
        private string _ConvertSettingsViewContent6;
        private string _ConvertSettingsViewContent7;
        private string _ConvertSettingsViewContent8;
        private string _ConvertSettingsViewContent9;
        private string _ConvertSettingsViewContent10;
        private string _ConvertSettingsViewContent11;
        private string _ConvertSettingsViewContent12;
        private string _AboutWindowContent1;
        private string _AboutWindowContent2;
        private string _AboutWindowContent3;
        private string _AboutWindowContent4;
        private string _AboutWindowContent5;
        private string _ExpirationWindowContent1;
        private string _ExpirationWindowContent2;
        private string _ExpirationWindowContent3;
        private string _ExpirationWindowContent4;
        private string _ExpirationWindowContent5;
        private string _ExpirationWindowContent6;
        private string _CommonAppTitle;
        private string _ExpirationWindowContent7;
        private string _ExpirationWindowContent8;
        private string _InstallDriversWindowContent1;
        private string _InstallDriversWindowContent2;
        private string _InstallDriversWindowContent3;
        private string _InstallDriversWindowContent4;
        private string _InstallDriversWindowContent5;
        private string _InstallDriversWindowContent6;
        private string _InstallDriversWindowContent7;
        private string _InstallDriversWindowContent8;
        private string _InstallDriversWindowContent9;
        private string _InstallDriversWindowContent10;
        private string _InstallDriversWindowContent11;
        private string _InstallDriversWindowContent12;
        private string _InstallDriversWindowContent13;
        private string _InstallDriversWindowContent14;
        private string _InstallDriversWindowContent15;
        private string _InstallDriversContactSupportBtn;
        private string _InstallDriversGoAheadBtn;
        private string _CommonPreferences;
        private string _CommonRequestTrial;
        private string _CommonRegister;
        private string _CommonFeedback;
        private string _CommonPrivacyPolicy;
        private string _CommonAbout;

        private string _MainWindowContent1;
        private string _MainWindowContent2;
        private string _MainWindowContent3;
        private string _PreferencesWindowContent1;
        private string _PreferencesWindowContent2;
        private string _PreferencesWindowContent3;
        private string _PreferencesWindowContent4;
        private string _PreferencesWindowContent5;
        private string _PreferencesWindowContent6;
        private string _PreferencesWindowContent7;
        private string _PreferencesWindowContent8;
        private string _PreferencesWindowContent9;
        private string _PreferencesWindowContent10;
        private string _PreferencesWindowContent11;
        private string _PreferencesWindowContent12;
        private string _PreferencesWindowContent13;
        private string _PreferencesWindowContent14;
        private string _WelcomeScreenContent1;
        private string _WelcomeScreenContent2;
        private string _WelcomeScreenContent3;
        private string _RequestTrialWindowContent1;
        private string _RequestTrialWindowContent2;
        private string _RequestTrialWindowContent3;
        private string _RequestTrialWindowContent4;
        private string _RequestTrialWindowContent5;
        private string _RequestTrialWindowContent6;
        private string _RequestTrialWindowContent7;
        private string _RequestTrialWindowContent8;
        private string _CommonProvacyPolicy;
        private string _AVMContent1;
        private string _AVMContent2;
        private string _AVMContent3;
        private string _AVMContent4;
        private string _AVMContent5;
        private string _AVMContent6;
        private string _AVMContent7;
        private string _AVMContent8;
        private string _AVMContent9;
        private string _AVMContent10;
        private string _PCVMDeviceType;
        private string _IPODVMDeviceType;
        private string _MVMContent1;
        private string _MVMContent2;
        private string _CommonGeneral;
        /// <summary>
        /// All 22 Di fields below have a property and a case in WriteGUIAttributes, though the
        /// switch lists them in a different order from this declaration.
        /// </summary>
        private string _DiTitleDownloadingError;
        private string _DiTitleInstallationError;
        private string _DiTitleUnknownError;
        private string _DiContentDownloadingError;
        private string _DiContentInstallingError;
        private string _DiContentUnknownError;
        private string _DiTitleName;
        private string _DiBtnTryAgain;
        private string _DiBtnSendReport;
        private string _DiContentDefault;
        private string _DiCancelConfirmation;
        private string _DiContentInstalled;
        private string _DiTitleSuccessfull;
        private string _DiRestartConfirmationPc;
        private string _DiContentCanceled;
        private string _DiContentProgress;
        private string _DiTitleProgress;
        private string _DiContentExtractFinished;
        private string _DiContentExtractStarted;
        private string _DiTitleExtract;
        private string _DiContentMsiInstallStarted;
        private string _DiContentMsiInstallFinished;

        /// <summary>
        /// Private, so the only instance is the one built by _instance. The language must be read
        /// first, because WriteGUIAttributes needs the code to pick the resource. The "en" case and
        /// the default branch make the same call, so only "ru" changes the outcome. Any other code,
        /// including one with a region such as "ru-RU" (lowered to "ru-ru"), falls to the default
        /// and loads the English file.
        /// </summary>
        private SycLocalizedResoures()
        {
            // On its normal paths this leaves _GUILanguage non-empty, holding either the registry
            // text or "en", and the ToLower call below depends on that.
            LoadLanguageFromRegistry();

            // Lower-casing makes the choice case-insensitive: "Ru", "rU" and "RU" all become "ru"
            // and select the Russian file, while "EN" and "en" both take the first case.
            switch (_GUILanguage.ToLower())
            {
                case "en":
                    WriteGUIAttributes("en");
                    break;
                case "ru":
                    WriteGUIAttributes("ru");
                    break;
                default:
                    WriteGUIAttributes("en");
                    break;
            }
        }

        /// <summary>
        /// The static readonly initializer runs once per process, no later than the first read of
        /// Current, so the registry read and the XML parse happen at that point and never again. An
        /// exception escaping the constructor reaches the caller as a TypeInitializationException,
        /// and the runtime keeps reporting that failure on later uses of the type.
        /// </summary>
        private static readonly SycLocalizedResoures _instance = new SycLocalizedResoures();
        /// <summary>
        /// Every read returns the same object, so all callers share one set of strings. There is no
        /// way to build a second instance with another language.
        /// </summary>
        public static SycLocalizedResoures Current
        {
            get { return _instance; }
        }

        /// <summary>
        /// Each property has a getter that returns its field unchanged and a private setter called
        /// only from WriteGUIAttributes. The setters raise no change notification; none is needed
        /// because all values are assigned during construction, before Current can hand out the
        /// instance.
        /// </summary>
        public string CommonSubtitles
        {
            get { return _CommonSubtitles; }
            private set { _CommonSubtitles = value; }
        }
        public string PreferencesSubtitlesText1
        {
            get { return _PreferencesSubtitlesText1; }
            private set { _PreferencesSubtitlesText1 = value; }
        }
        public string PreferencesSubtitlesText2
        {
            get { return _PreferencesSubtitlesText2; }
            private set { _PreferencesSubtitlesText2 = value; }
        }
        public string ActivationResponseError
        {
            get { return _ActivationResponseError; }
            private set { _ActivationResponseError = value; }
        }
        public string PopupFinalizeContentMusic
        {
            get { return _PopupFinalizeContentMusic; }
            private set { _PopupFinalizeContentMusic = value; }
        }
        public string PopupFinalizeContentVideo
        {
            get { return _PopupFinalizeContentVideo; }
            private set { _PopupFinalizeContentVideo = value; }
        }
        public string PopupFinalizeContentRingtone
        {
            get { return _PopupFinalizeContentRingtone; }
            private set { _PopupFinalizeContentRingtone = value; }
        }
        public string DeviceTypeConverterContent1
        {
            get { return _DeviceTypeConverterContent1; }
            private set { _DeviceTypeConverterContent1 = value; }
        }
        public string DeviceTypeConverterContent2
        {
            get { return _DeviceTypeConverterContent2; }
            private set { _DeviceTypeConverterContent2 = value; }
        }
        /// <summary>
        /// Reading a property is a plain field read with no side effect. The XML is not consulted
        /// again, so a changed resource or registry value has no effect on these strings within the
        /// running process.
        /// </summary>
        public string CommonMusic
        {
            get { return _CommonMusic; }
            private set { _CommonMusic = value; }
        }
        public string CommonVideo
        {
            get { return _CommonVideo; }
            private set { _CommonVideo = value; }
        }
        public string CommonRingtone
        {
            get { return _CommonRingtone; }
            private set { _CommonRingtone = value; }
        }
        public string TrialExpirationString
        {
            get { return _TrialExpirationString; }
            private set { _TrialExpirationString = value; }
        }
        public string BottomViewContent1
        {
            get { return _BottomViewContent1; }
            private set { _BottomViewContent1 = value; }
        }
        public string ItemsViewContent1
        {
            get { return _ItemsViewContent1; }
            private set { _ItemsViewContent1 = value; }
        }
        public string ItemsViewContent2
        {
            get { return _ItemsViewContent2; }
            private set { _ItemsViewContent2 = value; }
        }
        public string ItemsViewWatermarkText
        {
            get { return _ItemsViewWatermarkText; }
            private set { _ItemsViewWatermarkText = value; }
        }
        public string ItemsViewContent3
        {
            get { return _ItemsViewContent3; }
            private set { _ItemsViewContent3 = value; }
        }
        public string CommonVideos
        {
            get { return _CommonVideos; }
            private set { _CommonVideos = value; }
        }
        public string ConvertSettingsViewContent1
        {
            get { return _ConvertSettingsViewContent1; }
            private set { _ConvertSettingsViewContent1 = value; }
        }
        public string ConvertSettingsViewContent2
        {
            get { return _ConvertSettingsViewContent2; }
            private set { _ConvertSettingsViewContent2 = value; }
        }
        public string CommonVideo1
        {
            get { return _CommonVideo1; }
            private set { _CommonVideo1 = value; }
        }
        public string CommonAudio1
        {
            get { return _CommonAudio1; }
            private set { _CommonAudio1 = value; }
        }
        public string CommonRingtone1
        {
            get { return _CommonRingtone1; }
            private set { _CommonRingtone1 = value; }
        }
        public string ConvertSettingsViewContent3
        {
            get { return _ConvertSettingsViewContent3; }
            private set { _ConvertSettingsViewContent3 = value; }
        }
        public string ConvertSettingsViewContent4
        {
            get { return _ConvertSettingsViewContent4; }
            private set { _ConvertSettingsViewContent4 = value; }
        }
        public string ConvertSettingsViewContent5
        {
            get { return _ConvertSettingsViewContent5; }
            private set { _ConvertSettingsViewContent5 = value; }
        }
        public string CommonWifi
        {
            get { return _CommonWifi; }
            private set { _CommonWifi = value; }
        }
        public string ConvertSettingsViewContent6
        {
            get { return _ConvertSettingsViewContent6; }
            private set { _ConvertSettingsViewContent6 = value; }
        }
        public string ConvertSettingsViewContent7
        {
            get { return _ConvertSettingsViewContent7; }
            private set { _ConvertSettingsViewContent7 = value; }
        }
        public string ConvertSettingsViewContent8
        {
            get { return _ConvertSettingsViewContent8; }
            private set { _ConvertSettingsViewContent8 = value; }
        }
        public string ConvertSettingsViewContent9
        {
            get { return _ConvertSettingsViewContent9; }
            private set { _ConvertSettingsViewContent9 = value; }
        }
        public string ConvertSettingsViewContent10
        {
            get { return _ConvertSettingsViewContent10; }
            private set { _ConvertSettingsViewContent10 = value; }
        }
        public string ConvertSettingsViewContent11
        {
            get { return _ConvertSettingsViewContent11; }
            private set { _ConvertSettingsViewContent11 = value; }
        }
        public string ConvertSettingsViewContent12
        {
            get { return _ConvertSettingsViewContent12; }
            private set { _ConvertSettingsViewContent12 = value; }
        }
        public string AboutWindowContent1
        {
            get { return _AboutWindowContent1; }
            private set { _AboutWindowContent1 = value; }
        }
        public string AboutWindowContent2
        {
            get { return _AboutWindowContent2; }
            private set { _AboutWindowContent2 = value; }
        }
        public string AboutWindowContent3
        {
            get { return _AboutWindowContent3; }
            private set { _AboutWindowContent3 = value; }
        }
        public string AboutWindowContent4
        {
            get { return _AboutWindowContent4; }
            private set { _AboutWindowContent4 = value; }
        }
        public string AboutWindowContent5
        {
            get { return _AboutWindowContent5; }
            private set { _AboutWindowContent5 = value; }
        }
        public string ExpirationWindowContent1
        {
            get { return _ExpirationWindowContent1; }
            private set { _ExpirationWindowContent1 = value; }
        }
        public string ExpirationWindowContent2
        {
            get { return _ExpirationWindowContent2; }
            private set { _ExpirationWindowContent2 = value; }
        }
        public string ExpirationWindowContent3
        {
            get { return _ExpirationWindowContent3; }
            private set { _ExpirationWindowContent3 = value; }
        }
        public string ExpirationWindowContent4
        {
            get { return _ExpirationWindowContent4; }
            private set { _ExpirationWindowContent4 = value; }
        }
        public string ExpirationWindowContent5
        {
            get { return _ExpirationWindowContent5; }
            private set { _ExpirationWindowContent5 = value; }
        }
        public string ExpirationWindowContent6
        {
            get { return _ExpirationWindowContent6; }
            private set { _ExpirationWindowContent6 = value; }
        }
        public string CommonAppTitle
        {
            get { return _CommonAppTitle; }
            private set { _CommonAppTitle = value; }
        }
        public string ExpirationWindowContent7
        {
            get { return _ExpirationWindowContent7; }
            private set { _ExpirationWindowContent7 = value; }
        }
        public string ExpirationWindowContent8
        {
            get { return _ExpirationWindowContent8; }
            private set { _ExpirationWindowContent8 = value; }
        }
        public string InstallDriversWindowContent1
        {
            get { return _InstallDriversWindowContent1; }
            private set { _InstallDriversWindowContent1 = value; }
        }
        public string InstallDriversWindowContent2
        {
            get { return _InstallDriversWindowContent2; }
            private set { _InstallDriversWindowContent2 = value; }
        }
        public string InstallDriversWindowContent3
        {
            get { return _InstallDriversWindowContent3; }
            private set { _InstallDriversWindowContent3 = value; }
        }
        public string InstallDriversWindowContent4
        {
            get { return _InstallDriversWindowContent4; }
            private set { _InstallDriversWindowContent4 = value; }
        }
        public string InstallDriversWindowContent5
        {
            get { return _InstallDriversWindowContent5; }
            private set { _InstallDriversWindowContent5 = value; }
        }
        public string InstallDriversWindowContent6
        {
            get { return _InstallDriversWindowContent6; }
            private set { _InstallDriversWindowContent6 = value; }
        }
        public string InstallDriversWindowContent7
        {
            get { return _InstallDriversWindowContent7; }
            private set { _InstallDriversWindowContent7 = value; }
        }
        public string InstallDriversWindowContent8
        {
            get { return _InstallDriversWindowContent8; }
            private set { _InstallDriversWindowContent8 = value; }
        }
        public string InstallDriversWindowContent9
        {
            get { return _InstallDriversWindowContent9; }
            private set { _InstallDriversWindowContent9 = value; }
        }
        public string InstallDriversWindowContent10
        {
            get { return _InstallDriversWindowContent10; }
            private set { _InstallDriversWindowContent10 = value; }
        }
        public string InstallDriversWindowContent11
        {
            get { return _InstallDriversWindowContent11; }
            private set { _InstallDriversWindowContent11 = value; }
        }
        public string InstallDriversWindowContent12
        {
            get { return _InstallDriversWindowContent12; }
            private set { _InstallDriversWindowContent12 = value; }
        }
        public string InstallDriversWindowContent13
        {
            get { return _InstallDriversWindowContent13; }
            private set { _InstallDriversWindowContent13 = value; }
        }
        public string InstallDriversWindowContent14
        {
            get { return _InstallDriversWindowContent14; }
            private set { _InstallDriversWindowContent14 = value; }
        }
        public string InstallDriversWindowContent15
        {
            get { return _InstallDriversWindowContent15; }
            private set { _InstallDriversWindowContent15 = value; }
        }
        public string InstallDriversContactSupportBtn
        {
            get { return _InstallDriversContactSupportBtn; }
            private set { _InstallDriversContactSupportBtn = value; }
        }
        public string InstallDriversGoAheadBtn
        {
            get { return _InstallDriversGoAheadBtn; }
            private set { _InstallDriversGoAheadBtn = value; }
        }
        public string CommonPreferences
        {
            get { return _CommonPreferences; }
            private set { _CommonPreferences = value; }
        }
        public string CommonRequestTrial
        {
            get { return _CommonRequestTrial; }
            private set { _CommonRequestTrial = value; }
        }
        public string CommonRegister
        {
            get { return _CommonRegister; }
            private set { _CommonRegister = value; }
        }
        public string CommonFeedback
        {
            get { return _CommonFeedback; }
            private set { _CommonFeedback = value; }
        }
        public string CommonPrivacyPolicy
        {
            get { return _CommonPrivacyPolicy; }
            private set { _CommonPrivacyPolicy = value; }
        }
        public string CommonAbout
        {
            get { return _CommonAbout; }
            private set { _CommonAbout = value; }
        }
        public string MainWindowContent1
        {
            get { return _MainWindowContent1; }
            private set { _MainWindowContent1 = value; }
        }
        public string MainWindowContent2
        {
            get { return _MainWindowContent2; }
            private set { _MainWindowContent2 = value; }
        }
        public string MainWindowContent3
        {
            get { return _MainWindowContent3; }
            private set { _MainWindowContent3 = value; }
        }
        public string PreferencesWindowContent1
        {
            get { return _PreferencesWindowContent1; }
            private set { _PreferencesWindowContent1 = value; }
        }
        public string PreferencesWindowContent2
        {
            get { return _PreferencesWindowContent2; }
            private set { _PreferencesWindowContent2 = value; }
        }
        public string PreferencesWindowContent3
        {
            get { return _PreferencesWindowContent3; }
            private set { _PreferencesWindowContent3 = value; }
        }
        public string PreferencesWindowContent4
        {
            get { return _PreferencesWindowContent4; }
            private set { _PreferencesWindowContent4 = value; }
        }
        public string PreferencesWindowContent5
        {
            get { return _PreferencesWindowContent5; }
            private set { _PreferencesWindowContent5 = value; }
        }
        public string PreferencesWindowContent6
        {
            get { return _PreferencesWindowContent6; }
            private set { _PreferencesWindowContent6 = value; }
        }
        public string PreferencesWindowContent7
        {
            get { return _PreferencesWindowContent7; }
            private set { _PreferencesWindowContent7 = value; }
        }
        public string PreferencesWindowContent8
        {
            get { return _PreferencesWindowContent8; }
            private set { _PreferencesWindowContent8 = value; }
        }
        public string PreferencesWindowContent9
        {
            get { return _PreferencesWindowContent9; }
            private set { _PreferencesWindowContent9 = value; }
        }
        public string PreferencesWindowContent10
        {
            get { return _PreferencesWindowContent10; }
            private set { _PreferencesWindowContent10 = value; }
        }
        public string PreferencesWindowContent11
        {
            get { return _PreferencesWindowContent11; }
            private set { _PreferencesWindowContent11 = value; }
        }
        public string PreferencesWindowContent12
        {
            get { return _PreferencesWindowContent12; }
            private set { _PreferencesWindowContent12 = value; }
        }
        public string PreferencesWindowContent13
        {
            get { return _PreferencesWindowContent13; }
            private set { _PreferencesWindowContent13 = value; }
        }
        public string PreferencesWindowContent14
        {
            get { return _PreferencesWindowContent14; }
            private set { _PreferencesWindowContent14 = value; }
        }
        public string WelcomeScreenContent1
        {
            get { return _WelcomeScreenContent1; }
            private set { _WelcomeScreenContent1 = value; }
        }
        public string WelcomeScreenContent2
        {
            get { return _WelcomeScreenContent2; }
            private set { _WelcomeScreenContent2 = value; }
        }
        public string WelcomeScreenContent3
        {
            get { return _WelcomeScreenContent3; }
            private set { _WelcomeScreenContent3 = value; }
        }
        public string RequestTrialWindowContent1
        {
            get { return _RequestTrialWindowContent1; }
            private set { _RequestTrialWindowContent1 = value; }
        }
        public string RequestTrialWindowContent2
        {
            get { return _RequestTrialWindowContent2; }
            private set { _RequestTrialWindowContent2 = value; }
        }
        public string RequestTrialWindowContent3
        {
            get { return _RequestTrialWindowContent3; }
            private set { _RequestTrialWindowContent3 = value; }
        }
        public string RequestTrialWindowContent4
        {
            get { return _RequestTrialWindowContent4; }
            private set { _RequestTrialWindowContent4 = value; }
        }
        public string RequestTrialWindowContent5
        {
            get { return _RequestTrialWindowContent5; }
            private set { _RequestTrialWindowContent5 = value; }
        }
        public string RequestTrialWindowContent6
        {
            get { return _RequestTrialWindowContent6; }
            private set { _RequestTrialWindowContent6 = value; }
        }
        public string RequestTrialWindowContent7
        {
            get { return _RequestTrialWindowContent7; }
            private set { _RequestTrialWindowContent7 = value; }
        }
        public string RequestTrialWindowContent8
        {
            get { return _RequestTrialWindowContent8; }
            private set { _RequestTrialWindowContent8 = value; }
        }
        /// <summary>
        /// This property is separate from CommonPrivacyPolicy. It is filled only by the key
        /// "CommonProvacyPolicy", spelled exactly so, while "CommonPrivacyPolicy" fills the other.
        /// An XML file that carries only one of the two spellings leaves the other property null.
        /// </summary>
        public string CommonProvacyPolicy
        {
            get { return _CommonProvacyPolicy; }
            private set { _CommonProvacyPolicy = value; }
        }
        public string AVMContent1
        {
            get { return _AVMContent1; }
            private set { _AVMContent1 = value; }
        }
        public string AVMContent2
        {
            get { return _AVMContent2; }
            private set { _AVMContent2 = value; }
        }
        public string AVMContent3
        {
            get { return _AVMContent3; }
            private set { _AVMContent3 = value; }
        }
        public string AVMContent4
        {
            get { return _AVMContent4; }
            private set { _AVMContent4 = value; }
        }
        public string AVMContent5
        {
            get { return _AVMContent5; }
            private set { _AVMContent5 = value; }
        }
        public string AVMContent6
        {
            get { return _AVMContent6; }
            private set { _AVMContent6 = value; }
        }
        public string AVMContent7
        {
            get { return _AVMContent7; }
            private set { _AVMContent7 = value; }
        }
        public string AVMContent8
        {
            get { return _AVMContent8; }
            private set { _AVMContent8 = value; }
        }
        public string AVMContent9
        {
            get { return _AVMContent9; }
            private set { _AVMContent9 = value; }
        }
        public string AVMContent10
        {
            get { return _AVMContent10; }
            private set { _AVMContent10 = value; }
        }
        public string PCVMDeviceType
        {
            get { return _PCVMDeviceType; }
            private set { _PCVMDeviceType = value; }
        }
        public string IPODVMDeviceType
        {
            get { return _IPODVMDeviceType; }
            private set { _IPODVMDeviceType = value; }
        }
        public string MVMContent1
        {
            get { return _MVMContent1; }
            private set { _MVMContent1 = value; }
        }
        public string MVMContent2
        {
            get { return _MVMContent2; }
            private set { _MVMContent2 = value; }
        }
        public string CommonGeneral
        {
            get { return _CommonGeneral; }
            private set { _CommonGeneral = value; }
        }
        public string DiTitleDownloadingError
        {
            get { return _DiTitleDownloadingError; }
            private set { _DiTitleDownloadingError = value; }
        }
        public string DiTitleInstallationError
        {
            get { return _DiTitleInstallationError; }
            private set { _DiTitleInstallationError = value; }
        }
        public string DiTitleUnknownError
        {
            get { return _DiTitleUnknownError; }
            private set { _DiTitleUnknownError = value; }
        }
        public string DiContentDownloadingError
        {
            get { return _DiContentDownloadingError; }
            private set { _DiContentDownloadingError = value; }
        }
        public string DiContentInstallingError
        {
            get { return _DiContentInstallingError; }
            private set { _DiContentInstallingError = value; }
        }
        public string DiContentUnknownError
        {
            get { return _DiContentUnknownError; }
            private set { _DiContentUnknownError = value; }
        }
        public string DiTitleName
        {
            get { return _DiTitleName; }
            private set { _DiTitleName = value; }
        }
        public string DiBtnTryAgain
        {
            get { return _DiBtnTryAgain; }
            private set { _DiBtnTryAgain = value; }
        }
        public string DiBtnSendReport
        {
            get { return _DiBtnSendReport; }
            private set { _DiBtnSendReport = value; }
        }
        public string DiContentDefault
        {
            get { return _DiContentDefault; }
            private set { _DiContentDefault = value; }
        }
        public string DiCancelConfirmation
        {
            get { return _DiCancelConfirmation; }
            private set { _DiCancelConfirmation = value; }
        }
        public string DiContentInstalled
        {
            get { return _DiContentInstalled; }
            private set { _DiContentInstalled = value; }
        }
        public string DiTitleSuccessfull
        {
            get { return _DiTitleSuccessfull; }
            private set { _DiTitleSuccessfull = value; }
        }
        public string DiRestartConfirmationPc
        {
            get { return _DiRestartConfirmationPc; }
            private set { _DiRestartConfirmationPc = value; }
        }
        public string DiContentCanceled
        {
            get { return _DiContentCanceled; }
            private set { _DiContentCanceled = value; }
        }
        public string DiContentProgress
        {
            get { return _DiContentProgress; }
            private set { _DiContentProgress = value; }
        }
        public string DiTitleProgress
        {
            get { return _DiTitleProgress; }
            private set { _DiTitleProgress = value; }
        }
        public string DiContentExtractFinished
        {
            get { return _DiContentExtractFinished; }
            private set { _DiContentExtractFinished = value; }
        }
        public string DiContentExtractStarted
        {
            get { return _DiContentExtractStarted; }
            private set { _DiContentExtractStarted = value; }
        }
        public string DiTitleExtract
        {
            get { return _DiTitleExtract; }
            private set { _DiTitleExtract = value; }
        }
        public string DiContentMsiInstallStarted
        {
            get { return _DiContentMsiInstallStarted; }
            private set { _DiContentMsiInstallStarted = value; }
        }
        public string DiContentMsiInstallFinished
        {
            get { return _DiContentMsiInstallFinished; }
            private set { _DiContentMsiInstallFinished = value; }
        }

        /// <summary>
        /// Sets _GUILanguage from the GUILanguage value under the Syc key in the WOW6432Node part
        /// of HKLM. It falls back to "en" when the key is missing or the value is null or empty.
        /// The method is public, but calling it after construction only replaces _GUILanguage; the
        /// strings already loaded stay as they are, since nothing else calls WriteGUIAttributes.
        /// </summary>
        public void LoadLanguageFromRegistry()
        {
            try
            {
                // The using declaration disposes the key when the try block ends, on the early
                // return below as well as when an exception is thrown.
                using var settingsGuiKey = RegistryHelper.SafeOpenSubKey(
                    Registry.LocalMachine,
                    @"SOFTWARE\WOW6432Node\Efficient Software\Syc",
                    false);

                // A missing key is not treated as an error: the language becomes "en" and the
                // method returns before any value is read.
                if (settingsGuiKey == null)
                {
                    _GUILanguage = "en";
                    return;
                }

                // A null default is passed for a missing value. Convert.ToString gives an empty
                // string for a null object, and a string value passes through unchanged, so codes
                // such as "de" or "ru-RU" arrive here as they are and are mapped later by the
                // constructor.
                _GUILanguage = Convert.ToString(RegistryHelper.SafeGetValue(settingsGuiKey, "GUILanguage", null, RegistryValueOptions.None));

                // Catches both a missing value and one stored as an empty string, so an empty
                // entry behaves like no entry and yields "en".
                if (String.IsNullOrEmpty(_GUILanguage))
                {
                    _GUILanguage = "en";
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, with a prefix naming this class and step. The
                // exception is not rethrown, so _GUILanguage keeps whatever it held when the
                // failing call was made.
                Logger.Log("SycLocalization: LoadGUILanguage: " + ex.Message);
            }
        }

        /// <summary>
        /// Streams the embedded XML for lang with a forward-only reader and copies each known key
        /// into its property. Only elements named attribute, in any letter case, are acted on; the
        /// root, any grouping elements, text and comments are passed over, so the file's outer
        /// structure is free. Keys the switch does not list are ignored. Errors from malformed XML
        /// are not caught here and propagate to the constructor.
        /// </summary>
        private void WriteGUIAttributes(string lang)
        {
            // GetExecutingAssembly returns the assembly containing this code, so the XML files
            // must be embedded as resources of the same project as this class.
            System.Reflection.Assembly _assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The manifest resource name is the default namespace, then the folder, then the
            // language and ".xml". For example, "ru" gives
            // "Common.JalleNo.Localization.SycLocalizationResources.ru.xml". Moving or renaming
            // the XML files, or changing the root namespace, changes this name.
            string xmlResource = @"Common.JalleNo.Localization.SycLocalizationResources." + lang + @".xml";
            // The using blocks close the stream and the reader on every exit path, including the
            // early return and a parse exception.
            using (Stream stream = _assembly.GetManifestResourceStream(xmlResource))
            {
                // GetManifestResourceStream returns null when no resource has that name. The
                // method then returns without logging, and every string property stays null.
                if (stream == null)
                {
                    return;
                }
                // XmlTextReader reads the stream node by node in document order, without building
                // the whole document in memory first.
                using (XmlTextReader reader = new XmlTextReader(stream))
                {
                    // With the resolver set to null, references in the document to external DTDs
                    // or entities are not loaded, so parsing depends only on the embedded stream.
                    reader.XmlResolver = null;
                    // Read advances one node at a time and returns false at the end of the stream.
                    // Start tags, end tags, text and whitespace all come through, which is why the
                    // NodeType test follows.
                    while (reader.Read())
                    {
                        // Only start tags and self-closing tags report Element; a closing
                        // </attribute> reports EndElement and is skipped. An element written with
                        // separate open and close tags is therefore still handled once.
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Lower-casing the element name lets "Attribute" or "ATTRIBUTE" match
                            // the "attribute" case as well.
                            switch (reader.Name.ToLower())
                            {
                                case "attribute":
                                    // An attribute element with no attributes at all is skipped
                                    // here, and no property changes.
                                    if (reader.HasAttributes)
                                    {
                                        // Attributes are taken by position, not by name: the first
                                        // is the key and the second is the text, whatever they are
                                        // called, and any third is ignored. For example,
                                        // <attribute k="CommonMusic" v="Music" /> sets CommonMusic
                                        // to "Music"; swapping the two makes "Music" the key,
                                        // which matches no case. HasAttributes is true with a
                                        // single attribute, and such an element makes
                                        // GetAttribute(1) throw ArgumentOutOfRangeException, so
                                        // each element needs at least two.
                                        var attributeName = reader.GetAttribute(0);
                                        var attributeValue = reader.GetAttribute(1);
                                        // Each label must be the XML key and must assign the
                                        // property of the same name. The compiler checks neither,
                                        // so a label copied without changing its assignment sends
                                        // the text to the wrong property.
                                        switch (attributeName)
                                        {
                                            // GetAttribute returns the value with entity
                                            // references already expanded, so &amp; in the XML
                                            // arrives here as a single ampersand. Spaces inside
                                            // the quotes are kept as written.
                                            case "CommonSubtitles":
                                                CommonSubtitles = attributeValue;
                                                break;
                                            case "PreferencesSubtitlesText1":
                                                PreferencesSubtitlesText1 = attributeValue;
                                                break;
                                            case "PreferencesSubtitlesText2":
                                                PreferencesSubtitlesText2 = attributeValue;
                                                break;
                                            case "ActivationResponseError":
                                                ActivationResponseError = attributeValue;
                                                break;
                                            // The three PopupFinalize keys are independent; a
                                            // translation that supplies only the Music entry
                                            // leaves the Video and Ringtone properties null.
                                            case "PopupFinalizeContentMusic":
                                                PopupFinalizeContentMusic = attributeValue;
                                                break;
                                            case "PopupFinalizeContentVideo":
                                                PopupFinalizeContentVideo = attributeValue;
                                                break;
                                            case "PopupFinalizeContentRingtone":
                                                PopupFinalizeContentRingtone = attributeValue;
                                                break;
                                            case "DeviceTypeConverterContent1":
                                                DeviceTypeConverterContent1 = attributeValue;
                                                break;
                                            case "DeviceTypeConverterContent2":
                                                DeviceTypeConverterContent2 = attributeValue;
                                                break;
                                            // CommonMusic, CommonVideo and CommonRingtone are
                                            // different keys from CommonAudio1, CommonVideo1 and
                                            // CommonRingtone1 further down. Each fills its own
                                            // property, so a complete XML file carries both sets.
                                            case "CommonMusic":
                                                CommonMusic = attributeValue;
                                                break;
                                            case "CommonVideo":
                                                CommonVideo = attributeValue;
                                                break;
                                            case "CommonRingtone":
                                                CommonRingtone = attributeValue;
                                                break;
                                            // The text is stored exactly as given and no
                                            // placeholder is replaced here, so any formatting of
                                            // this value falls to the code that reads it.
                                            case "TrialExpirationString":
                                                TrialExpirationString = attributeValue;
                                                break;
                                            case "BottomViewContent1":
                                                BottomViewContent1 = attributeValue;
                                                break;
                                            case "ItemsViewContent1":
                                                ItemsViewContent1 = attributeValue;
                                                break;
                                            case "ItemsViewContent2":
                                                ItemsViewContent2 = attributeValue;
                                                break;
                                            case "ItemsViewWatermarkText":
                                                ItemsViewWatermarkText = attributeValue;
                                                break;
                                            case "ItemsViewContent3":
                                                ItemsViewContent3 = attributeValue;
                                                break;
                                            // CommonVideos, plural, is a key of its own and does
                                            // not fall back to CommonVideo, nor the reverse.
                                            case "CommonVideos":
                                                CommonVideos = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent1":
                                                ConvertSettingsViewContent1 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent2":
                                                ConvertSettingsViewContent2 = attributeValue;
                                                break;
                                            case "CommonVideo1":
                                                CommonVideo1 = attributeValue;
                                                break;
                                            case "CommonAudio1":
                                                CommonAudio1 = attributeValue;
                                                break;
                                            case "CommonRingtone1":
                                                CommonRingtone1 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent3":
                                                ConvertSettingsViewContent3 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent4":
                                                ConvertSettingsViewContent4 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent5":
                                                ConvertSettingsViewContent5 = attributeValue;
                                                break;
                                            // CommonWifi is interleaved with the
                                            // ConvertSettingsViewContent cases, but lookup is by
                                            // name, so the order of elements in the XML has no
                                            // effect on which property each fills.
                                            case "CommonWifi":
                                                CommonWifi = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent6":
                                                ConvertSettingsViewContent6 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent7":
                                                ConvertSettingsViewContent7 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent8":
                                                ConvertSettingsViewContent8 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent9":
                                                ConvertSettingsViewContent9 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent10":
                                                ConvertSettingsViewContent10 = attributeValue;
                                                break;
                                            case "ConvertSettingsViewContent11":
                                                ConvertSettingsViewContent11 = attributeValue;
                                                break;
                                            // The ConvertSettingsViewContent cases run from 1 to
                                            // 12 with none missing. A key such as
                                            // ConvertSettingsViewContent13 in the XML matches
                                            // nothing and is dropped until a field, property and
                                            // case exist for it.
                                            case "ConvertSettingsViewContent12":
                                                ConvertSettingsViewContent12 = attributeValue;
                                                break;
                                            // Every case ends in break because C# does not allow a
                                            // non-empty case to fall through; two keys can share
                                            // one assignment only by stacking their labels on the
                                            // same section.
                                            case "AboutWindowContent1":
                                                AboutWindowContent1 = attributeValue;
                                                break;
                                            case "AboutWindowContent2":
                                                AboutWindowContent2 = attributeValue;
                                                break;
                                            case "AboutWindowContent3":
                                                AboutWindowContent3 = attributeValue;
                                                break;
                                            case "AboutWindowContent4":
                                                AboutWindowContent4 = attributeValue;
                                                break;
                                            case "AboutWindowContent5":
                                                AboutWindowContent5 = attributeValue;
                                                break;
                                            case "ExpirationWindowContent1":
                                                ExpirationWindowContent1 = attributeValue;
                                                break;
                                            case "ExpirationWindowContent2":
                                                ExpirationWindowContent2 = attributeValue;
                                                break;
                                            case "ExpirationWindowContent3":
                                                ExpirationWindowContent3 = attributeValue;
                                                break;
                                            case "ExpirationWindowContent4":
                                                ExpirationWindowContent4 = attributeValue;
                                                break;
                                            case "ExpirationWindowContent5":
                                                ExpirationWindowContent5 = attributeValue;
                                                break;
                                            case "ExpirationWindowContent6":
                                                ExpirationWindowContent6 = attributeValue;
                                                break;
                                            // When a key appears twice, the later element wins:
                                            // two CommonAppTitle entries with texts "A" then "B"
                                            // leave CommonAppTitle as "B".
                                            case "CommonAppTitle":
                                                CommonAppTitle = attributeValue;
                                                break;
                                            case "ExpirationWindowContent7":
                                                ExpirationWindowContent7 = attributeValue;
                                                break;
                                            case "ExpirationWindowContent8":
                                                ExpirationWindowContent8 = attributeValue;
                                                break;
                                            // The InstallDriversWindowContent cases run from 1 to
                                            // 15; the two button labels that follow have names of
                                            // their own rather than numbers 16 and 17.
                                            case "InstallDriversWindowContent1":
                                                InstallDriversWindowContent1 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent2":
                                                InstallDriversWindowContent2 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent3":
                                                InstallDriversWindowContent3 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent4":
                                                InstallDriversWindowContent4 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent5":
                                                InstallDriversWindowContent5 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent6":
                                                InstallDriversWindowContent6 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent7":
                                                InstallDriversWindowContent7 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent8":
                                                InstallDriversWindowContent8 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent9":
                                                InstallDriversWindowContent9 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent10":
                                                InstallDriversWindowContent10 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent11":
                                                InstallDriversWindowContent11 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent12":
                                                InstallDriversWindowContent12 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent13":
                                                InstallDriversWindowContent13 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent14":
                                                InstallDriversWindowContent14 = attributeValue;
                                                break;
                                            case "InstallDriversWindowContent15":
                                                InstallDriversWindowContent15 = attributeValue;
                                                break;
                                            case "InstallDriversContactSupportBtn":
                                                InstallDriversContactSupportBtn = attributeValue;
                                                break;
                                            case "InstallDriversGoAheadBtn":
                                                InstallDriversGoAheadBtn = attributeValue;
                                                break;
                                            case "CommonPreferences":
                                                CommonPreferences = attributeValue;
                                                break;
                                            case "CommonRequestTrial":
                                                CommonRequestTrial = attributeValue;
                                                break;
                                            case "CommonRegister":
                                                CommonRegister = attributeValue;
                                                break;
                                            case "CommonFeedback":
                                                CommonFeedback = attributeValue;
                                                break;
                                            case "CommonPrivacyPolicy":
                                                CommonPrivacyPolicy = attributeValue;
                                                break;
                                            case "CommonAbout":
                                                CommonAbout = attributeValue;
                                                break;
                                            // CommonGeneral's case sits among the Common keys,
                                            // while its field and property come after the MVM
                                            // ones. The declaration order and the case order need
                                            // not match, only the names.
                                            case "CommonGeneral":
                                                CommonGeneral = attributeValue;
                                                break;
                                            case "MainWindowContent1":
                                                MainWindowContent1 = attributeValue;
                                                break;
                                            case "MainWindowContent2":
                                                MainWindowContent2 = attributeValue;
                                                break;
                                            case "MainWindowContent3":
                                                MainWindowContent3 = attributeValue;
                                                break;
                                            // These are the PreferencesWindowContent keys 1 to 14;
                                            // PreferencesSubtitlesText1 and 2 near the top are
                                            // separate keys and are not filled by these cases.
                                            case "PreferencesWindowContent1":
                                                PreferencesWindowContent1 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent2":
                                                PreferencesWindowContent2 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent3":
                                                PreferencesWindowContent3 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent4":
                                                PreferencesWindowContent4 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent5":
                                                PreferencesWindowContent5 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent6":
                                                PreferencesWindowContent6 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent7":
                                                PreferencesWindowContent7 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent8":
                                                PreferencesWindowContent8 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent9":
                                                PreferencesWindowContent9 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent10":
                                                PreferencesWindowContent10 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent11":
                                                PreferencesWindowContent11 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent12":
                                                PreferencesWindowContent12 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent13":
                                                PreferencesWindowContent13 = attributeValue;
                                                break;
                                            case "PreferencesWindowContent14":
                                                PreferencesWindowContent14 = attributeValue;
                                                break;
                                            // WelcomeScreenContent 1 to 3 and the
                                            // RequestTrialWindowContent keys that follow are plain
                                            // text entries. The code gives their numbers no
                                            // meaning beyond the label text itself.
                                            case "WelcomeScreenContent1":
                                                WelcomeScreenContent1 = attributeValue;
                                                break;
                                            case "WelcomeScreenContent2":
                                                WelcomeScreenContent2 = attributeValue;
                                                break;
                                            case "WelcomeScreenContent3":
                                                WelcomeScreenContent3 = attributeValue;
                                                break;
                                            case "RequestTrialWindowContent1":
                                                RequestTrialWindowContent1 = attributeValue;
                                                break;
                                            case "RequestTrialWindowContent2":
                                                RequestTrialWindowContent2 = attributeValue;
                                                break;
                                            case "RequestTrialWindowContent3":
                                                RequestTrialWindowContent3 = attributeValue;
                                                break;
                                            case "RequestTrialWindowContent4":
                                                RequestTrialWindowContent4 = attributeValue;
                                                break;
                                            case "RequestTrialWindowContent5":
                                                RequestTrialWindowContent5 = attributeValue;
                                                break;
                                            case "RequestTrialWindowContent6":
                                                RequestTrialWindowContent6 = attributeValue;
                                                break;
                                            case "RequestTrialWindowContent7":
                                                RequestTrialWindowContent7 = attributeValue;
                                                break;
                                            case "RequestTrialWindowContent8":
                                                RequestTrialWindowContent8 = attributeValue;
                                                break;
                                            case "CommonProvacyPolicy":
                                                CommonProvacyPolicy = attributeValue;
                                                break;
                                            // Labels compare whole strings, so "AVMContent1" never
                                            // captures "AVMContent10"; each number has its own
                                            // case.
                                            case "AVMContent1":
                                                AVMContent1 = attributeValue;
                                                break;
                                            case "AVMContent2":
                                                AVMContent2 = attributeValue;
                                                break;
                                            case "AVMContent3":
                                                AVMContent3 = attributeValue;
                                                break;
                                            case "AVMContent4":
                                                AVMContent4 = attributeValue;
                                                break;
                                            case "AVMContent5":
                                                AVMContent5 = attributeValue;
                                                break;
                                            case "AVMContent6":
                                                AVMContent6 = attributeValue;
                                                break;
                                            case "AVMContent7":
                                                AVMContent7 = attributeValue;
                                                break;
                                            case "AVMContent8":
                                                AVMContent8 = attributeValue;
                                                break;
                                            case "AVMContent9":
                                                AVMContent9 = attributeValue;
                                                break;
                                            case "AVMContent10":
                                                AVMContent10 = attributeValue;
                                                break;
                                            // String labels compare ordinally, character by
                                            // character, so the XML must spell these keys with the
                                            // same capitals. "PcvmDeviceType" would match nothing
                                            // and leave PCVMDeviceType null.
                                            case "PCVMDeviceType":
                                                PCVMDeviceType = attributeValue;
                                                break;
                                            case "IPODVMDeviceType":
                                                IPODVMDeviceType = attributeValue;
                                                break;
                                            case "MVMContent1":
                                                MVMContent1 = attributeValue;
                                                break;
                                            case "MVMContent2":
                                                MVMContent2 = attributeValue;
                                                break;
                                            // C# rejects two identical case labels at compile
                                            // time, so a case copied to start a new key must get a
                                            // new label before the project builds.
                                            case "DiTitleName":
                                                DiTitleName = attributeValue;
                                                break;
                                            case "DiTitleSuccessfull":
                                                DiTitleSuccessfull = attributeValue;
                                                break;
                                            case "DiTitleExtract":
                                                DiTitleExtract = attributeValue;
                                                break;
                                            case "DiTitleUnknownError":
                                                DiTitleUnknownError = attributeValue;
                                                break;
                                            case "DiBtnTryAgain":
                                                DiBtnTryAgain = attributeValue;
                                                break;
                                            case "DiBtnSendReport":
                                                DiBtnSendReport = attributeValue;
                                                break;
                                            case "DiContentDefault":
                                                DiContentDefault = attributeValue;
                                                break;
                                            case "DiContentInstalled":
                                                DiContentInstalled = attributeValue;
                                                break;
                                            case "DiContentCanceled":
                                                DiContentCanceled = attributeValue;
                                                break;
                                            case "DiContentExtractFinished":
                                                DiContentExtractFinished = attributeValue;
                                                break;
                                            case "DiContentExtractStarted":
                                                DiContentExtractStarted = attributeValue;
                                                break;
                                            case "DiContentUnknownError":
                                                DiContentUnknownError = attributeValue;
                                                break;
                                            case "DiContentMsiInstallFinished":
                                                DiContentMsiInstallFinished = attributeValue;
                                                break;
                                            case "DiContentMsiInstallStarted":
                                                DiContentMsiInstallStarted = attributeValue;
                                                break;
                                            case "DiContentProgress":
                                                DiContentProgress = attributeValue;
                                                break;
                                            case "DiTitleProgress":
                                                DiTitleProgress = attributeValue;
                                                break;
                                            case "DiCancelConfirmation":
                                                DiCancelConfirmation = attributeValue;
                                                break;
                                            case "DiRestartConfirmationPc":
                                                DiRestartConfirmationPc = attributeValue;
                                                break;
                                            case "DiTitleInstallationError":
                                                DiTitleInstallationError = attributeValue;
                                                break;
                                            case "DiTitleDownloadingError":
                                                DiTitleDownloadingError = attributeValue;
                                                break;
                                            case "DiContentInstallingError":
                                                DiContentInstallingError = attributeValue;
                                                break;
                                            case "DiContentDownloadingError":
                                                DiContentDownloadingError = attributeValue;
                                                break;
                                        }
                                    }
                                    // This break ends the attribute case after the inner switch,
                                    // whether or not the element had attributes, and the loop goes
                                    // on to the next node.
                                    break;
                                // Any other element, such as the root or a grouping element, is
                                // passed over without reading its attributes. Attribute elements
                                // nested inside it are still reached, because Read visits every
                                // node in document order.
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
}
