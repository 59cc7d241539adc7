using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using JalleNo.Enums;

namespace JalleNo.Presenters
{
    /// <summary>
    /// The main window's list of items, shared through Current.
    /// </summary>
    public class MainViewModel
    {
        static readonly MainViewModel _value = new MainViewModel();

        MainViewModel()
        {
            Items = new ObservableCollection<IndivisibleItemViewModel>();
            RemoveAllFinishedCommand = new ActionCommand(RemoveAllFinished);
        }

        /// <summary>
        /// Always returns the same instance, so every control clears the same list.
        /// </summary>
        public static MainViewModel Current => _value;

        public ObservableCollection<IndivisibleItemViewModel> Items { get; private set; }

        /// <summary>
        /// Removes every item whose status is Finished; the parameter is ignored.
        /// </summary>
        public ICommand RemoveAllFinishedCommand { get; private set; }

        /// <summary>
        /// Walks the list from its end, so the items left keep their order.
        /// </summary>
        void RemoveAllFinished()
        {
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (Items[i].Item.Status == IndivisibleItemState.Finished)
                {
                    Items.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// A command that can always run, so it never raises CanExecuteChanged.
        /// </summary>
        sealed class ActionCommand : ICommand
        {
            readonly Action _execute;

            public ActionCommand(Action execute)
            {
                _execute = execute;
            }

            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => _execute();
        }
    }
}
