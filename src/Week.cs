using System;
using System.Globalization;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region Week

	/// <summary>
	/// One week of an <see cref="UltraCalendarInfo"/>: seven days starting on the culture's first
	/// day of the week, numbered by the culture's week rule.
	/// </summary>
	/// <remarks>
	/// A week that crosses a year end belongs to one year as a whole: under
	/// <see cref="CalendarWeekRule.FirstDay"/> to the year of its last day (it holds January 1st),
	/// under <see cref="CalendarWeekRule.FirstFourDayWeek"/> to the year of its fourth day (the year
	/// that has at least four of its days), under <see cref="CalendarWeekRule.FirstFullWeek"/> to the
	/// year of its first day.
	/// </remarks>
	public class Week : ISelectableItem
	{
		#region Member Variables

		private UltraCalendarInfo calendarInfo;
		private DateTime firstDate;
		private int weekNumber;
		private Year year;

		#endregion Member Variables

		#region Constructor

		internal Week(UltraCalendarInfo calendarInfo, DateTime firstDate, int weekNumber, Year year)
		{
			this.calendarInfo = calendarInfo;
			this.firstDate = firstDate;
			this.weekNumber = weekNumber;
			this.year = year;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets the number of the week in its year (1 for the first week).
		/// </summary>
		public int WeekNumber
		{
			get { return this.weekNumber; }
		}

		/// <summary>
		/// Gets the year the week belongs to.
		/// </summary>
		public Year Year
		{
			get { return this.year; }
		}

		#endregion Public Properties

		#region Internal Members

		/// <summary>
		/// The number of days from the week's first day to the day that decides its year.
		/// </summary>
		internal static int GetDecidingDayOffset(CalendarWeekRule rule)
		{
			switch (rule)
			{
				case CalendarWeekRule.FirstFullWeek:
					return 0;
				case CalendarWeekRule.FirstFourDayWeek:
					return 3;
				default:
					return 6;
			}
		}

		/// <summary>
		/// Returns the first date of the week that contains the date.
		/// </summary>
		internal static DateTime GetFirstDateOfWeek(DateTime date, System.DayOfWeek firstDayOfWeek)
		{
			date = date.Date;
			int offset = ((int)date.DayOfWeek - (int)firstDayOfWeek + 7) % 7;
			return date.AddDays(-offset);
		}

		/// <summary>
		/// Returns the first date of week 1 of the year.
		/// </summary>
		internal static DateTime GetFirstDateOfFirstWeek(int year, System.DayOfWeek firstDayOfWeek, CalendarWeekRule rule)
		{
			// Week 1 is the first week whose deciding day falls in the year.
			DateTime earliestFirstDate = new DateTime(year, 1, 1).AddDays(-GetDecidingDayOffset(rule));
			DateTime firstDate = GetFirstDateOfWeek(earliestFirstDate, firstDayOfWeek);
			if (firstDate < earliestFirstDate)
				firstDate = firstDate.AddDays(7);

			return firstDate;
		}

		#endregion Internal Members

		#region ISelectableItem Members

		bool ISelectableItem.IsSelectable
		{
			get { return true; }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return false; }
		}

		bool ISelectableItem.IsDraggable
		{
			get { return false; }
		}

		bool ISelectableItem.IsSelected
		{
			get
			{
				// Selected when all seven days are selected.
				for (int i = 0; i < 7; i++)
				{
					if (!this.calendarInfo.SelectedDateRanges.Exists(this.firstDate.AddDays(i)))
						return false;
				}

				return true;
			}
		}

		#endregion ISelectableItem Members
	}

	#endregion Week

	#region Year

	/// <summary>
	/// A year of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class Year
	{
		private int yearNumber;

		internal Year(int yearNumber)
		{
			this.yearNumber = yearNumber;
		}

		/// <summary>
		/// Gets the number of the year (e.g. 2024).
		/// </summary>
		public int YearNumber
		{
			get { return this.yearNumber; }
		}
	}

	#endregion Year
}
