/*
 * Holds the bindable state of one group of options tied to an address and a date, such as its
 * display texts, a selected option id and several flags. Each setter stores the value and raises a
 * change notification only when the value differs. No setter derives one property from another, so
 * Date and the text fields DateString, GroupDate, GroupDay and GroupMonthYear stay consistent only
 * if the caller sets each of them.
 */
using LibraryShared.ViewModels;
using System;
using System.Collections.Generic;

namespace LibraryOrder.Concret.ViewModels.Domain
{
    public class OptionGroupViewModel : ViewModelBase
    {
		#region Attributes
		string _address;
		/// <summary>
		/// Only assigning a different collection raises a notification. Adding or removing items on
		/// the same instance does not raise one through Options.
		/// </summary>
		ICollection<OptionViewModel> _options;
		DateTime _date;
		string _dateString;
		string _groupDate;
		string _groupDay;
		string _groupMonthYear;
		bool _isOpenCell;
		bool _isPreferential;
		bool _isWaitingPlant;
		/// <summary>
		/// This stays 0 until it is set.
		/// </summary>
		int _optionIdSelected;
		string _tokenModify;
		bool _waitingPlant;
		#endregion

		#region Properties
		public string Address
		{
			get => _address;
			set
			{
				if (!string.Equals(_address, value, StringComparison.Ordinal))
				{
					_address = value;
					OnPropertyChanged(nameof(Address));
				}
			}
		}

		public ICollection<OptionViewModel> Options
		{
			get => _options;
			set
			{
				// The static Equals falls back to reference equality for the usual collection
				// types, so a new collection holding the same items still notifies.
				if (Equals(_options, value)) return;
				_options = value;
				OnPropertyChanged(nameof(Options));
			}
		}

		public DateTime Date
		{
			get => _date;
			set
			{
				// DateTime equality compares ticks and ignores Kind, so a value that differs only
				// in Kind raises no notification.
				if (_date.Equals(value)) return;
				_date = value;
				OnPropertyChanged(nameof(Date));
			}
		}

		public string DateString
		{
			get => _dateString;
			set
			{
				if (string.Equals(_dateString, value, StringComparison.Ordinal)) return;
				_dateString = value;
				OnPropertyChanged(nameof(DateString));
			}
		}

		public string GroupDate
		{
			get => _groupDate;
			set
			{
				if (string.Equals(_groupDate, value, StringComparison.Ordinal)) return;
				_groupDate = value;
				OnPropertyChanged(nameof(GroupDate));
			}
		}

		public string GroupDay
		{
			get => _groupDay;
			set
			{
				if (string.Equals(_groupDay, value, StringComparison.Ordinal)) return;
				_groupDay = value;
				OnPropertyChanged(nameof(GroupDay));
			}
		}

		public string GroupMonthYear
		{
			get => _groupMonthYear;
			set
			{
				if (string.Equals(_groupMonthYear, value, StringComparison.Ordinal)) return;
				_groupMonthYear = value;
				OnPropertyChanged(nameof(GroupMonthYear));
			}
		}

		public bool IsOpenCell
		{
			get => _isOpenCell;
			set
			{
				if (_isOpenCell == value) return;
				_isOpenCell = value;
				OnPropertyChanged(nameof(IsOpenCell));
			}
		}

		public bool IsPreferential
		{
			get => _isPreferential;
			set
			{
				if (_isPreferential == value) return;
				_isPreferential = value;
				OnPropertyChanged(nameof(IsPreferential));
			}
		}

		/// <summary>
		/// IsWaitingPlant and WaitingPlant are separate fields with separate notifications, and
		/// setting one leaves the other unchanged.
		/// </summary>
		public bool IsWaitingPlant
		{
			get => _isWaitingPlant;
			set
			{
				if (_isWaitingPlant == value) return;
				_isWaitingPlant = value;
				OnPropertyChanged(nameof(IsWaitingPlant));
			}
		}

		public int OptionIdSelected
		{
			get => _optionIdSelected;
			set
			{
				if (_optionIdSelected == value) return;
				_optionIdSelected = value;
				OnPropertyChanged(nameof(OptionIdSelected));
			}
		}

		public string TokenModify
		{
			get => _tokenModify;
			set
			{
				if (string.Equals(_tokenModify, value, StringComparison.Ordinal)) return;
				_tokenModify = value;
				OnPropertyChanged(nameof(TokenModify));
			}
		}

		public bool WaitingPlant
		{
			get => _waitingPlant;
			set
			{
				if (_waitingPlant == value) return;
				_waitingPlant = value;
				OnPropertyChanged(nameof(WaitingPlant));
			}
		}
		#endregion
	}
}
