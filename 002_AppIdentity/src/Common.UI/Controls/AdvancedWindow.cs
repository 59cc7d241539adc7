using System.Windows;

namespace Common.UI.Controls
{
    /// <summary>
    /// Base window of the product's WPF programs
    /// </summary>
    public class AdvancedWindow : Window
    {
    }
}
