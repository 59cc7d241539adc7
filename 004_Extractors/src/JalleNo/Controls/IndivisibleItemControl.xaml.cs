/*
 * A WPF user control shows one item in one of three panels (initializing, uploading or finished),
 * picked by a dependency property, and turns mouse input on those panels into actions. Changing
 * IndivisibleItemState runs a static callback that sets panel visibility. While uploading,
 * hovering swaps the percentage text for a cancel cross and darkens the overlay, and a left press
 * cancels the bound item's upload through ItemActionHub. On the finished panel, a press runs the
 * main view model's remove-all-finished command, and hovering opens a popup only when the item has
 * no target device.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Extractors;
using JalleNo.Enums;
using JalleNo.Presenters;

namespace JalleNo.Controls
{
    /// <summary>
    /// Interaction logic for IndivisibleItemControl.xaml
    /// </summary>
    public partial class IndivisibleItemControl : UserControl
    {
        /// <summary>
        /// The default is Initializing, and the callback fires only when the value changes, so the
        /// panels' starting visibility comes from the XAML until the state first leaves the
        /// default.
        /// </summary>
        public static readonly DependencyProperty IndivisibleItemStateProperty = DependencyProperty.Register("IndivisibleItemState",
 typeof(IndivisibleItemState), typeof(IndivisibleItemControl), new FrameworkPropertyMetadata(IndivisibleItemState.Initializing, OnIndivisibleItemStateChanged));

        public static readonly DependencyProperty PreviewImageProperty = DependencyProperty.Register("PreviewImage",
typeof(BitmapImage), typeof(IndivisibleItemControl), new FrameworkPropertyMetadata());

        public IndivisibleItemState IndivisibleItemState
        {
            get { return (IndivisibleItemState)GetValue(IndivisibleItemStateProperty); }
            set { SetValue(IndivisibleItemStateProperty, value); }
        }

        public BitmapImage PreviewImage
        {
            get { return (BitmapImage)GetValue(PreviewImageProperty); }
            set { SetValue(PreviewImageProperty, value); }
        }
        
        public IndivisibleItemControl()
        {
            InitializeComponent();
        }

        private static void OnIndivisibleItemStateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var itemControl = sender as IndivisibleItemControl;

            if (itemControl == null)
            {
                return;
            }

            // Any value other than these three states leaves the panels' visibility as it was.
            if (itemControl.IndivisibleItemState == IndivisibleItemState.Initializing)
            {
                itemControl.InitializingState.Visibility = Visibility.Visible;
                itemControl.UploadingState.Visibility = Visibility.Collapsed;
                itemControl.FinishState.Visibility = Visibility.Collapsed;
            }
            else if (itemControl.IndivisibleItemState == IndivisibleItemState.Uploading)
            {
                itemControl.InitializingState.Visibility = Visibility.Collapsed;
                itemControl.UploadingState.Visibility = Visibility.Visible;
                itemControl.FinishState.Visibility = Visibility.Collapsed;
            }
            else if (itemControl.IndivisibleItemState == IndivisibleItemState.Finished)
            {
                itemControl.InitializingState.Visibility = Visibility.Collapsed;
                itemControl.UploadingState.Visibility = Visibility.Collapsed;
                itemControl.FinishState.Visibility = Visibility.Visible;

            }
        }

        private void UploadingState_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Without an IndivisibleItemViewModel as DataContext there is no item to cancel, so
            // the press is ignored.
            var itemViewModel = DataContext as IndivisibleItemViewModel;
            if (itemViewModel == null)
            {
                return;
            }

            ItemActionHub.Current.CancelUpload(itemViewModel.Item);
        }

        private void UploadingState_OnMouseEnter(object sender, MouseEventArgs e)
        {
            ProgressPercentsTextBlock.Visibility = Visibility.Collapsed;
            CancelCross.Visibility = Visibility.Visible;
            // Hover raises the overlay opacity from 0.5 to 0.7, and the leave handler restores
            // 0.5, so the two values must stay in step.
            UploadingDimmed.Opacity = 0.7;
        }

        private void UploadingState_OnMouseLeave(object sender, MouseEventArgs e)
        {
            ProgressPercentsTextBlock.Visibility = Visibility.Visible;
            CancelCross.Visibility = Visibility.Collapsed;
            UploadingDimmed.Opacity = 0.5;
        }

        private void FinishState_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The press is not tied to this control's item; it runs the shared main view model's
            // command with no parameter.
            MainViewModel.Current.RemoveAllFinishedCommand.Execute(null);
        }

        private void FinishState_OnMouseEnter(object sender, MouseEventArgs e)
        {
            // This hard cast throws if DataContext has another type. A null DataContext makes the
            // comparison false, so no popup opens.
            var itemViewModel = (IndivisibleItemViewModel)DataContext;

            if (itemViewModel?.TargetDeviceType == DeviceType.NoTarget)
            {
               PopupFinalize.IsOpen = true;
            }
        }

        private void FinishState_OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Closing runs whether or not the popup was opened.
            PopupFinalize.IsOpen = false;
        }
    }
}
