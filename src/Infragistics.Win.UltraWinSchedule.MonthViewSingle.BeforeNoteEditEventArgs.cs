//---------------------------------------------------------------------------------

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// This class defines the arguments passed to the delegate when a 
	/// BeforeNoteEdit event is fired.
	/// </summary>
	///<remarks>
	/// <p class="body">The control fires a BeforeNoteEdit event before a
	/// note enters edit mode.</p>
	/// <p class="body">The arguments include the control instance and the note
	/// that is about to be edited.</p>
	/// </remarks>

	public class BeforeNoteEditEventArgs : System.ComponentModel.CancelEventArgs
	{

		/// <summary>
		/// Creates an instance of the BeforeNoteEditEventArgs class.
		/// </summary>
		/// <param name="control">The control to which this Args applies.</param>
		/// <param name="note">The note being edited.</param>
		public BeforeNoteEditEventArgs( UltraMonthViewSingleBase control, Note note )
		{
			this.control = control;
			this.note = note;
		}

		
		private UltraMonthViewSingleBase control;

		private Note note;

		/// <summary>
		/// Returns the note that is about to be edited.
		/// </summary>	
		public Note Note
		{
			get
			{
				return this.note;
			}
		}

	}
}
