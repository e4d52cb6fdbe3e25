using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSchedule
{
	#region UltraDayViewState

	/// <summary>
	/// The states of <see cref="UltraDayView"/>.
	/// </summary>
	[Flags]
	public enum UltraDayViewState
	{
		/// <summary>The selected appointments are being dragged.</summary>
		DraggingAppointments = 1
	}

	#endregion // UltraDayViewState

	#region DayViewEventIds

	/// <summary>
	/// Identifies the events that <see cref="UltraDayView"/> raises.
	/// </summary>
	public enum DayViewEventIds
	{
		/// <summary>Raised before an appointment's tooltip is shown.</summary>
		BeforeAppointmentToolTipDisplayed = 0,

		/// <summary>Raised before dragged appointments are moved.</summary>
		BeforeAppointmentsMoved = 1,

		/// <summary>Raised after dragged appointments were moved.</summary>
		AfterAppointmentsMoved = 2
	}

	#endregion // DayViewEventIds

	#region CancelableAppointmentsEventArgs

	/// <summary>
	/// This class defines the arguments passed to the delegate when the 
	/// BeforeAppointmentsMoved event is fired.
	/// </summary>
	/// <remarks>
	/// <p class="body">Setting Cancel leaves the appointments where they are.</p>
	/// </remarks>
	public class CancelableAppointmentsEventArgs : CancelEventArgs
	{
		private Appointment[] appointments;

		/// <summary>
		/// Creates an instance of the CancelableAppointmentsEventArgs class.
		/// </summary>
		/// <param name="appointments">The appointments about to be moved.</param>
		public CancelableAppointmentsEventArgs( Appointment[] appointments )
		{
			this.appointments = appointments;
		}

		/// <summary>
		/// Returns the appointments about to be moved.
		/// </summary>
		public Appointment[] Appointments
		{
			get { return this.appointments; }
		}
	}

	#endregion // CancelableAppointmentsEventArgs

	#region AfterAppointmentsMovedEventArgs

	/// <summary>
	/// This class defines the arguments passed to the delegate when the 
	/// AfterAppointmentsMoved event is fired.
	/// </summary>
	public class AfterAppointmentsMovedEventArgs : EventArgs
	{
		private Appointment[] appointments;

		/// <summary>
		/// Creates an instance of the AfterAppointmentsMovedEventArgs class.
		/// </summary>
		/// <param name="appointments">The appointments that were moved.</param>
		public AfterAppointmentsMovedEventArgs( Appointment[] appointments )
		{
			this.appointments = appointments;
		}

		/// <summary>
		/// Returns the appointments that were moved.
		/// </summary>
		public Appointment[] Appointments
		{
			get { return this.appointments; }
		}
	}

	#endregion // AfterAppointmentsMovedEventArgs

	#region BeforeAppointmentToolTipDisplayedEventArgs

	/// <summary>
	/// This class defines the arguments passed to the delegate when the 
	/// BeforeAppointmentToolTipDisplayed event is fired.
	/// </summary>
	/// <remarks>
	/// <p class="body">Setting Cancel keeps the tooltip hidden; setting ToolTipText changes its text.</p>
	/// </remarks>
	public class BeforeAppointmentToolTipDisplayedEventArgs : CancelEventArgs
	{
		private Appointment appointment;
		private string toolTipText;

		/// <summary>
		/// Creates an instance of the BeforeAppointmentToolTipDisplayedEventArgs class.
		/// </summary>
		/// <param name="appointment">The appointment whose tooltip is about to be shown.</param>
		/// <param name="toolTipText">The text the tooltip will show.</param>
		public BeforeAppointmentToolTipDisplayedEventArgs( Appointment appointment, string toolTipText )
		{
			this.appointment = appointment;
			this.toolTipText = toolTipText;
		}

		/// <summary>
		/// Returns the appointment whose tooltip is about to be shown.
		/// </summary>
		public Appointment Appointment
		{
			get { return this.appointment; }
		}

		/// <summary>
		/// Gets/sets the text the tooltip will show.
		/// </summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}
	}

	#endregion // BeforeAppointmentToolTipDisplayedEventArgs
}
