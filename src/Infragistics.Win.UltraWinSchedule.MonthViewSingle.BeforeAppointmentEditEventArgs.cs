//---------------------------------------------------------------------------------

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// This class defines the arguments passed to the delegate when a 
	/// BeforeAppointmentEdit event is fired.
	/// </summary>
	///<remarks>
	/// <p class="body">The control fires a BeforeAppointmentEdit event before an
	/// appointment enters edit mode.</p>
	/// <p class="body">The arguments include the control instance and the appointment
	/// that is about to be edited.</p>
	/// </remarks>

	public class BeforeAppointmentEditEventArgs : System.ComponentModel.CancelEventArgs
	{

		/// <summary>
		/// Creates an instance of the BeforeAppointmentEditEventArgs class.
		/// </summary>
		/// <param name="control">The control to which this Args applies.</param>
		/// <param name="appointment">The appointment being edited.</param>
        public BeforeAppointmentEditEventArgs(UltraMonthViewSingleBase control, Appointment appointment)
		{
			this.control = control;
			this.appointment = appointment;
		}

		
		private UltraMonthViewSingleBase control;

		private Appointment appointment;

		/// <summary>
		/// Returns the appointment that is about to be edited.
		/// </summary>	
		public Appointment Appointment
		{
			get
			{
				return this.appointment;
			}
		}

	}
}
