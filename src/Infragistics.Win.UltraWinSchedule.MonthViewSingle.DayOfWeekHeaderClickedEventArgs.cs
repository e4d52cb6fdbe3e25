using System;
//---------------------------------------------------------------------------------

namespace Infragistics.Win.UltraWinSchedule
{

	/// <summary>
	/// This class defines the arguments passed to the delegate when a 
	/// DayOfWeekHeaderClicked event is fired.
	/// </summary>
	///<remarks>
	/// <p class="body">The UltraMonthViewSingleBase or one of its decendant 
	/// controls displays a Day of Week header at the top of the calendar
	/// which may appear in different regions of the calendar 
	/// depending on which weekday is configured to appear as the first day
	/// of the week.</p>
	/// <p class="body">The arguments include the specific UltraMonthViewSingle 
	/// control instance and the current DayOfWeek.
	/// </p></remarks>

    public class DayOfWeekHeaderClickedEventArgs : System.EventArgs
	{

		/// <summary>
		/// Creates an instance of the DayOfWeekHeaderClickedEventArgs class.
		/// </summary>
		/// <param name="control">The control to which this Args applies.</param>
		/// <param name="dayOfWeek">The DayOfWeek of the clicked header.</param>
		public DayOfWeekHeaderClickedEventArgs( UltraMonthViewSingle control, DayOfWeek dayOfWeek )
		{
			this.dayOfWeek = dayOfWeek;
			this.control = control;
		}

		
		private DayOfWeek dayOfWeek;

		private UltraMonthViewSingle control;

		/// <summary>
		/// Returns the DayOfWeek of the Day User has clicked on.
		/// </summary>

		public DayOfWeek DayOfWeek
		{
			get
			{
				return this.dayOfWeek; 
			}
		}

	}
}
