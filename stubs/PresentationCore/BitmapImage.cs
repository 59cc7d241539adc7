// STAND-IN: Mono has no WPF and refuses to load a class whose field has a WPF type (VideoInfo and
// DownloadItem hold BitmapImage). This assembly is named PresentationCore, version 4.0.0.0, and is
// copied into the test and example output only, so that the non-UI classes load under Mono.
// Compilation uses the real WPF reference assemblies. It is not a WPF replacement.
namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
    }
}
