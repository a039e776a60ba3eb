/*
 * Subclasses list their atomic values, and equality, hashing and the == and != operators all
 * compare those values in order between objects of the same runtime type. SetProperty stores a
 * changed value and raises PropertyChanged for bound forms.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Domain.Base.Core.Primitives.Objects
{
    /// <summary>
    /// A value compared by its atomic values. It notifies property changes so a form can bind to
    /// it directly.
    /// </summary>
    public abstract class ValueObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Yield values in a fixed order, because Equals and GetHashCode both depend on that order.
        /// </summary>
        protected abstract IEnumerable<object> GetAtomicValues();

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs; returns whether it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // An equal value raises no event, so bound views are not refreshed needlessly.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so a subclass with the same values is unequal.
            if (obj is null || obj.GetType() != GetType())
            {
                return false;
            }

            return GetAtomicValues().SequenceEqual(((ValueObject)obj).GetAtomicValues());
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // With one value hashing to 5, the result is 17*31+5 = 532. A null counts as 0,
                // and overflow wraps.
                return GetAtomicValues().Aggregate(17, (hash, value) => hash * 31 + (value?.GetHashCode() ?? 0));
            }
        }

        public static bool operator ==(ValueObject left, ValueObject right)
        {
            // Two nulls are equal, and a null left side never calls Equals.
            return left is null ? right is null : left.Equals(right);
        }

        public static bool operator !=(ValueObject left, ValueObject right)
        {
            return !(left == right);
        }
    }
}
