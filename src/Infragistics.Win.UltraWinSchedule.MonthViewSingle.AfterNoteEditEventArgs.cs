using System;
//---------------------------------------------------------------------------------

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// This class defines the arguments passed to the delegate when a 
	/// AfterNoteEdit event is fired.
	/// </summary>
	///<remarks>
	/// <p class="body">The control fires a AfterNoteEdit event after a
	/// note has been edited.</p>
	/// <p class="body">The arguments include the control instance, the note
	/// and its value before the edit.</p>
	/// </remarks>
	public class AfterNoteEditEventArgs : System.EventArgs
	{

		/// <summary>
		/// Creates an instance of the AfterNoteEditEventArgs class.
		/// </summary>
		/// <param name="control">The control to which this Args applies.</param>
		/// <param name="note">The note that was edited.</param>
		/// <param name="oldValue">The value before the edit.</param>
		public AfterNoteEditEventArgs( UltraMonthViewSingleBase control, Note note, string oldValue )
		{
			this.control = control;
			this.note = note;
			this.oldValue = oldValue;
		}

		
		private UltraMonthViewSingleBase control;

		private Note note;

		private string oldValue = "";

		/// <summary>
		/// Returns the note that was edited.
		/// </summary>
		public Note Note
		{
			get
			{
				return this.note;
			}
		}

		/// <summary>
		/// Returns the value before the edit.
		/// </summary>
		public string OldValue
		{
			get
			{
				return this.oldValue;
			}
		}

	}
}
