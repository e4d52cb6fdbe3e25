using System;
using System.Collections.Generic;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// One date of an <see cref="UltraCalendarInfo"/>. The calendar keeps one Day per date
	/// (see <see cref="UltraCalendarInfo.GetDay"/>).
	/// </summary>
	public class Day : ISelectableItem
	{
		#region Member Variables

		private UltraCalendarInfo calendarInfo;
		private DateTime date;

		#endregion Member Variables

		#region Constructor

		internal Day(UltraCalendarInfo calendarInfo, DateTime date)
		{
			this.calendarInfo = calendarInfo;
			this.date = date.Date;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets the date of the day.
		/// </summary>
		public DateTime Date
		{
			get { return this.date; }
		}

		/// <summary>
		/// Gets whether this is the calendar's active day (the one with the focus).
		/// </summary>
		public bool Activated
		{
			get { return this.calendarInfo.ActiveDay == this; }
		}

		/// <summary>
		/// Gets the appointments that touch this date (all-day ones included).
		/// </summary>
		public AppointmentsSubsetCollection Appointments
		{
			get { return new AppointmentsSubsetCollection(this.calendarInfo, this.date, this.date.AddDays(1), true); }
		}

		/// <summary>
		/// Gets the holidays that cover this date.
		/// </summary>
		public Holiday[] Holidays
		{
			get
			{
				List<Holiday> list = new List<Holiday>();
				HolidaysCollection holidays = this.calendarInfo.Holidays;
				for (int i = 0; i < holidays.Count; i++)
				{
					if (holidays[i].TouchesDates(this.date, this.date))
						list.Add(holidays[i]);
				}

				return list.ToArray();
			}
		}

		#endregion Public Properties

		#region ISelectableItem Members

		bool ISelectableItem.IsSelectable
		{
			get { return this.calendarInfo.IsDateEnabled(this.date); }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return true; }
		}

		bool ISelectableItem.IsDraggable
		{
			get { return false; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.calendarInfo.SelectedDateRanges.Exists(this.date); }
		}

		#endregion ISelectableItem Members
	}
}
