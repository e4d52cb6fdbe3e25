using System;
//---------------------------------------------------------------------------------

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// This class defines the arguments passed to the delegate when a 
	/// AfterAppointmentEdit event is fired.
	/// </summary>
	///<remarks>
	/// <p class="body">The control fires a AfterAppointmentEdit event after an
	/// appointment has been edited.</p>
	/// <p class="body">The arguments include the control instance, the appointment
	/// and its value before the edit.</p>
	/// </remarks>
	public class AfterAppointmentEditEventArgs : System.EventArgs
	{

		/// <summary>
		/// Creates an instance of the AfterAppointmentEditEventArgs class.
		/// </summary>
		/// <param name="control">The control to which this Args applies.</param>
		/// <param name="appointment">The appointment that was edited.</param>
		/// <param name="oldValue">The value before the edit.</param>
		public AfterAppointmentEditEventArgs( UltraMonthViewSingleBase control, Appointment appointment, string oldValue )
		{
			this.control = control;
			this.appointment = appointment;
			this.oldValue = oldValue;
		}

		
		private UltraMonthViewSingleBase control;

		private Appointment appointment;

		private string oldValue = "";

		/// <summary>
		/// Returns the appointment that was edited.
		/// </summary>
		public Appointment Appointment
		{
			get
			{
				return this.appointment;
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
