/*
 * Holds one wallet status snapshot as display-ready strings. Nothing is parsed, summed or checked
 * against anything else. All fifteen properties share one setter pattern: the new text is compared
 * ordinally with the stored text, the field is updated only when they differ, and then a change
 * notification is raised under the property's own name. Values arrive one property at a time from
 * whatever mapping code fills the object, so bound views may update field by field.
 */
using System;

namespace LibraryShared.ViewModels.Domain.WalletStatus
{
    /// <summary>
    /// Estado de cartera de un proyecto o de toda la compañía: la cartera por edades, lo pendiente
    /// por facturar, los totales y el cupo. Los valores llegan ya formateados como texto; los mismos
    /// nombres de PurseResponseModel, para mapearlo.
    /// </summary>
    public class WalletDetailViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Every backing field starts as null until its property is first set. The text is shown
        /// exactly as received, so "1.000" and "1000" are different values here.
        /// </summary>
        private string _ageCurrent;
        private string _age_1_15;
        private string _age_16_30;
        private string _age_31_60;
        private string _age_61_90;
        private string _age_91_120;
        private string _age_121_360;
        /// <summary>
        /// This bucket covers what lies beyond the 121–360 range. The bucket limits exist only in
        /// the property names and descriptions; nothing here checks which bucket a value belongs
        /// in.
        /// </summary>
        private string _ageMore360;
        /// <summary>
        /// These three amounts are outside the aging buckets and are not added into any total by
        /// this class.
        /// </summary>
        private string _pendingOrders;
        private string _dispatchedUnbilled;
        private string _programmedNotInvoiced;
        /// <summary>
        /// PurseTotal, PastDuePortfolio, AvailableQuota and CreditAvailable are stored as given and
        /// are not derived from the age fields. A total that disagrees with the bucket sum is kept
        /// without complaint.
        /// </summary>
        private string _purseTotal;
        private string _pastDuePortfolio;
        private string _availableQuota;
        private string _creditAvailable;

        #endregion

        #region Properties

        /// <summary>
        /// Cartera corriente: facturas que aún no vencen.
        /// </summary>
        public string AgeCurrent
        {
            get => _ageCurrent;
            set
            {
                // With ordinal comparison, any difference in case, spacing or formatting counts as
                // a change and notifies. Identical text returns early with no event. Setting null
                // when the field is already null also returns early, because two nulls compare
                // equal.
                if (string.Equals(_ageCurrent, value, StringComparison.Ordinal)) return;
                // The field is assigned before the notification, so a handler that reads the
                // getter during the event already sees the new text.
                _ageCurrent = value;
                // The name comes from nameof, so renaming the property also renames the
                // notification. Views bound to the old name would then stop updating.
                OnPropertyChanged(nameof(AgeCurrent));
            }
        }

        /// <summary>
        /// Vencida de 1 a 15 días.
        /// </summary>
        public string Age_1_15
        {
            get => _age_1_15;
            set
            {
                // Every other property repeats the same compare, assign and notify sequence. A new
                // property needs all three steps to refresh its binding.
                if (string.Equals(_age_1_15, value, StringComparison.Ordinal)) return;
                _age_1_15 = value;
                OnPropertyChanged(nameof(Age_1_15));
            }
        }

        /// <summary>
        /// Vencida de 16 a 30 días.
        /// </summary>
        public string Age_16_30
        {
            get => _age_16_30;
            set
            {
                if (string.Equals(_age_16_30, value, StringComparison.Ordinal)) return;
                _age_16_30 = value;
                OnPropertyChanged(nameof(Age_16_30));
            }
        }

        /// <summary>
        /// Vencida de 31 a 60 días.
        /// </summary>
        public string Age_31_60
        {
            get => _age_31_60;
            set
            {
                if (string.Equals(_age_31_60, value, StringComparison.Ordinal)) return;
                _age_31_60 = value;
                OnPropertyChanged(nameof(Age_31_60));
            }
        }

