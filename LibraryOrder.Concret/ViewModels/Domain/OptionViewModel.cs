/*
 * Holds the displayed data for one order option and lets a view select it. Each property keeps its
 * value in a private field and calls OnPropertyChanged from ViewModelBase with its own name only
 * when the new value differs from the stored one, so bound views refresh once per real change. No
 * setter changes another property, so related pairs such as StartTime and StartTimeString must
 * each be set by whoever fills the model. Selection flows outward: SelectOptionCommand raises the
 * Select event with this instance, and subscribers decide what choosing the option means.
 */
using LibraryShared.Enums;
using LibraryShared.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;
using Domain.Concreto.Models.Order;

namespace LibraryOrder.Concret.ViewModels.Domain
{
    public class OptionViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the properties below; writing a field directly skips the equality
        /// check and the change notification its property setter performs.
        /// </summary>
        private string optionTitle;
        private string date;
        private string duration;
        private bool enabledConfirm;
        private bool enabled_PO;
        private int endTime;
        private string endTimeString;
        private bool isPreferential;
        private bool isWaitingPlant;
        private bool isInContingency;
        private double quantity;
        private List<LoadModel> loadList;
        private string message;
        private int mixerCount;
        private string orderCode;
        private int optionId;
        private decimal price;
        private string spacing;
        private string startTimeString;
        private bool state;
        private int startTime;
        private OptionEnum option;

        /// <summary>
        /// Handlers return a Task so subscribers can do asynchronous work, and the sender argument
        /// lets one handler serve many instances and tell which one raised it.
        /// </summary>
        public delegate Task OptionDelegate(OptionViewModel sender);
        public event OptionDelegate Select;

        public string OptionTitle
        {
            get => optionTitle;
            set
            {
                // Ordinal comparison is case-sensitive and treats two nulls as equal, so assigning
                // null over null raises nothing, while assigning "a" over "A" does notify.
                if (string.Equals(optionTitle, value, StringComparison.Ordinal))
                    return;
                optionTitle = value;
                OnPropertyChanged(nameof(OptionTitle));
            }
        }

        public string Date
        {
            get => date;
            set
            {
                if (string.Equals(date, value, StringComparison.Ordinal))
                    return;
                date = value;
                OnPropertyChanged(nameof(Date));
            }
        }

        public string Duration
        {
            get => duration;
            set
            {
                if (string.Equals(duration, value, StringComparison.Ordinal))
                    return;
                duration = value;
                OnPropertyChanged(nameof(Duration));
            }
        }

        public bool EnabledConfirm
        {
            get => enabledConfirm;
            set
            {
                if (enabledConfirm == value)
                    return;
                enabledConfirm = value;
                OnPropertyChanged(nameof(EnabledConfirm));
            }
        }

        public bool Enabled_PO
        {
            get => enabled_PO;
            set
            {
                if (enabled_PO == value)
                    return;
                enabled_PO = value;
                OnPropertyChanged(nameof(Enabled_PO));
            }
        }

        /// <summary>
        /// This numeric value and EndTimeString are stored separately; setting one leaves the other
        /// unchanged.
        /// </summary>
        public int EndTime
        {
            get => endTime;
            set
            {
                if (endTime == value)
                    return;
                endTime = value;
                OnPropertyChanged(nameof(EndTime));
            }
        }

        public string EndTimeString
        {
            get => endTimeString;
            set
            {
                if (string.Equals(endTimeString, value, StringComparison.Ordinal))
                    return;
                endTimeString = value;
                OnPropertyChanged(nameof(EndTimeString));
            }
        }

        public bool IsPreferential
        {
            get => isPreferential;
            set
            {
                if (isPreferential == value)
                    return;
                isPreferential = value;
                OnPropertyChanged(nameof(IsPreferential));
            }
        }

        public bool IsWaitingPlant
        {
            get => isWaitingPlant;
            set
            {
                if (isWaitingPlant == value)
                    return;
                isWaitingPlant = value;
                OnPropertyChanged(nameof(IsWaitingPlant));
            }
        }

        public bool IsInContingency
        {
            get => isInContingency;
            set
            {
                if (isInContingency == value)
                    return;
                isInContingency = value;
                OnPropertyChanged(nameof(IsInContingency));
            }
        }

        public double Quantity
        {
            get => quantity;
            set
            {
                // With ==, NaN never equals itself, so assigning double.NaN while the field
                // already holds NaN raises PropertyChanged every time.
                if (quantity == value)
                    return;
                quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }

        public List<LoadModel> LoadList
        {
            get => loadList;
            set
            {
                // The static Equals falls back to the reference equality of List<T>. Reassigning
                // the same list after adding or removing items therefore raises nothing, and only
                // a different instance notifies, even when its contents are identical.
                if (Equals(LoadList, value))
                    return;
                loadList = value;
                OnPropertyChanged(nameof(LoadList));
            }
        }

        public string Message
        {
            get => message;
            set
            {
                if (string.Equals(message, value, StringComparison.Ordinal))
                    return;
                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        public int MixerCount
        {
            get => mixerCount;
            set
            {
                if (mixerCount == value)
                    return;
                mixerCount = value;
                OnPropertyChanged(nameof(MixerCount));
            }
        }

        public string OrderCode
        {
            get => orderCode;
            set
            {
                if (string.Equals(orderCode, value, StringComparison.Ordinal))
                    return;
                orderCode = value;
                OnPropertyChanged(nameof(OrderCode));
            }
        }

        public int OptionId
        {
            get => optionId;
            set
            {
                if (optionId == value)
                    return;
                optionId = value;
                OnPropertyChanged(nameof(OptionId));
            }
        }

        public decimal Price
        {
            get => price;
            set
            {
                // Decimal.Equals compares numeric value and ignores scale, so replacing 1.0m with
                // 1.00m counts as no change and raises nothing, even though the two format
                // differently.
                if (Decimal.Equals(price, value))
                    return;
                price = value;
                OnPropertyChanged(nameof(Price));
            }
        }

        public string Spacing
        {
            get => spacing;
            set
            {
                if (String.Equals(spacing, value, StringComparison.Ordinal))
                    return;
                spacing = value;
                OnPropertyChanged(nameof(Spacing));
            }
        }

        public string StartTimeString
        {
            get => startTimeString;
            set
            {
                if (string.Equals(startTimeString, value, StringComparison.Ordinal))
                    return;
                startTimeString = value;
                OnPropertyChanged(nameof(StartTimeString));
            }
        }

        public bool State
        {
            get => state;
            set
            {
                if (state == value)
                    return;
                state = value;
                OnPropertyChanged(nameof(State));
            }
        }

        public int StartTime
        {
            get => startTime;
            set
            {
                if (startTime == value)
                    return;
                startTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        public OptionEnum Option
        {
            get => option;
            set
            {
                // Enum values are compared by their underlying number, so two named members
                // sharing one value count as equal here.
                if (option == value)
                    return;
                option = value;
                OnPropertyChanged(nameof(Option));
            }
        }

        public ICommand SelectOptionCommand
        {
            // Each read of this property builds a new DelegateCommand with no CanExecute
            // condition. The command can therefore always execute, and two reads return two
            // distinct instances.
            get => new DelegateCommand(() =>
            {
                // The null-conditional call does nothing when no handler is subscribed. With
                // several handlers, each runs in subscription order, Invoke returns only the last
                // handler's Task, and the command discards it, so execution does not wait for any
                // handler's asynchronous work to finish.
                Select?.Invoke(this);
            });
        }
    }
}
