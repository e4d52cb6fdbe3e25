using Infragistics.Win.UltraWinSchedule;
//---------------------------------------------------------------------------------

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// This class defines the arguments passed to the delegate when a 
	/// BeforeActivitiesDeleted event is fired.
	/// </summary>
	///<remarks>
	/// <p class="body">The control fires the BeforeActivitiesDeleted event 
	/// when an activity is about to be deleted.  The event arguments that
	/// are passed to it provide for a cancel boolean and a user facing
	/// option for whether to display a confirmation prompt.</p>
	/// <p class="body">The <b>BeforeActivitiesDeletedEventArgs</b> passes a specific control instance for which the 
	/// event was fired.
	/// </p>
	/// </remarks>

	public class BeforeActivitiesDeletedEventArgs : System.ComponentModel.CancelEventArgs
	{

		/// <summary>
		/// Creates an instance of the BeforeActivitiesDeletedEventArgs class.
		/// </summary>
		/// <param name="control">The control to which this Args applies.</param>
		public BeforeActivitiesDeletedEventArgs( UltraMonthViewSingleBase control )
		{
			this.control = control;
		}

		private UltraMonthViewSingleBase control;

		/// <summary>
		/// Defaults to true, so the prompt is shown unless a handler turns it off.
		/// </summary>
		private bool displayPromptMsg = true;

		/// <summary>
		/// Returns or sets the property to display the prompt message when deleting calendar activities.
		/// This DisplayPromptMsg property is a flag that controls whether a confirmation dialog is displayed
		/// when deleting calendar activities.
		/// </summary>
		public bool DisplayPromptMsg
		{
			get
			{
				return this.displayPromptMsg;
			}
			set
			{
				this.displayPromptMsg = value;
			}
		}
	}
}
