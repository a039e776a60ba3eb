/*
 * Holds one load's editable fields for data binding, and each setter raises a change notification
 * only when the value differs. Setting LoadSize to new text first calls back the registered
 * RegisterLoadChange handler with this load. It then recomputes ShowPayExtra from the text, and
 * only after that announces the LoadSize change itself.
 */
using System;
using System.Globalization;
using LibraryShared.ViewModels;

namespace LibraryOrder.Concret.ViewModels.Domain
{
    public class LoadViewModel : ViewModelBase
    {
        /// <summary>
        /// Called with this load on every LoadSize change, before ShowPayExtra is recalculated, so
        /// the handler sees the new LoadSize next to the old ShowPayExtra. When it is null, the ?.
        /// call skips it.
        /// </summary>
        public Action<LoadViewModel> RegisterLoadChange;

        #region Attributes
        int _index;
        string _loadSize;
        string _mixerCode;
        string _timeAtJob;
        string _spacing;
        int _unloadSize;
        bool _showPayExtra;
        #endregion

        #region Properties
        public int Index
        {
            get => _index;
            set
            {
                if (_index == value) return;
                _index = value;
                OnPropertyChanged(nameof(Index));
            }
        }

        public string LoadSize
        {
            get => _loadSize;
            set
            {
                // The comparison is ordinal, so "5" to "5.0" counts as a change and fires the
                // callback, while setting the same text again does nothing.
                if (!string.Equals(_loadSize, value, StringComparison.Ordinal))
                {
                    _loadSize = value;
                    // This runs before the LoadSize notification, so listeners get the
                    // ShowPayExtra change first.
                    OnLoadSizeChanged();
                    OnPropertyChanged(nameof(LoadSize));
                }
            }
        }

        public string MixerCode
        {
            get => _mixerCode;
            set
            {
                if (string.Equals(_mixerCode, value, StringComparison.Ordinal)) return;
                _mixerCode = value;
                OnPropertyChanged(nameof(MixerCode));
            }
        }

        public string TimeAtJob
        {
            get => _timeAtJob;
            set
            {
                if (string.Equals(_timeAtJob, value, StringComparison.Ordinal)) return;
                _timeAtJob = value;
                OnPropertyChanged(nameof(TimeAtJob));
            }
        }

        public string Spacing
        {
            get => _spacing;
            set
            {
                if (string.Equals(_spacing, value, StringComparison.Ordinal)) return;
                _spacing = value;
                OnPropertyChanged(nameof(Spacing));
            }
        }

        public int UnloadSize
        {
            get => _unloadSize;
            set
            {
                if (_unloadSize == value) return;
                _unloadSize = value;
                OnPropertyChanged(nameof(UnloadSize));
            }
        }

        public bool ShowPayExtra
        {
            get => _showPayExtra;
            set
            {
                if (_showPayExtra == value) return;
                _showPayExtra = value;
                OnPropertyChanged(nameof(ShowPayExtra));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// It is public, so it can be called without changing the text to run the callback and
        /// recompute ShowPayExtra again.
        /// </summary>
        public void OnLoadSizeChanged()
        {
            RegisterLoadChange?.Invoke(this);
            // Null or empty text hides the extra charge, and the callback has already run by this
            // point.
            if (string.IsNullOrEmpty(LoadSize))
            {
                ShowPayExtra = false; return;
            }
            // LoadSize is read as the order sends it: invariant culture, decimal point only, so
            // non-numeric or partial text, or "5,5", shows no extra charge. Loads under 6 show the
            // extra charge, for example "5.5" gives true and "6" gives false.
            ShowPayExtra = double.TryParse(LoadSize, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double loadSize) && loadSize < 6;
        }
        #endregion
    }
}
