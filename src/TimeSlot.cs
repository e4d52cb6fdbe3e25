using System;
using System.Collections;

namespace Infragistics.Win.UltraWinSchedule
{
	#region TimeSlotInterval

	/// <summary>
	/// The length of the time slots of <see cref="UltraDayView"/>. Cast to int, a value gives the length in minutes.
	/// </summary>
	public enum TimeSlotInterval
	{
		/// <summary>5-minute time slots.</summary>
		FiveMinutes = 5,

		/// <summary>6-minute time slots.</summary>
		SixMinutes = 6,

		/// <summary>10-minute time slots.</summary>
		TenMinutes = 10,

		/// <summary>15-minute time slots.</summary>
		FifteenMinutes = 15,

		/// <summary>30-minute time slots.</summary>
		ThirtyMinutes = 30,

		/// <summary>60-minute time slots.</summary>
		SixtyMinutes = 60
	}

	#endregion // TimeSlotInterval

	#region TimeSlot

	/// <summary>
	/// One time slot of <see cref="UltraDayView"/>: a span of the day, the same on every visible day.
	/// </summary>
	public class TimeSlot
	{
		#region Member Variables

		// Times of day, kept on the date 1/1/0001; the end of the last slot is midnight of 1/2/0001.
		private DateTime startTime;
		private DateTime endTime;

		private AppearanceBase selectedAppearance;
		private AppearanceBase workingHourAppearance;
		private AppearanceBase nonWorkingHourAppearance;

		#endregion // Member Variables

		#region Constructor

		internal TimeSlot(DateTime startTime, DateTime endTime)
		{
			this.startTime = startTime;
			this.endTime = endTime;
		}

		#endregion // Constructor

		#region Times

		/// <summary>
		/// Returns the time of day at which the slot starts.
		/// </summary>
		public DateTime StartTime
		{
			get { return this.startTime; }
		}

		/// <summary>
		/// Returns the time of day at which the slot ends (midnight for the last slot).
		/// </summary>
		public DateTime EndTime
		{
			get { return this.endTime; }
		}

		/// <summary>
		/// Returns the start of the slot on the given date.
		/// </summary>
		public DateTime GetStartDateTimeOnDate(DateTime date)
		{
			return date.Date + ( this.startTime - DateTime.MinValue );
		}

		/// <summary>
		/// Returns the end of the slot on the given date (the next midnight for the last slot).
		/// </summary>
		public DateTime GetEndDateTimeOnDate(DateTime date)
		{
			return date.Date + ( this.endTime - DateTime.MinValue );
		}

		#endregion // Times

		#region Appearances

		/// <summary>
		/// Returns true when <see cref="SelectedAppearance"/> has been created.
		/// </summary>
		public bool HasSelectedAppearance
		{
			get { return this.selectedAppearance != null; }
		}

		/// <summary>
		/// The appearance of the slot when it is selected.
		/// </summary>
		public AppearanceBase SelectedAppearance
		{
			get
			{
				if ( this.selectedAppearance == null )
					this.selectedAppearance = new AppearanceBase();
				return this.selectedAppearance;
			}
		}

		/// <summary>
		/// Returns true when <see cref="WorkingHourAppearance"/> has been created.
		/// </summary>
		public bool HasWorkingHourAppearance
		{
			get { return this.workingHourAppearance != null; }
		}

		/// <summary>
		/// The appearance of the slot during working hours.
		/// </summary>
		public AppearanceBase WorkingHourAppearance
		{
			get
			{
				if ( this.workingHourAppearance == null )
					this.workingHourAppearance = new AppearanceBase();
				return this.workingHourAppearance;
			}
		}

		/// <summary>
		/// Returns true when <see cref="NonWorkingHourAppearance"/> has been created.
		/// </summary>
		public bool HasNonWorkingHourAppearance
		{
			get { return this.nonWorkingHourAppearance != null; }
		}

		/// <summary>
		/// The appearance of the slot outside working hours.
		/// </summary>
		public AppearanceBase NonWorkingHourAppearance
		{
			get
			{
				if ( this.nonWorkingHourAppearance == null )
					this.nonWorkingHourAppearance = new AppearanceBase();
				return this.nonWorkingHourAppearance;
			}
		}

		#endregion // Appearances
	}

	#endregion // TimeSlot

	#region TimeSlotsCollection

	/// <summary>
	/// The time slots of one day of <see cref="UltraDayView"/>, from midnight to midnight.
	/// </summary>
	public class TimeSlotsCollection
	{
		#region Member Variables

		private ArrayList timeSlots = new ArrayList();
		private int intervalMinutes;

		#endregion // Member Variables

		#region Constructor

		internal TimeSlotsCollection(TimeSlotInterval interval)
		{
			this.intervalMinutes = (int)interval;

			for ( int minutes = 0; minutes < 24 * 60; minutes += this.intervalMinutes )
			{
				DateTime start = DateTime.MinValue.AddMinutes(minutes);
				this.timeSlots.Add(new TimeSlot(start, start.AddMinutes(this.intervalMinutes)));
			}
		}

		#endregion // Constructor

		#region Members

		/// <summary>
		/// Returns the number of time slots in a day.
		/// </summary>
		public int Count
		{
			get { return this.timeSlots.Count; }
		}

		/// <summary>
		/// Returns the time slot at the index.
		/// </summary>
		public TimeSlot this[int index]
		{
			get { return (TimeSlot)this.timeSlots[index]; }
		}

		/// <summary>
		/// Returns the index of the slot that holds the time of day of <paramref name="time"/>.
		/// </summary>
		public int GetTimeSlotFromTime(DateTime time)
		{
			return (int)time.TimeOfDay.TotalMinutes / this.intervalMinutes;
		}

		#endregion // Members
	}

	#endregion // TimeSlotsCollection
}
