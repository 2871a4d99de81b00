/*
 * Holds a pair of dates as bindable properties with change notification, storing them as given
 * without checking that DateFrom comes before DateTo.
 */
using System;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class DatePeriodViewModel : MvxViewModel
    {
        private DateTime _dateFrom;
        private DateTime _dateTo;

        public DatePeriodViewModel()
        {
        }

        public DatePeriodViewModel(DateTime dateFrom, DateTime dateTo)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
        }

        public DateTime DateFrom
        {
            get => _dateFrom;
            set => SetProperty(ref _dateFrom, value);
        }

        public DateTime DateTo
        {
            get => _dateTo;
            set => SetProperty(ref _dateTo, value);
        }
    }
}
