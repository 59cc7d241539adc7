using System.Drawing;

namespace JalleNo
{
    /// <summary>
    /// Base of the image address holders: tells whether the display wants the double-resolution
    /// images. The answer is read from the system without WPF, so it is ready before any window
    /// exists and also answers under Mono.
    /// </summary>
    public abstract class ImageResourceBase
    {
        /// <summary>
        /// 96 DPI is the 100% scale. From 144 DPI (150%) up the 2x images are nearer the display's
        /// scale than the standard ones.
        /// </summary>
        const float MinimumDpiFor2X = 144f;

        /// <summary>
        /// Read afresh on every call. A new memory bitmap takes the display's resolution: GDI+ on
        /// Windows gives it the screen's DPI (96 while the process is not DPI-aware), libgdiplus
        /// under Mono the X display's Xft.dpi, or 96 with no display (and keeps its first answer).
        /// </summary>
        protected bool Use2XSources
        {
            get
            {
                using (var bitmap = new Bitmap(1, 1))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    return graphics.DpiX >= MinimumDpiFor2X;
                }
            }
        }
    }
}