        /// <summary>
        /// Vencida de 61 a 90 días.
        /// </summary>
        public string Age_61_90
        {
            get => _age_61_90;
            set
            {
                if (string.Equals(_age_61_90, value, StringComparison.Ordinal)) return;
                _age_61_90 = value;
                OnPropertyChanged(nameof(Age_61_90));
            }
        }

        /// <summary>
        /// Vencida de 91 a 120 días.
        /// </summary>
        public string Age_91_120
        {
            get => _age_91_120;
            set
            {
                if (string.Equals(_age_91_120, value, StringComparison.Ordinal)) return;
                _age_91_120 = value;
                OnPropertyChanged(nameof(Age_91_120));
            }
        }

        /// <summary>
        /// Vencida de 121 a 360 días.
        /// </summary>
        public string Age_121_360
        {
            get => _age_121_360;
            set
            {
                if (string.Equals(_age_121_360, value, StringComparison.Ordinal)) return;
                _age_121_360 = value;
                OnPropertyChanged(nameof(Age_121_360));
            }
        }

        /// <summary>
        /// Vencida hace más de 360 días.
        /// </summary>
        public string AgeMore360
        {
            get => _ageMore360;
            set
            {
                if (string.Equals(_ageMore360, value, StringComparison.Ordinal)) return;
                _ageMore360 = value;
                OnPropertyChanged(nameof(AgeMore360));
            }
        }

        /// <summary>
        /// Pedidos pendientes.
        /// </summary>
        public string PendingOrders
        {
            get => _pendingOrders;
            set
            {
                if (string.Equals(_pendingOrders, value, StringComparison.Ordinal)) return;
                _pendingOrders = value;
                OnPropertyChanged(nameof(PendingOrders));
            }
        }

        /// <summary>
        /// Despachado sin facturar.
        /// </summary>
        public string DispatchedUnbilled
        {
            get => _dispatchedUnbilled;
            set
            {
                if (string.Equals(_dispatchedUnbilled, value, StringComparison.Ordinal)) return;
                _dispatchedUnbilled = value;
                OnPropertyChanged(nameof(DispatchedUnbilled));
            }
        }

        /// <summary>
        /// Programado sin facturar.
        /// </summary>
        public string ProgrammedNotInvoiced
        {
            get => _programmedNotInvoiced;
            set
            {
                if (string.Equals(_programmedNotInvoiced, value, StringComparison.Ordinal)) return;
                _programmedNotInvoiced = value;
                OnPropertyChanged(nameof(ProgrammedNotInvoiced));
            }
        }

        /// <summary>
        /// Total de la cartera.
        /// </summary>
        public string PurseTotal
        {
            get => _purseTotal;
            set
            {
                if (string.Equals(_purseTotal, value, StringComparison.Ordinal)) return;
                _purseTotal = value;
                // Each setter notifies only its own property. Changing PurseTotal raises no event
                // for PastDuePortfolio or the aging buckets, even though they describe the same
                // wallet.
                OnPropertyChanged(nameof(PurseTotal));
            }
        }

        /// <summary>
        /// Total de la cartera vencida.
        /// </summary>
        public string PastDuePortfolio
        {
            get => _pastDuePortfolio;
            set
            {
                if (string.Equals(_pastDuePortfolio, value, StringComparison.Ordinal)) return;
                _pastDuePortfolio = value;
                OnPropertyChanged(nameof(PastDuePortfolio));
            }
        }

        /// <summary>
        /// Cupo disponible.
        /// </summary>
        public string AvailableQuota
        {
            get => _availableQuota;
            set
            {
                if (string.Equals(_availableQuota, value, StringComparison.Ordinal)) return;
                _availableQuota = value;
                OnPropertyChanged(nameof(AvailableQuota));
            }
        }

        /// <summary>
        /// Crédito disponible.
        /// </summary>
        public string CreditAvailable
        {
            get => _creditAvailable;
            set
            {
                if (string.Equals(_creditAvailable, value, StringComparison.Ordinal)) return;
                _creditAvailable = value;
                // This is the last notification in the class. Refreshing the whole view needs
                // every property set separately, and each one that actually changes raises its own
                // event.
                OnPropertyChanged(nameof(CreditAvailable));
            }
        }

        #endregion
    }
}
