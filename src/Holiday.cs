using System;

namespace Infragistics.Win.UltraWinSchedule
{
	#region Holiday

	/// <summary>
	/// A holiday of an <see cref="UltraCalendarInfo"/>: one or more whole days with a name.
	/// </summary>
	public class Holiday : ActivityBase
	{
		#region Member Variables

		private DateTime startDate;
		private DateTime endDate;
		private string name = string.Empty;

		#endregion Member Variables

		#region Constructor

		internal Holiday(UltraCalendarInfo calendarInfo, DateTime startDate, DateTime endDate, string name)
			: base(calendarInfo)
		{
			this.startDate = startDate.Date;
			this.endDate = endDate.Date;
			this.name = name == null ? string.Empty : name;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets/sets the name of the holiday.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.SetValue(ref this.name, value == null ? string.Empty : value, PropertyIds.Name); }
		}

		/// <summary>
		/// Gets/sets the first day of the holiday (the date only).
		/// </summary>
		public DateTime StartDate
		{
			get { return this.startDate; }
			set { this.SetValue(ref this.startDate, value.Date, PropertyIds.StartDate); }
		}

		/// <summary>
		/// Gets/sets the last day of the holiday (the date only; the day is included).
		/// </summary>
		public DateTime EndDate
		{
			get { return this.endDate; }
			set { this.SetValue(ref this.endDate, value.Date, PropertyIds.EndDate); }
		}

		/// <summary>
		/// Gets/sets whether the holiday is shown.
		/// </summary>
		public bool Visible
		{
			get { return this.IsVisible; }
			set { this.IsVisible = value; }
		}

		#endregion Public Properties

		#region Internal Members

		/// <summary>
		/// The calendar's selected holidays.
		/// </summary>
		internal override SelectedActivitiesCollectionBase SelectedCollection
		{
			get { return this.CalendarInfo.SelectedHolidays; }
		}

		/// <summary>
		/// Returns true when the holiday covers at least one day from startDate to endDate
		/// (both included).
		/// </summary>
		internal bool TouchesDates(DateTime startDate, DateTime endDate)
		{
			DateTime last = this.endDate < this.startDate ? this.startDate : this.endDate;
			return this.startDate <= endDate.Date && last >= startDate.Date;
		}

		#endregion Internal Members
	}

	#endregion Holiday

	#region HolidaysCollection

	/// <summary>
	/// The holidays of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class HolidaysCollection : ActivitiesCollectionBase<Holiday>
	{
		internal HolidaysCollection(UltraCalendarInfo calendarInfo)
			: base(calendarInfo, PropertyIds.Holidays)
		{
		}

		/// <summary>
		/// Adds a holiday from startDate to endDate (both included).
		/// </summary>
		/// <param name="startDate">The first day of the holiday.</param>
		/// <param name="endDate">The last day of the holiday.</param>
		/// <param name="name">The name of the holiday.</param>
		/// <returns>The new holiday.</returns>
		public Holiday Add(DateTime startDate, DateTime endDate, string name)
		{
			return this.AddActivity(new Holiday(this.CalendarInfo, startDate, endDate, name));
		}
	}

	#endregion HolidaysCollection
}
