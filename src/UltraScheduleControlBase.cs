using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Base class of the schedule controls. Holds the calendar data the control shows, hands
	/// paint, resize, mouse and key input to the control's root element, and offers the helpers
	/// the views share (appointment appearance, tooltip text, date format strings).
	/// </summary>
	public abstract class UltraScheduleControlBase : Control
	{
		#region Member Variables

		private UltraCalendarInfo calendarInfo;

		/// <summary>
		/// The tooltip shown over appointments and notes.
		/// </summary>
		internal ToolTip toolTip;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the control with a new, empty <see cref="UltraCalendarInfo"/>.
		/// </summary>
		protected UltraScheduleControlBase()
		{
			this.DoubleBuffered = true;
			this.ResizeRedraw = true;
			this.toolTip = new ToolTip();

			// Set straight, so the derived control's root element is not asked for yet.
			this.calendarInfo = new UltraCalendarInfo();
			this.calendarInfo.Changed += new EventHandler(this.OnCalendarInfoChanged);
		}

		#endregion // Constructor

		#region CalendarInfo

		/// <summary>
		/// Gets/sets the calendar data the control shows. The control repaints whenever the data changes.
		/// </summary>
		[Browsable(false)]
		public UltraCalendarInfo CalendarInfo
		{
			get { return this.calendarInfo; }
			set
			{
				if ( value == this.calendarInfo )
					return;

				if ( this.calendarInfo != null )
					this.calendarInfo.Changed -= new EventHandler(this.OnCalendarInfoChanged);

				this.calendarInfo = value;

				if ( this.calendarInfo != null )
					this.calendarInfo.Changed += new EventHandler(this.OnCalendarInfoChanged);

				this.OnCalendarInfoChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Called when the calendar data changes (or another one is set): lays out and repaints the control.
		/// </summary>
		protected virtual void OnCalendarInfoChanged(object sender, EventArgs e)
		{
			this.DirtyLayout();
		}

		/// <summary>
		/// Lays the elements out again and repaints.
		/// </summary>
		internal void DirtyLayout()
		{
			ControlUIElementBase element = this.GetControlUIElement();
			if ( element != null )
				element.DirtyChildElements(true);

			this.Invalidate();
		}

		#endregion // CalendarInfo

		#region GetControlUIElement

		/// <summary>
		/// Returns the control's root element.
		/// </summary>
		public abstract ControlUIElementBase GetControlUIElement();

		#endregion // GetControlUIElement

		#region Input hand-off

		/// <summary>
		/// Draws the control through its root element.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			this.GetControlUIElement().Draw(e.Graphics, e.ClipRectangle);
			base.OnPaint(e);
		}

		/// <summary>
		/// Lays the root element out again after a size change.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			ControlUIElementBase element = this.GetControlUIElement();
			if ( element != null )
				element.DirtyChildElements(true);

			base.OnResize(e);
		}

		/// <summary>
		/// Lays the elements out again in the new font.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			this.DirtyLayout();
			base.OnFontChanged(e);
		}

		/// <summary>Hands the mouse down to the root element.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ( this.CanFocus && !this.Focused )
				this.Focus();

			base.OnMouseDown(e);
			this.GetControlUIElement().ProcessMouseDown(e);
		}

		/// <summary>Hands the mouse move to the root element.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			this.GetControlUIElement().ProcessMouseMove(e);
		}

		/// <summary>Hands the mouse up to the root element.</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.GetControlUIElement().ProcessMouseUp(e);
		}

		/// <summary>Tells the root element that the mouse left the control.</summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.GetControlUIElement().ProcessMouseLeave();
		}

		/// <summary>Hands the double click to the root element.</summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			this.GetControlUIElement().ProcessMouseDoubleClick(e);
		}

		/// <summary>Hands the mouse wheel to the root element.</summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			this.GetControlUIElement().ProcessMouseWheel(e);
		}

		/// <summary>Hands the key to the root element, which runs the mapped action.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if ( e.Handled )
				return;

			if ( this.GetControlUIElement().ProcessKeyDown(e) )
				e.Handled = true;
		}

		/// <summary>
		/// The arrow keys, Tab, Enter and Escape go to the control's key actions.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch ( keyData & Keys.KeyCode )
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Tab:
				case Keys.Enter:
				case Keys.Escape:
					return true;
			}

			return base.IsInputKey(keyData);
		}

		#endregion // Input hand-off

		#region Dispose

		/// <summary>
		/// Lets go of the calendar data and the tooltip.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( this.calendarInfo != null )
					this.calendarInfo.Changed -= new EventHandler(this.OnCalendarInfoChanged);

				if ( this.toolTip != null )
				{
					this.toolTip.Dispose();
					this.toolTip = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Dispose

		#region Activity helpers

		/// <summary>
		/// Resolves the appearance of an appointment: the window colours, with the appointment's
		/// bar colour as its border.
		/// </summary>
		public void ResolveAppointmentAppearance(Appointment appointment, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			bool selected = appointment != null && appointment.Selected;
			ApplyColors(ref appearance, ref requestedProps,
				selected ? SystemColors.Highlight : SystemColors.Window,
				selected ? SystemColors.HighlightText : SystemColors.WindowText,
				appointment != null && !appointment.BarColor.IsEmpty ? appointment.BarColor : SystemColors.ControlDark);
		}

		/// <summary>
		/// Sets the colours that are still requested and clears their bits.
		/// </summary>
		internal static void ApplyColors(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Color backColor, Color foreColor, Color borderColor)
		{
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !backColor.IsEmpty )
			{
				appearance.BackColor = backColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !foreColor.IsEmpty )
			{
				appearance.ForeColor = foreColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !borderColor.IsEmpty )
			{
				appearance.BorderColor = borderColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		/// <summary>
		/// Returns true when the holiday covers more than one day.
		/// </summary>
		public bool IsMultiDayHoliday(Holiday holiday)
		{
			return this.RemoveTime(holiday.StartDate) != this.RemoveTime(holiday.EndDate);
		}

		/// <summary>
		/// Returns the date part of the value (the time removed).
		/// </summary>
		public DateTime RemoveTime(DateTime dateTime)
		{
			return dateTime.Date;
		}

		/// <summary>
		/// Returns the tooltip text of an appointment: its time range (none for an all-day
		/// appointment), subject and location.
		/// </summary>
		public static string GetAppointmentToolTipText(Appointment appointment)
		{
			StringBuilder sb = new StringBuilder();

			if ( !appointment.AllDayEvent )
			{
				sb.Append(GetFormattedAppointmentTime(appointment, false));
				sb.Append("-");
				sb.Append(GetFormattedAppointmentTime(appointment, true));
				sb.Append(" ");
			}

			sb.Append(appointment.Subject);

			if ( appointment.Location != null && appointment.Location.Length > 0 )
				sb.Append(" (").Append(appointment.Location).Append(")");

			return sb.ToString();
		}

		/// <summary>
		/// Returns the appointment's start time (or end time when <paramref name="endTime"/> is
		/// true) in the culture's short time pattern.
		/// </summary>
		public static string GetFormattedAppointmentTime(Appointment appointment, bool endTime)
		{
			DateTime time = endTime ? appointment.EndDateTime : appointment.StartDateTime;
			return time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern, CultureInfo.CurrentCulture);
		}

		#endregion // Activity helpers

		#region Date format string helpers

		/// <summary>
		/// Returns for each character of the format string whether it lies inside a literal
		/// (a quoted string or a character escaped with a backslash).
		/// </summary>
		private static bool[] GetLiteralMap(string format)
		{
			bool[] literal = new bool[format.Length];
			char quote = '\0';

			for ( int i = 0; i < format.Length; i++ )
			{
				char c = format[i];

				if ( quote != '\0' )
				{
					literal[i] = true;
					if ( c == quote )
						quote = '\0';
				}
				else if ( c == '\'' || c == '"' )
				{
					literal[i] = true;
					quote = c;
				}
				else if ( c == '\\' )
				{
					literal[i] = true;
					if ( i + 1 < format.Length )
						literal[++i] = true;
				}
			}

			return literal;
		}

		/// <summary>
		/// Replaces each occurrence of <paramref name="find"/> in the format string that is not
		/// inside a literal.
		/// </summary>
		public static void ReplaceIfNotInsideLiteralString(string find, string replaceWith, ref string format)
		{
			if ( string.IsNullOrEmpty(format) || string.IsNullOrEmpty(find) )
				return;

			bool[] literal = GetLiteralMap(format);
			StringBuilder sb = new StringBuilder();
			int i = 0;

			while ( i < format.Length )
			{
				if ( !literal[i] && string.CompareOrdinal(format, i, find, 0, find.Length) == 0 )
				{
					bool inside = false;
					for ( int j = i; j < i + find.Length; j++ )
						inside |= literal[j];

					if ( !inside )
					{
						sb.Append(replaceWith);
						i += find.Length;
						continue;
					}
				}

				sb.Append(format[i]);
				i++;
			}

			format = sb.ToString();
		}

		/// <summary>
		/// Tidies a format string after parts were removed: runs of blanks become one blank and a
		/// separator that follows another separator (or a blank) is dropped.
		/// </summary>
		public static void CleanFormatString(ref string format)
		{
			if ( string.IsNullOrEmpty(format) )
				return;

			bool[] literal = GetLiteralMap(format);
			StringBuilder sb = new StringBuilder();

			for ( int i = 0; i < format.Length; i++ )
			{
				char c = format[i];

				if ( !literal[i] && sb.Length > 0 && IsSeparator(c) )
				{
					char last = sb[sb.Length - 1];
					if ( c == ' ' && last == ' ' )
						continue;

					if ( c != ' ' && ( last == ' ' || IsSeparator(last) ) && !IsFormatLetter(last) )
					{
						// ", ," -> ","  (drop the blank before the second separator as well)
						while ( sb.Length > 0 && sb[sb.Length - 1] == ' ' )
							sb.Length--;

						if ( sb.Length > 0 && IsSeparator(sb[sb.Length - 1]) )
							continue;
					}
				}

				sb.Append(c);
			}

			format = sb.ToString();
		}

		/// <summary>
		/// Removes blanks, separators and quoted literals from both ends of a date format string,
		/// so it starts and ends with a format field.
		/// </summary>
		public static void StripLiteralsOffEndsOfDateFormatString(ref string format)
		{
			if ( string.IsNullOrEmpty(format) )
				return;

			bool[] literal = GetLiteralMap(format);
			int start = 0;
			int end = format.Length - 1;

			while ( start <= end && ( literal[start] || !IsFormatLetter(format[start]) ) )
				start++;

			while ( end >= start && ( literal[end] || !IsFormatLetter(format[end]) ) )
				end--;

			format = start > end ? string.Empty : format.Substring(start, end - start + 1);
		}

		/// <summary>
		/// Removes the year field ("y" runs outside literals) and the separators next to it.
		/// </summary>
		public static void StripYearPortionFromFormatString(ref string format)
		{
			if ( string.IsNullOrEmpty(format) )
				return;

			bool[] literal = GetLiteralMap(format);
			StringBuilder sb = new StringBuilder();

			for ( int i = 0; i < format.Length; i++ )
			{
				if ( !literal[i] && format[i] == 'y' )
				{
					// Drop the separators in front of the year ("MMMM d, yyyy" -> "MMMM d").
					while ( sb.Length > 0 && IsSeparator(sb[sb.Length - 1]) )
						sb.Length--;

					while ( i + 1 < format.Length && format[i + 1] == 'y' )
						i++;

					// When the year came first, drop the separators after it ("yyyy/MM/dd" -> "MM/dd").
					if ( sb.Length == 0 )
					{
						while ( i + 1 < format.Length && !literal[i + 1] && IsSeparator(format[i + 1]) )
							i++;
					}

					continue;
				}

				sb.Append(format[i]);
			}

			format = sb.ToString();
		}

		private static bool IsFormatLetter(char c)
		{
			return "dMyHhmsftgzK".IndexOf(c) >= 0;
		}

		private static bool IsSeparator(char c)
		{
			return c == ' ' || c == ',' || c == '.' || c == '/' || c == '-' || c == ':';
		}

		#endregion // Date format string helpers
	}
}
