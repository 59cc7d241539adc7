/*
 * Builds a single object whose string properties hold WPF pack URIs for PNG images in the DraveDor
 * assembly. Each URI points at the /2x/ or /x/ image folder, depending on Use2XSources, which this
 * class reads but does not declare. Callers get the object through Current and read its
 * properties.
 */
using Extractors;

namespace JalleNo
{
    public class AppImageResolver : ImageResourceBase
    {
        /// <summary>
        /// The type initializer builds this field, so the constructor runs at most once, when the
        /// type is first used. Use2XSources is read at that moment.
        /// </summary>
        static readonly AppImageResolver _value = new AppImageResolver();

        /// <summary>
        /// The constructor is private and no other instance is created here, so the object from
        /// Current is the only one.
        /// </summary>
        AppImageResolver()
        {
            // The folder is chosen once, when the single instance is built, so every address below
            // shares it; a change in Use2XSources after that point is never picked up. Each image
            // must exist under both /2x/ and /x/ in the DraveDor assembly, or the address fails to
            // resolve on one kind of display.
            string folder = Use2XSources ? "/2x/" : "/x/";
            ClassicDevices = $"pack://application:,,,/DraveDor;component/Images{folder}ipods.png";
            IosDevices = $"pack://application:,,,/DraveDor;component/Images{folder}ios-devices.png";
            Bulb = $"pack://application:,,,/DraveDor;component/Images{folder}ic_bulb.png";
            ArrowRight = $"pack://application:,,,/DraveDor;component/Images{folder}ic_arrow_right.png";
            Syc2About = $"pack://application:,,,/DraveDor;component/Images{folder}syc2about.png";
            Syc2Title = $"pack://application:,,,/DraveDor;component/Images{folder}syc2title.png";
            Analyzing = $"pack://application:,,,/DraveDor;component/Images{folder}analyzing.png";
            AudioEmoju = $"pack://application:,,,/DraveDor;component/Images{folder}audio.png";
            RingtoneEmoji = $"pack://application:,,,/DraveDor;component/Images{folder}ringtone.png";
            VideoEmoji = $"pack://application:,,,/DraveDor;component/Images{folder}video.png";
            Iphone = $"pack://application:,,,/DraveDor;component/Images{folder}iphone.png";
            // Pc maps to the upper-case file name PC.png.
            Pc = $"pack://application:,,,/DraveDor;component/Images{folder}PC.png";
            Ipod = $"pack://application:,,,/DraveDor;component/Images{folder}ipod.png";
            Search = $"pack://application:,,,/DraveDor;component/Images{folder}search.png";
            Wifi = $"pack://application:,,,/DraveDor;component/Images{folder}wifi.png";
            WifiBlack = $"pack://application:,,,/DraveDor;component/Images{folder}wifi-black.png";
            Youtube = $"pack://application:,,,/DraveDor;component/Images{folder}youtube.png";
            Vimeo = $"pack://application:,,,/DraveDor;component/Images{folder}vimeo.png";
            SoundCloud = $"pack://application:,,,/DraveDor;component/Images{folder}soundcloud.png";
            FinalMusic = $"pack://application:,,,/DraveDor;component/Images{folder}final_music.png";
            FinalVideo = $"pack://application:,,,/DraveDor;component/Images{folder}final_video.png";
            FinalRingtone = $"pack://application:,,,/DraveDor;component/Images{folder}final_ringtone.png";
            // EmptyPreview's file name, S2-thumbnail-win.png, differs from its property name.
            EmptyPreview = $"pack://application:,,,/DraveDor;component/Images{folder}S2-thumbnail-win.png";
        }

        /// <summary>
        /// Current returns the same instance on every call.
        /// </summary>
        public static AppImageResolver Current => _value;


        /// <summary>
        /// These properties have private setters and are assigned only in the constructor, so their
        /// values stay fixed once Current is first reached.
        /// </summary>
        public string Analyzing { get; private set; }
        public string AudioEmoju { get; private set; }
        public string RingtoneEmoji { get; private set; }
        public string VideoEmoji { get; private set; }
        public string Iphone { get; private set; }
        public string Pc { get; private set; }
        public string Ipod { get; private set; }
        public string Search { get; private set; }
        public string Wifi { get; private set; }
        public string WifiBlack { get; private set; }
        public string Youtube { get; private set; }
        public string Vimeo { get; private set; }
        public string SoundCloud { get; private set; }
        public string Syc2Title { get; private set; }
        public string Syc2About { get; private set; }
        public string ArrowRight { get; private set; }
        public string Bulb { get; private set; }
        public string IosDevices { get; private set; }
        public string ClassicDevices { get; private set; }
        public string FinalMusic { get; private set; }
        public string FinalVideo { get; private set; }
        public string FinalRingtone { get; private set; }
        public string EmptyPreview { get; private set; }
    }
}
