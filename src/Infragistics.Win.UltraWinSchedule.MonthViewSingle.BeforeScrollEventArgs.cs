using Infragistics.Win.UltraWinSchedule;
//---------------------------------------------------------------------------------

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// This class defines the arguments passed to the delegate when a 
	/// BeforeScroll event is fired.
	/// </summary>
	///<remarks>
	/// <p class="body">The BeforeScroll event is fired before the control 
	/// moves its viewable date range.</p>
	/// <p class="body">The arguments include the control instance for which the 
	/// event was fired and the type of scroll action.
	/// </p>
	/// </remarks>
	public class BeforeScrollEventArgs : System.ComponentModel.CancelEventArgs
	{

		/// <summary>
		/// Creates an instance of the BeforeScrollEventArgs class.
		/// </summary>
		/// <param name="control">The control to which this Args applies.</param>
		/// <param name="scrollAction">The type of scroll action.</param>
		public BeforeScrollEventArgs( UltraMonthViewSingleBase control, System.Windows.Forms.ScrollEventType scrollAction )
		{
			this.control = control;
			this.scrollAction = scrollAction;
		}

		
		private System.Windows.Forms.ScrollEventType scrollAction;

		private UltraMonthViewSingleBase control;

		/// <summary>
		/// Returns the type of scroll action that is about to be performed.
		/// </summary>
		public System.Windows.Forms.ScrollEventType ScrollAction
		{
			get
			{
				return this.scrollAction; 
			}
		}			
	}
}
