// Stand-in for Prism (Prism.Commands): DelegateCommand, DelegateCommand<T> and ObservesCanExecute.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter);

        void ICommand.Execute(object parameter) => Execute(parameter);

        protected abstract bool CanExecute(object parameter);

        protected abstract void Execute(object parameter);

        // Watches the property the expression reads (e.g. () => IsReady) on its INotifyPropertyChanged owner.
        protected Func<bool> Observe(Expression<Func<bool>> canExecuteExpression)
        {
            if (canExecuteExpression.Body is MemberExpression member)
            {
                var owner = member.Expression == null ? null : Expression.Lambda(member.Expression).Compile().DynamicInvoke();
                if (owner is INotifyPropertyChanged notifier)
                {
                    var name = member.Member.Name;
                    notifier.PropertyChanged += (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                        {
                            RaiseCanExecuteChanged();
                        }
                    };
                }
            }
            return canExecuteExpression.Compile();
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _executeMethod;
        private Func<bool> _canExecuteMethod;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute() => _executeMethod();

        public bool CanExecute() => _canExecuteMethod();

        public DelegateCommand ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            _canExecuteMethod = Observe(canExecuteExpression);
            RaiseCanExecuteChanged();
            return this;
        }

        protected override bool CanExecute(object parameter) => CanExecute();

        protected override void Execute(object parameter) => Execute();
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _executeMethod;
        private Func<T, bool> _canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, _ => true)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute(T parameter) => _executeMethod(parameter);

        public bool CanExecute(T parameter) => _canExecuteMethod(parameter);

        public DelegateCommand<T> ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            var canExecute = Observe(canExecuteExpression);
            _canExecuteMethod = _ => canExecute();
            RaiseCanExecuteChanged();
            return this;
        }

        protected override bool CanExecute(object parameter) => CanExecute(parameter == null ? default : (T)parameter);

        protected override void Execute(object parameter) => Execute(parameter == null ? default : (T)parameter);
    }
}
