using System;
using System.Globalization;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region DayOfWeekEnum

	/// <summary>
	/// The days of the week; the values match <see cref="System.DayOfWeek"/>.
	/// </summary>
	public enum DayOfWeekEnum
	{
		/// <summary>Sunday.</summary>
		Sunday = 0,

		/// <summary>Monday.</summary>
		Monday = 1,

		/// <summary>Tuesday.</summary>
		Tuesday = 2,

		/// <summary>Wednesday.</summary>
		Wednesday = 3,

		/// <summary>Thursday.</summary>
		Thursday = 4,

		/// <summary>Friday.</summary>
		Friday = 5,

		/// <summary>Saturday.</summary>
		Saturday = 6,
	}

	#endregion DayOfWeekEnum

	#region DayOfWeek

	/// <summary>
	/// The settings of one day of the week: whether it is shown, whether its dates can be
	/// selected, and its working hours.
	/// </summary>
	public class DayOfWeek : SubObjectBase
	{
		#region Member Variables

		private DayOfWeekEnum dayOfTheWeek;
		private bool visible = true;
		private bool enabled = true;
		private bool isWorkDay;
		private DateTime workDayStartTime = new DateTime(1, 1, 1, 8, 0, 0);
		private DateTime workDayEndTime = new DateTime(1, 1, 1, 17, 0, 0);

		#endregion Member Variables

		#region Constructor

		internal DayOfWeek(DayOfWeekEnum dayOfTheWeek)
		{
			this.dayOfTheWeek = dayOfTheWeek;
			this.isWorkDay = dayOfTheWeek != DayOfWeekEnum.Saturday && dayOfTheWeek != DayOfWeekEnum.Sunday;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Gets which day of the week this is.
		/// </summary>
		public DayOfWeekEnum DayOfTheWeek
		{
			get { return this.dayOfTheWeek; }
		}

		/// <summary>
		/// Gets/sets whether the views show this day of the week.
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (value == this.visible)
					return;

				this.visible = value;
				this.NotifyPropChange(PropertyIds.Visible);
			}
		}

		/// <summary>
		/// Gets/sets whether the dates on this day of the week can be selected and edited.
		/// </summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if (value == this.enabled)
					return;

				this.enabled = value;
				this.NotifyPropChange(PropertyIds.Enabled);
			}
		}

		/// <summary>
		/// Gets whether this is a working day (Monday to Friday by default).
		/// </summary>
		public bool IsWorkDay
		{
			get { return this.isWorkDay; }
		}

		/// <summary>
		/// Gets when the working hours start (only the time is used; 8:00 by default).
		/// </summary>
		public DateTime WorkDayStartTime
		{
			get { return this.workDayStartTime; }
		}

		/// <summary>
		/// Gets when the working hours end (only the time is used; 17:00 by default).
		/// </summary>
		public DateTime WorkDayEndTime
		{
			get { return this.workDayEndTime; }
		}

		/// <summary>
		/// Gets the current culture's full name of the day (e.g. "Monday").
		/// </summary>
		public string LongDescriptionResolved
		{
			get { return CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(int)this.dayOfTheWeek]; }
		}

		/// <summary>
		/// Gets the current culture's abbreviated name of the day (e.g. "Mon").
		/// </summary>
		public string ShortDescriptionResolved
		{
			get { return CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)this.dayOfTheWeek]; }
		}

		#endregion Properties
	}

	#endregion DayOfWeek

	#region DaysOfWeekCollection

	/// <summary>
	/// The seven <see cref="DayOfWeek"/> objects of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class DaysOfWeekCollection
	{
		private DayOfWeek[] days = new DayOfWeek[7];

		internal DaysOfWeekCollection(EventHandler changeHandler)
		{
			for (int i = 0; i < this.days.Length; i++)
			{
				this.days[i] = new DayOfWeek((DayOfWeekEnum)i);
				this.days[i].SubObjectPropChanged += changeHandler;
			}
		}

		/// <summary>
		/// The settings of the day of the week.
		/// </summary>
		public DayOfWeek this[System.DayOfWeek dayOfWeek]
		{
			get { return this.days[(int)dayOfWeek]; }
		}

		/// <summary>
		/// The settings of the day of the week.
		/// </summary>
		public DayOfWeek this[DayOfWeekEnum dayOfWeek]
		{
			get { return this.days[(int)dayOfWeek]; }
		}

		/// <summary>
		/// Returns the first visible day of the week after the one given (going round from
		/// Saturday to Sunday), or null when no day of the week is visible.
		/// </summary>
		/// <param name="dayOfWeek">The day to start after.</param>
		public DayOfWeek GetNextVisibleDay(DayOfWeekEnum dayOfWeek)
		{
			for (int i = 1; i <= 7; i++)
			{
				DayOfWeek day = this.days[((int)dayOfWeek + i) % 7];
				if (day.Visible)
					return day;
			}

			return null;
		}
	}

	#endregion DaysOfWeekCollection
}
