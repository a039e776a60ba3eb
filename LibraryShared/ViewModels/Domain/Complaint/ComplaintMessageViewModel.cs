using System;

namespace LibraryShared.ViewModels.Domain.Complaint
{
    /// <summary>
    /// Mensaje de un reclamo nuevo: el texto que escribe el cliente y si está vacío.
    /// </summary>
    public class ComplaintMessageViewModel : ViewModelBase
    {
        #region Fields

        private string _value = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Texto del mensaje.
        /// </summary>
        public string Value
        {
            get => _value;
            set
            {
                if (string.Equals(_value, value, StringComparison.Ordinal)) return;
                _value = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Verdadero cuando el mensaje no tiene texto (solo espacios cuenta como vacío).
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(Value);

        #endregion
    }
}
