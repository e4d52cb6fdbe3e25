using System;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// This class defines the arguments passed to the delegate when a 
	/// MoreActivityIndicatorClicked event is fired.
	/// </summary>
	///<remarks>
	/// <p class="body">The control fires this event when a user clicks on a more activity indicator,
	/// which is displayed when a day contains more activities than can be shown.</p>
	/// <p class="body">The <b>MoreActivityIndicatorClickedEventArgs</b> passes a specific control instance for which the 
	/// event was fired and provides the Day that the indicator belongs to.
	/// </p>
	/// </remarks>
	public class MoreActivityIndicatorClickedEventArgs : System.EventArgs
	{
        /// <summary>
        /// Creates an instance of the MoreActivityIndicatorClickedEventArgs class.
        /// </summary>
        /// <param name="control">The control to which this Args applies.</param>
        /// <param name="date">The date to which this Args applies.</param>
		public MoreActivityIndicatorClickedEventArgs( UltraMonthViewSingleBase control, DateTime date )
		{
			this.control = control;
			this.date  = date;
		}

		private UltraMonthViewSingleBase control;

		private DateTime date  = new DateTime( );
		
		/// <summary>
		/// Returns the clicked Day object.
		/// </summary>
        /// <seealso cref="Day"/>
		public Day Day
		{
			get
			{
				// The true argument is passed to GetDay along with the date; this class does not
				// show what it changes.
				return this.control.CalendarInfo.GetDay( this.date , true );
			}
		}
	}
}
