using System;

namespace LibraryShared.ViewModels.Domain.Complaint
{
    /// <summary>
    /// Reclamo del historial tal como se muestra en la lista: código, fecha de registro, asunto,
    /// detalle y estado. Se mapea desde ComplaintHistoryResponseModel.
    /// </summary>
    public class ComplaintHistoryItemViewModel : ViewModelBase
    {
        #region Fields

        private string _complaintId;
        private string _accountId;
        private DateTime _createDate;
        private string _subject;
        private string _reason;
        private string _detail;
        private string _complaintStatus;

        #endregion

        #region Properties

        /// <summary>
        /// Código del reclamo.
        /// </summary>
        public string ComplaintId
        {
            get => _complaintId;
            set
            {
                if (string.Equals(_complaintId, value, StringComparison.Ordinal)) return;
                _complaintId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Código del proyecto al que pertenece el reclamo.
        /// </summary>
        public string AccountId
        {
            get => _accountId;
            set
            {
                if (string.Equals(_accountId, value, StringComparison.Ordinal)) return;
                _accountId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fecha en que se registró el reclamo.
        /// </summary>
        public DateTime CreateDate
        {
            get => _createDate;
            set
            {
                if (_createDate == value) return;
                _createDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Asunto elegido al registrar el reclamo.
        /// </summary>
        public string Subject
        {
            get => _subject;
            set
            {
                if (string.Equals(_subject, value, StringComparison.Ordinal)) return;
                _subject = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Motivo del reclamo según la clasificación del servicio.
        /// </summary>
        public string Reason
        {
            get => _reason;
            set
            {
                if (string.Equals(_reason, value, StringComparison.Ordinal)) return;
                _reason = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Mensaje que escribió el cliente.
        /// </summary>
        public string Detail
        {
            get => _detail;
            set
            {
                if (string.Equals(_detail, value, StringComparison.Ordinal)) return;
                _detail = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Estado del reclamo, p. ej. "EN REVISION"; lo muestra StatusBadgeView.
        /// </summary>
        public string ComplaintStatus
        {
            get => _complaintStatus;
            set
            {
                if (string.Equals(_complaintStatus, value, StringComparison.Ordinal)) return;
                _complaintStatus = value;
                OnPropertyChanged();
            }
        }

        #endregion
    }
}
