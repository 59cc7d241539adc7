using System.Windows;
using System.Windows.Shell;

namespace Common.WinInterop.Helpers
{
    /// <summary>
    /// States of the progress shown on a window's taskbar button
    /// </summary>
    public static class TaskbarStates
    {
        public enum TaskbarState
        {
            NoProgress = 0,
            Indeterminate = 1,
            Normal = 2,
            Error = 4
        }
    }

    /// <summary>
    /// Shows progress on the taskbar button of a window
    /// </summary>
    public static class TaskbarProgress
    {
        /// <summary>
        /// Set the progress state of the window's taskbar button; a closed or missing window is skipped
        /// </summary>
        /// <param name="window">window whose button shows the state</param>
        /// <param name="state">state to show</param>
        public static void SetTaskbarProgressState(Window window, TaskbarStates.TaskbarState state)
        {
            if (window == null)
            {
                return;
            }
            if (window.TaskbarItemInfo == null)
            {
                window.TaskbarItemInfo = new TaskbarItemInfo();
            }
            switch (state)
            {
                case TaskbarStates.TaskbarState.Indeterminate:
                    window.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Indeterminate;
                    break;
                case TaskbarStates.TaskbarState.Normal:
                    window.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;
                    break;
                case TaskbarStates.TaskbarState.Error:
                    window.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Error;
                    break;
                default:
                    window.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.None;
                    break;
            }
        }

        /// <summary>
        /// Show a percentage on the window's taskbar button, switching it to the normal state
        /// </summary>
        /// <param name="window">window whose button shows the value</param>
        /// <param name="percent">value from 0 to 100</param>
        public static void SetTaskbarProgress(Window window, double percent)
        {
            if (window == null)
            {
                return;
            }
            SetTaskbarProgressState(window, TaskbarStates.TaskbarState.Normal);
            window.TaskbarItemInfo.ProgressValue = percent / 100;
        }
    }
}
