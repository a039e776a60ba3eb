/*
 * Holds one advance row as four text properties that the page binds directly; each setter stores
 * the value and raises a change notification only when it differs by ordinal comparison, so
 * reassigning the same text leaves bindings untouched.
 */
using System;

namespace LibraryShared.ViewModels.Domain.WalletStatus
{
    /// <summary>
    /// Anticipo de la lista: los campos de AdvanceResponseModel, ya formateados como texto.
    /// </summary>
    public class WalletAdvanceViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Fields start null; the row shows nothing until each property is assigned.
        /// </summary>
        private string _dateAdvance;
        private string _documentNumber;
        /// <summary>
        /// Backing field for AdvancePaymen; bindings must use the property name as written.
        /// </summary>
        private string _advancePaymen;
        private string _balance;

        #endregion

        #region Properties

        /// <summary>
        /// Fecha del anticipo.
        /// </summary>
        public string DateAdvance
        {
            get => _dateAdvance;
            set
            {
                // Equal values, including null set over null, return early; "10" over "10.0" still
                // counts as a change because text, not amount, is compared.
                if (string.Equals(_dateAdvance, value, StringComparison.Ordinal)) return;
                _dateAdvance = value;
                OnPropertyChanged(nameof(DateAdvance));
            }
        }

        /// <summary>
        /// Número del documento.
        /// </summary>
        public string DocumentNumber
        {
            get => _documentNumber;
            set
            {
                if (string.Equals(_documentNumber, value, StringComparison.Ordinal)) return;
                _documentNumber = value;
                OnPropertyChanged(nameof(DocumentNumber));
            }
        }

        /// <summary>
        /// Valor del anticipo.
        /// </summary>
        public string AdvancePaymen
        {
            get => _advancePaymen;
            set
            {
                if (string.Equals(_advancePaymen, value, StringComparison.Ordinal)) return;
                _advancePaymen = value;
                OnPropertyChanged(nameof(AdvancePaymen));
            }
        }

        /// <summary>
        /// Saldo del anticipo por aplicar.
        /// </summary>
        public string Balance
        {
            get => _balance;
            set
            {
                if (string.Equals(_balance, value, StringComparison.Ordinal)) return;
                _balance = value;
                OnPropertyChanged(nameof(Balance));
            }
        }

        #endregion
    }
}
