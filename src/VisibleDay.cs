using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Identifies the date of a day that is displayed by <see cref="Infragistics.Win.UltraWinSchedule.UltraDayView"/>.
	/// </summary>
	public class VisibleDay : SubObjectBase, ISelectableItem
	{
		private UltraDayView dayView;
		private DateTime date;

		internal VisibleDay(UltraDayView dayView, DateTime date)
		{
			this.dayView = dayView;
			this.date = date;
		}

		/// <summary>
		/// Returns the collection of appointment objects that overlap the specfied <see cref="Infragistics.Win.UltraWinSchedule.TimeSlot"/>.
		/// </summary>
		/// <param name="timeSlot">Identifies the time slot of interest.</param>
		/// <returns>A collection of <see cref="AppointmentsSubsetCollection"/> objects that overlap the specified time slot.</returns>
		public AppointmentsSubsetCollection GetAppointments(TimeSlot timeSlot)
		{
			return new AppointmentsSubsetCollection(this.dayView.CalendarInfo, timeSlot.GetStartDateTimeOnDate(this.date), timeSlot.GetEndDateTimeOnDate(this.date), false);
		}

		/// <summary>
		/// Returns the collection of appointment objects that overlap the specified time slot,
		/// defined as a start and end time.
		/// </summary>
		/// <param name="startTime">Indicates the start time for the time slot.</param>
		/// <param name="endTime">Indicatest he end time for the time slot.</param>
		/// <returns>A collection of <see cref="AppointmentsSubsetCollection"/> objects that overlap the specified dates.</returns>
		public AppointmentsSubsetCollection GetAppointments(DateTime startTime, DateTime endTime)
		{
			DateTime startValue, endValue;
			// The range is normalized, so reversed arguments select the same span. Only the hour
			// and minute of each time are kept, and they are applied to this day's date. Seconds,
			// and the dates of the arguments, are discarded.
			if (startTime <= endTime)
			{
				startValue = new DateTime(this.date.Year, this.date.Month, this.date.Day, 
					startTime.Hour, startTime.Minute, 0);

				endValue = new DateTime(this.date.Year, this.date.Month, this.date.Day, 
					endTime.Hour, endTime.Minute, 0);
			}
			else
			{
				startValue = new DateTime(this.date.Year, this.date.Month, this.date.Day, 
					endTime.Hour, endTime.Minute, 0);

				endValue = new DateTime(this.date.Year, this.date.Month, this.date.Day, 
					startTime.Hour, startTime.Minute, 0);
			}

			// The final false argument to the subset collection is passed as-is.
			return new AppointmentsSubsetCollection(this.dayView.CalendarInfo, startValue, endValue, false);
		}

		#region Control

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.UltraWinSchedule.UltraDayView"/> control in which the VisibleDay is displayed.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraDayView Control
		{
			get { return this.dayView; }
		}

		#endregion Control

		#region Day

		/// <summary>
		/// The <see cref="Infragistics.Win.UltraWinSchedule.Day"/> associated with this visible day.
		/// </summary>
		[LocalizedDescription("LD_VisibleDay_P_Day")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Day Day
		{
			// The second argument is passed as true to GetDay.
			get { return this.dayView.CalendarInfo.GetDay(this.date, true); }
		}

		#endregion Day

		#region Date

		/// <summary>
		/// The <see cref="System.DateTime"/> associated with the visible date.
		/// </summary>
		[LocalizedDescription("LD_VisibleDay_P_Date")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime Date
		{
			get { return this.date; }
		}

		#endregion Date

		#region ISelectableItem Members

		bool ISelectableItem.IsSelectable
		{
			get { return true; }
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
			// Selection is decided by date through the control's selected-days collection, not by
			// object identity.
			get { return this.dayView.SelectedVisibleDays.Exists(this.Date); }
		}

		#endregion ISelectableItem Members
	}
}
