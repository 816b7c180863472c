/*
 * ICommand that forwards Execute and CanExecute to delegates taking a typed parameter, casting the
 * object parameter to T. It captures the application's dispatcher at construction, so
 * OnCanExecuteChanged can raise CanExecuteChanged on that thread. It also carries an IsActive flag
 * that raises IsActiveChanged only when the value actually changes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Obvevan.Client.Printing
{
    [Serializable]
    internal class DelegateCommand<T> : ICommand
    {
        private readonly Func<T, bool> canExecuteMethod;
        /// <summary>
        /// Null when no WPF Application exists; events are then raised on the calling thread.
        /// </summary>
        private readonly Dispatcher dispatcher;
        private readonly Action<T> executeMethod;
        private bool isActive;

        internal DelegateCommand(Action<T> executeMethod) : this(executeMethod, null)
        {

        }

        /// <summary>
        /// Throws only when both delegates are null, which from the public constructor means a null
        /// executeMethod. Without a canExecuteMethod, CanExecute always returns true.
        /// </summary>
        private DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            if (executeMethod == null && canExecuteMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;

            if (Application.Current != null)
                dispatcher = Application.Current.Dispatcher;
        }

        #region ICommand implementation

        bool ICommand.CanExecute(object parameter)
        {
            // The cast throws when the parameter is not a T, or when it is null and T is a value
            // type.
            return CanExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged;

        void ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }

        #endregion

        private bool CanExecute(T parameter)
        {
            if (canExecuteMethod == null)
            {
                return true;
            }
            return canExecuteMethod(parameter);
        }

        private void Execute(T parameter)
        {
            if (executeMethod == null)
                return;



            executeMethod(parameter);
        }

        protected virtual void OnCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                // When called off the UI thread, the method queues itself on the dispatcher and
                // returns, so handlers only run on the dispatcher thread.
                if (dispatcher != null && !dispatcher.CheckAccess())
                {
                    dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(OnCanExecuteChanged));
                    return;
                }
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// IsActiveChanged
        /// </summary>
        public event EventHandler IsActiveChanged;

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // Setting the same value again raises no event.
                if (isActive != value)
                {
                    isActive = value;
                    OnIsActiveChanged();
                }
            }
        }

        protected virtual void OnIsActiveChanged()
        {
            var handler = IsActiveChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
