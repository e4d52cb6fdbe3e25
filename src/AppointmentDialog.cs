/*
 * Builds a fixed-size modal form with a subject box, start and end pickers, an all-day check box
 * and OK and Cancel buttons, all placed at absolute positions. The constructor fills the controls
 * from its arguments. The value properties read the controls each time they are called, so they
 * reflect whatever the user has entered. Ticking or clearing all-day only switches the pickers'
 * display pattern between date alone and date with time.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The appointment dialog behind <see cref="UltraCalendarInfo.DisplayAppointmentDialog(Appointment)"/>:
	/// subject, start, end and all-day, with OK and Cancel.
	/// </summary>
	internal class AppointmentDialog : Form
	{
		#region Member Variables

		private TextBox subjectTextBox;
		private DateTimePicker startPicker;
		private DateTimePicker endPicker;
		private CheckBox allDayCheckBox;
		private Button okButton;
		private Button cancelButton;

		#endregion Member Variables

		#region Constructor

		internal AppointmentDialog(string subject, DateTime startDateTime, DateTime endDateTime, bool allDayEvent)
		{
			this.Text = "Appointment";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(320, 160);

			this.subjectTextBox = new TextBox();
			this.subjectTextBox.Name = "subjectTextBox";
			this.subjectTextBox.Text = subject;

			this.startPicker = this.CreatePicker("startPicker", startDateTime);
			this.endPicker = this.CreatePicker("endPicker", endDateTime);

			this.allDayCheckBox = new CheckBox();
			this.allDayCheckBox.Name = "allDayCheckBox";
			this.allDayCheckBox.Text = "All-day event";
			this.allDayCheckBox.Checked = allDayEvent;
			this.allDayCheckBox.CheckedChanged += new EventHandler(this.OnAllDayChanged);

			this.okButton = new Button();
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			// Setting DialogResult on the buttons makes a click close a modal dialog with that
			// result. AcceptButton and CancelButton below also map Enter and Esc to these two
			// buttons.
			this.okButton.DialogResult = DialogResult.OK;

			this.cancelButton = new Button();
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			this.cancelButton.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;

			// Rows sit 30 pixels apart at tops 10, 40 and 70. Each label is 3 pixels lower so its
			// text lines up with the control. The control runs from x 80 to 310, inside the
			// 320-wide client area.
			this.AddRow("Subject", this.subjectTextBox, 10);
			this.AddRow("Start", this.startPicker, 40);
			this.AddRow("End", this.endPicker, 70);
			this.allDayCheckBox.Bounds = new Rectangle(80, 98, 200, 22);
			this.okButton.Bounds = new Rectangle(150, 128, 75, 24);
			this.cancelButton.Bounds = new Rectangle(235, 128, 75, 24);
			this.Controls.Add(this.allDayCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);

			// Checked was set before the handler was subscribed, so it is run once here to give
			// both Custom-format pickers their first pattern.
			this.OnAllDayChanged(this, EventArgs.Empty);
		}

		#endregion Constructor

		#region Values

		/// <summary>
		/// The subject entered.
		/// </summary>
		internal string Subject
		{
			get { return this.subjectTextBox.Text; }
		}

		/// <summary>
		/// The start entered.
		/// </summary>
		internal DateTime StartDateTime
		{
			// The picker keeps its time part even when all-day is ticked, because only the display
			// pattern changes.
			get { return this.startPicker.Value; }
		}

		/// <summary>
		/// The end entered; never before the start.
		/// </summary>
		internal DateTime EndDateTime
		{
			// Example: a start of 14:00 and an end of 13:00 return 14:00, giving a span of zero
			// length.
			get { return this.endPicker.Value < this.startPicker.Value ? this.startPicker.Value : this.endPicker.Value; }
		}

		/// <summary>
		/// Whether all-day is checked.
		/// </summary>
		internal bool AllDayEvent
		{
			get { return this.allDayCheckBox.Checked; }
		}

		#endregion Values

		#region Layout

		private DateTimePicker CreatePicker(string name, DateTime value)
		{
			DateTimePicker picker = new DateTimePicker();
			picker.Name = name;
			picker.Format = DateTimePickerFormat.Custom;
			// DateTimePicker.Value throws when the value is outside MinDate to MaxDate, so
			// out-of-range values such as DateTime.MinValue are clamped to the nearest limit
			// first.
			if (value < picker.MinDate)
				value = picker.MinDate;
			if (value > picker.MaxDate)
				value = picker.MaxDate;
			picker.Value = value;
			return picker;
		}

		private void AddRow(string caption, Control control, int top)
		{
			Label label = new Label();
			label.Text = caption;
			label.Bounds = new Rectangle(10, top + 3, 65, 20);
			control.Bounds = new Rectangle(80, top, 230, 22);
			this.Controls.Add(label);
			this.Controls.Add(control);
		}

		private void OnAllDayChanged(object sender, EventArgs e)
		{
			// An all-day event is edited by its dates only.
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			string pattern = this.allDayCheckBox.Checked
				? format.ShortDatePattern
				: format.ShortDatePattern + " " + format.ShortTimePattern;

			this.startPicker.CustomFormat = pattern;
			this.endPicker.CustomFormat = pattern;
		}

		#endregion Layout
	}
}
