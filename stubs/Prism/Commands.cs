// Stand-in for Prism (Prism.Commands): DelegateCommand, DelegateCommand<T> and ObservesCanExecute.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        private Func<bool> _canExecute = () => true;

        public event EventHandler CanExecuteChanged;

        bool ICommand.CanExecute(object parameter) => _canExecute();

        void ICommand.Execute(object parameter) => Execute(parameter);

        protected abstract void Execute(object parameter);

        // Watches the property the expression reads (e.g. () => IsReady) on its INotifyPropertyChanged owner.
        protected void ObserveCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            if (canExecuteExpression.Body is MemberExpression member)
            {
                // Only the direct owner is watched; Prism also tracks each link of a chain such as
                // () => Model.IsReady.
                var owner = member.Expression == null ? null : Expression.Lambda(member.Expression).Compile().DynamicInvoke();
                if (owner is INotifyPropertyChanged notifier)
                {
                    var name = member.Member.Name;
                    notifier.PropertyChanged += (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                        {
                            // Raised on whichever thread changed the property; Prism posts it to
                            // the synchronization context the command was created on.
                            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
                        }
                    };
                }
            }
            _canExecute = canExecuteExpression.Compile();
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _executeMethod;

        public DelegateCommand(Action executeMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public DelegateCommand ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            ObserveCanExecute(canExecuteExpression);
            return this;
        }

        protected override void Execute(object parameter) => _executeMethod();
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public DelegateCommand<T> ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            ObserveCanExecute(canExecuteExpression);
            return this;
        }

        protected override void Execute(object parameter) => _executeMethod(parameter == null ? default : (T)parameter);
    }
}
