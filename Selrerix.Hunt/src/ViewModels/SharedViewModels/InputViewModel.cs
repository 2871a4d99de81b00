/*
 * Backs a text input with optional validation: each real change of Text runs the supplied
 * validator either at once or after Delay through a timer that is replaced on every change, and
 * Dispose drops any pending timer. Null and empty text count as equal, so switching between them
 * triggers no validation.
 */
using Selrerix.Mobile.Infrastructure;
using MvvmCross.ViewModels;
using System;
using System.Runtime.CompilerServices;
using Timer = Selrerix.Mobile.Infrastructure.Timer;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class InputViewModel : MvxViewModel, IDisposable
    {
        private Timer _validTimer;
        private readonly Func<string, bool> _validFunc;

        private const int _defaultDelay = 0;

        private string _text;
        private string _hint;
        private bool _secured;
        private bool _validated;
        private bool? _valid;

        public InputViewModel()
        {
        }

        /// <summary>
        /// Validated reports whether a validator was given; Valid stays null until the first
        /// validation runs.
        /// </summary>
        public InputViewModel(Func<string, bool> validFunc, int validDelay = _defaultDelay)
        {
            _validFunc = validFunc;

            Delay = validDelay;
            Validated = _validFunc != null;
        }

        public string Text
        {
            get => _text;
            set
            {
                // Validation runs only when the text really changed and a validator exists; with
                // Delay above zero each keystroke reschedules the check instead of running it.
                if (SetProperty(ref _text, value))
                {
                    if (_validFunc != null)
                    {
                        if (Delay > 0)
                            ValidateDelay();
                        else
                            Validate();
                    }
                }
            }
        }

        public string Hint
        {
            get => _hint;
            set => SetProperty(ref _hint, value);
        }

        public bool Secured
        {
            get => _secured;
            set => SetProperty(ref _secured, value);
        }

        public bool Validated
        {
            get => _validated;
            set => SetProperty(ref _validated, value);
        }

        public bool? Valid
        {
            get => _valid;
            set => SetProperty(ref _valid, value);
        }

        public int Delay
        {
            get;
            set;
        }

        public void Dispose()
        {
            ClearTimer();
        }

        public void Validate()
        {
            // Stores the validator's result; with no validator the null-conditional call leaves
            // Valid null.
            Valid = _validFunc?.Invoke(_text);
        }

        public void ValidateDelay()
        {
            // The earlier timer is disposed first so only the newest scheduled check is kept.
            ClearTimer();
            _validTimer = Timer.SheduleAction(Validate, Delay);
        }

        protected override bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Compare string values treating null as empty
            if (propertyName == nameof(Text))
            {
                // For example null replaced by an empty string: the base call still stores the new
                // value, but changed is false, so the Text setter skips validation.
                var changed = (storage as string ?? String.Empty) != (value as string ?? String.Empty);

                base.SetProperty(ref storage, value, propertyName);

                return changed;
            }
            else
                return base.SetProperty(ref storage, value, propertyName);
        }

        private void ClearTimer()
        {
            _validTimer?.Dispose();
            _validTimer = null;
        }
    }
}
