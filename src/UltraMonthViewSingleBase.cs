using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Base class of the month view and the week view: the visible weeks and their scrolling, the
	/// events raised through the event manager, the appearances and sizes the elements ask for.
	/// </summary>
	public abstract class UltraMonthViewSingleBase : UltraScheduleControlBase
	{
		#region Constants

		private const int ActivityPadding = 2;
		private const int InterActivityPadding = 1;
		private const int DayNumberHeightPadding = 2;
		private const int DayNumberBorderPadding = 1;
		private const int HolidayPadding = 2;
		private const int AppointmentPadding = 2;
		private const int ClockImageSize = 12;

		/// <summary>The first and last week the scroll bar reaches.</summary>
		private static readonly DateTime MinScrollDate = new DateTime(1900, 1, 1);
		private static readonly DateTime MaxScrollDate = new DateTime(2099, 12, 31);

		#endregion // Constants

		#region Member Variables

		/// <summary>True while an activity is being dragged to another day.</summary>
		internal bool isDraggingActivity;

		/// <summary>The vertical scroll bar that moves the visible weeks.</summary>
		internal ScrollBarInfo scrollBar;

		private UltraMonthViewSingleEventManager eventManager;

		/// <summary>First day (the culture's first day of the week) of the first visible week.</summary>
		private DateTime firstVisibleWeekStart;

		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Solid;
		private TimeDisplayStyleEnum timeDisplayStyle = TimeDisplayStyleEnum.UseSystemSetting;
		private bool appointmentEndTimeVisible = false;
		private ActivityDisplayStyleEnum activityDisplayStyle = ActivityDisplayStyleEnum.All;
		private DayDisplayStyleEnum dayDisplayStyle = DayDisplayStyleEnum.AlwaysNumeric;
		private bool scrollbarVisible = true;
		private bool shouldDisplayNoteTooltips = true;
		private bool shouldDisplayAppointmentTooltips = true;
		private bool autoAppointmentDialog = true;

		/// <summary>The item a range selection starts from: a Day or an activity.</summary>
		private object pivotItem;

		private TextBox editor;
		private object editActivity;
		private string editOldValue;

		/// <summary>The activity pressed last, whether it was selected then, and where.</summary>
		private object mouseDownActivity;
		private bool mouseDownActivityWasSelected;
		private Point mouseDownPoint;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the control showing the weeks of the current month.
		/// </summary>
		protected UltraMonthViewSingleBase()
		{
			this.eventManager = new UltraMonthViewSingleEventManager(this);

			this.scrollBar = new ScrollBarInfo();
			this.scrollBar.Orientation = Orientation.Vertical;
			this.scrollBar.Scroll += new ScrollEventHandler(this.OnScrollBarScroll);

			DateTime today = DateTime.Today;
			this.firstVisibleWeekStart = this.GetWeekStart(new DateTime(today.Year, today.Month, 1));
			this.SyncScrollBar();
		}

		#endregion // Constructor

		#region Events

		/// <summary>Raised before the visible weeks scroll; Cancel keeps them.</summary>
		public event EventHandler<BeforeScrollEventArgs> BeforeScroll;

		/// <summary>Raised after the visible weeks scrolled.</summary>
		public event EventHandler<AfterScrollEventArgs> AfterScroll;

		/// <summary>Raised before an appointment is edited in place; Cancel stops the edit.</summary>
		public event EventHandler<BeforeAppointmentEditEventArgs> BeforeAppointmentEdit;

		/// <summary>Raised after an appointment was edited in place.</summary>
		public event EventHandler<AfterAppointmentEditEventArgs> AfterAppointmentEdit;

		/// <summary>Raised before a note is edited in place; Cancel stops the edit.</summary>
		public event EventHandler<BeforeNoteEditEventArgs> BeforeNoteEdit;

		/// <summary>Raised after a note was edited in place.</summary>
		public event EventHandler<AfterNoteEditEventArgs> AfterNoteEdit;

		/// <summary>Raised before the selected activities are removed; Cancel keeps them.</summary>
		public event EventHandler<BeforeActivitiesDeletedEventArgs> BeforeActivitiesDeleted;

		/// <summary>Raised when a more-activity indicator is clicked.</summary>
		public event EventHandler<MoreActivityIndicatorClickedEventArgs> MoreActivityIndicatorClicked;

		/// <summary>
		/// The event manager: enables and disables the control's events.
		/// </summary>
		[Browsable(false)]
		public new UltraMonthViewSingleEventManager Events
		{
			get { return this.eventManager; }
		}

		/// <summary>
		/// Raises the event when the event manager has it enabled.
		/// </summary>
		internal void FireEvent(UltraMonthViewSingleEventIds id, EventArgs e)
		{
			if ( !this.eventManager.CanFireEvent(id) )
				return;

			this.eventManager.IncrementInProgress(id);
			try
			{
				switch ( id )
				{
					case UltraMonthViewSingleEventIds.BeforeScroll:
						this.OnBeforeScroll((BeforeScrollEventArgs)e);
						break;
					case UltraMonthViewSingleEventIds.AfterScroll:
						this.OnAfterScroll((AfterScrollEventArgs)e);
						break;
					case UltraMonthViewSingleEventIds.BeforeAppointmentEdit:
						this.OnBeforeAppointmentEdit((BeforeAppointmentEditEventArgs)e);
						break;
					case UltraMonthViewSingleEventIds.AfterAppointmentEdit:
						this.OnAfterAppointmentEdit((AfterAppointmentEditEventArgs)e);
						break;
					case UltraMonthViewSingleEventIds.BeforeNoteEdit:
						this.OnBeforeNoteEdit((BeforeNoteEditEventArgs)e);
						break;
					case UltraMonthViewSingleEventIds.AfterNoteEdit:
						this.OnAfterNoteEdit((AfterNoteEditEventArgs)e);
						break;
					case UltraMonthViewSingleEventIds.BeforeActivitiesDeleted:
						this.OnBeforeActivitiesDeleted((BeforeActivitiesDeletedEventArgs)e);
						break;
					case UltraMonthViewSingleEventIds.MoreActivityIndicatorClicked:
						this.OnMoreActivityIndicatorClicked((MoreActivityIndicatorClickedEventArgs)e);
						break;
					default:
						this.OnFireEvent(id, e);
						break;
				}
			}
			finally
			{
				this.eventManager.DecrementInProgress(id);
			}
		}

		/// <summary>
		/// Raises an event the derived control declares itself.
		/// </summary>
		internal virtual void OnFireEvent(UltraMonthViewSingleEventIds id, EventArgs e)
		{
		}

		/// <summary>Raises BeforeScroll.</summary>
		protected virtual void OnBeforeScroll(BeforeScrollEventArgs e)
		{
			if ( this.BeforeScroll != null )
				this.BeforeScroll(this, e);
		}

		/// <summary>Raises AfterScroll.</summary>
		protected virtual void OnAfterScroll(AfterScrollEventArgs e)
		{
			if ( this.AfterScroll != null )
				this.AfterScroll(this, e);
		}

		/// <summary>Raises BeforeAppointmentEdit.</summary>
		protected virtual void OnBeforeAppointmentEdit(BeforeAppointmentEditEventArgs e)
		{
			if ( this.BeforeAppointmentEdit != null )
				this.BeforeAppointmentEdit(this, e);
		}

		/// <summary>Raises AfterAppointmentEdit.</summary>
		protected virtual void OnAfterAppointmentEdit(AfterAppointmentEditEventArgs e)
		{
			if ( this.AfterAppointmentEdit != null )
				this.AfterAppointmentEdit(this, e);
		}

		/// <summary>Raises BeforeNoteEdit.</summary>
		protected virtual void OnBeforeNoteEdit(BeforeNoteEditEventArgs e)
		{
			if ( this.BeforeNoteEdit != null )
				this.BeforeNoteEdit(this, e);
		}

		/// <summary>Raises AfterNoteEdit.</summary>
		protected virtual void OnAfterNoteEdit(AfterNoteEditEventArgs e)
		{
			if ( this.AfterNoteEdit != null )
				this.AfterNoteEdit(this, e);
		}

		/// <summary>Raises BeforeActivitiesDeleted.</summary>
		protected virtual void OnBeforeActivitiesDeleted(BeforeActivitiesDeletedEventArgs e)
		{
			if ( this.BeforeActivitiesDeleted != null )
				this.BeforeActivitiesDeleted(this, e);
		}

		/// <summary>Raises MoreActivityIndicatorClicked.</summary>
		protected virtual void OnMoreActivityIndicatorClicked(MoreActivityIndicatorClickedEventArgs e)
		{
			if ( this.MoreActivityIndicatorClicked != null )
				this.MoreActivityIndicatorClicked(this, e);
		}

		#endregion // Events

		#region Properties

		/// <summary>Gets/sets whether a note's tooltip is shown when the mouse is over it.</summary>
		public bool ShouldDisplayNoteTooltips
		{
			get { return this.shouldDisplayNoteTooltips; }
			set { this.shouldDisplayNoteTooltips = value; }
		}

		/// <summary>Gets/sets whether an appointment's tooltip is shown when the mouse is over it.</summary>
		public bool ShouldDisplayAppointmentTooltips
		{
			get { return this.shouldDisplayAppointmentTooltips; }
			set { this.shouldDisplayAppointmentTooltips = value; }
		}

		/// <summary>Gets/sets the border style of the control.</summary>
		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				this.borderStyle = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets how appointment times are shown.</summary>
		public TimeDisplayStyleEnum TimeDisplayStyle
		{
			get { return this.timeDisplayStyle; }
			set
			{
				this.timeDisplayStyle = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets whether an appointment's end time is shown next to its start time.</summary>
		public bool AppointmentEndTimeVisible
		{
			get { return this.appointmentEndTimeVisible; }
			set
			{
				this.appointmentEndTimeVisible = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets which kinds of activity the days show.</summary>
		public ActivityDisplayStyleEnum ActivityDisplayStyle
		{
			get { return this.activityDisplayStyle; }
			set
			{
				this.activityDisplayStyle = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets how the days are labelled.</summary>
		public DayDisplayStyleEnum DayDisplayStyle
		{
			get { return this.dayDisplayStyle; }
			set
			{
				this.dayDisplayStyle = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets whether the vertical scroll bar is shown.</summary>
		public bool ScrollbarVisible
		{
			get { return this.scrollbarVisible; }
			set
			{
				this.scrollbarVisible = value;
				this.DirtyLayout();
			}
		}

		/// <summary>The number of weeks a wheel notch or a scroll arrow moves.</summary>
		public int ScrollChangeSmall
		{
			get { return 1; }
		}

		/// <summary>
		/// The number of weeks shown, which is also the large change of a scroll.
		/// </summary>
		protected virtual int VisibleWeekCount
		{
			get { return 1; }
		}

		#endregion // Properties

		#region Visible days

		/// <summary>
		/// Returns the day on which the week holding the date starts (the culture's first day of the week).
		/// </summary>
		internal DateTime GetWeekStart(DateTime date)
		{
			System.DayOfWeek first = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
			int offset = ( 7 + (int)date.DayOfWeek - (int)first ) % 7;
			return date.Date.AddDays(-offset);
		}

		/// <summary>
		/// Gets/sets the first day of the first visible week; a date is moved back to the start of its week.
		/// </summary>
		internal DateTime FirstVisibleWeekStart
		{
			get { return this.firstVisibleWeekStart; }
			set
			{
				DateTime start = this.GetWeekStart(value);
				if ( start == this.firstVisibleWeekStart )
					return;

				this.firstVisibleWeekStart = start;
				this.SyncScrollBar();
				this.DirtyLayout();
			}
		}

		/// <summary>
		/// Returns true when days of that day of the week are shown.
		/// </summary>
		internal bool IsDayOfWeekVisible(System.DayOfWeek dayOfWeek)
		{
			DayOfWeek day = this.CalendarInfo.DaysOfWeek[(DayOfWeekEnum)dayOfWeek];
			return day != null && day.Visible;
		}

		/// <summary>
		/// Returns true when the date, as the first day of a row, is skipped: a hidden day of the
		/// week, or a weekend day when the weekend is compressed.
		/// </summary>
		internal virtual bool IsSkippedAtStartOfWeek(DateTime date)
		{
			return !this.IsDayOfWeekVisible(date.DayOfWeek);
		}

		/// <summary>
		/// Returns the number of days of the week that are shown.
		/// </summary>
		public int GetNumberOfVisibleDays()
		{
			int count = 0;
			for ( int i = 0; i < 7; i++ )
			{
				if ( this.IsDayOfWeekVisible((System.DayOfWeek)i) )
					count++;
			}

			return count;
		}

		/// <summary>
		/// Returns the first date shown: the first shown day of the first visible week.
		/// </summary>
		public DateTime GetFirstVisibleDayAsDateTime()
		{
			return this.GetFirstShownDayOfWeek(this.firstVisibleWeekStart);
		}

		/// <summary>
		/// Returns the next date after the given one whose day of the week is shown.
		/// </summary>
		public DateTime GetNextVisibleDay(DateTime date)
		{
			return this.GetVisibleDayFrom(date, 1);
		}

		/// <summary>Returns the previous date before the given one whose day of the week is shown.</summary>
		internal DateTime GetPreviousVisibleDay(DateTime date)
		{
			return this.GetVisibleDayFrom(date, -1);
		}

		/// <summary>
		/// Returns the nearest date after (<paramref name="step"/> 1) or before (-1) the given one
		/// whose day of the week is shown.
		/// </summary>
		private DateTime GetVisibleDayFrom(DateTime date, int step)
		{
			DateTime day = date.Date.AddDays(step);
			for ( int i = 0; i < 7 && !this.IsDayOfWeekVisible(day.DayOfWeek); i++ )
				day = day.AddDays(step);

			return day;
		}

		/// <summary>
		/// Returns true when the date is among the calendar's selected dates.
		/// </summary>
		public bool IsDaySelected(DateTime date)
		{
			return this.CalendarInfo.SelectedDateRanges.Exists(date.Date);
		}

		/// <summary>
		/// Returns true when the appointment covers more than one day (an end at midnight belongs to the day before).
		/// </summary>
		public bool IsMultiDayAppointment(Appointment appointment)
		{
			return GetLastDay(appointment) > appointment.StartDateTime.Date;
		}

		/// <summary>
		/// Returns the last day the appointment covers (an end at midnight belongs to the day before).
		/// </summary>
		private static DateTime GetLastDay(Appointment appointment)
		{
			DateTime end = appointment.EndDateTime.Date;
			if ( appointment.EndDateTime == end && end > appointment.StartDateTime.Date )
				end = end.AddDays(-1);

			return end;
		}

		#endregion // Visible days

		#region Scrolling

		/// <summary>The week index the scroll bar shows for the first visible week.</summary>
		private int GetScrollValue(DateTime weekStart)
		{
			return (int)( ( weekStart - this.GetWeekStart(MinScrollDate) ).TotalDays / 7 );
		}

		/// <summary>
		/// Sets the scroll bar's range, changes and value from the visible weeks.
		/// </summary>
		internal void SyncScrollBar()
		{
			int large = Math.Max(1, this.VisibleWeekCount);
			int lastWeek = this.GetScrollValue(this.GetWeekStart(MaxScrollDate));

			this.scrollBar.Minimum = 0;
			this.scrollBar.SmallChange = this.ScrollChangeSmall;
			this.scrollBar.LargeChange = large;
			this.scrollBar.Maximum = lastWeek + large - 1;
			this.scrollBar.Value = Math.Max(0, Math.Min(lastWeek, this.GetScrollValue(this.firstVisibleWeekStart)));
		}

		private void OnScrollBarScroll(object sender, ScrollEventArgs e)
		{
			int change = e.NewValue - e.OldValue;
			// As the wheel reports it: a move down (to later weeks) is a decrement, a move up an
			// increment, so the scroll bar's Small/LargeIncrement and -Decrement (pairs 0-1, 2-3) swap.
			ScrollEventType type = e.Type <= ScrollEventType.LargeIncrement ? (ScrollEventType)( (int)e.Type ^ 1 ) : e.Type;
			if ( change != 0 )
				this.ScrollControl(Math.Abs(change), change > 0, type, true);

			// A cancelled (or clamped) scroll leaves the scroll bar where the weeks are.
			e.NewValue = this.GetScrollValue(this.firstVisibleWeekStart);
		}

		/// <summary>
		/// Moves the visible weeks by <paramref name="valueChange"/> weeks: down (later weeks) when
		/// <paramref name="decrement"/> is true, as a wheel turned towards the user does, else up.
		/// With <paramref name="fireEvents"/> BeforeScroll is raised first (Cancel stops the
		/// scroll) and AfterScroll after.
		/// </summary>
		public void ScrollControl(int valueChange, bool decrement, ScrollEventType eventType, bool fireEvents)
		{
			if ( valueChange <= 0 )
				return;

			DateTime min = this.GetWeekStart(MinScrollDate);
			DateTime max = this.GetWeekStart(MaxScrollDate);

			DateTime target = this.firstVisibleWeekStart.AddDays(7 * ( decrement ? valueChange : -valueChange ));
			if ( target < min )
				target = min;
			if ( target > max )
				target = max;

			if ( target == this.firstVisibleWeekStart )
				return;

			if ( fireEvents )
			{
				BeforeScrollEventArgs before = new BeforeScrollEventArgs(this, eventType);
				this.FireEvent(UltraMonthViewSingleEventIds.BeforeScroll, before);
				if ( before.Cancel )
					return;
			}

			this.FirstVisibleWeekStart = target;

			if ( fireEvents )
				this.FireEvent(UltraMonthViewSingleEventIds.AfterScroll, new AfterScrollEventArgs(this, eventType));
		}

		#endregion // Scrolling

		#region Layout

		/// <summary>
		/// Returns the width of the vertical scroll bar.
		/// </summary>
		public int GetScrollbarWidth()
		{
			return SystemInformation.VerticalScrollBarWidth;
		}

		/// <summary>
		/// Returns the size of the text in the font of the control.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="context">What the text belongs to (an element, a day of the week, a holiday); all
		/// of them show the control's font.</param>
		public Size MeasureString(string text, object context)
		{
			if ( string.IsNullOrEmpty(text) )
				text = " ";

			Size size = TextRenderer.MeasureText(text, this.Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
			return new Size(size.Width + 1, size.Height);
		}

		/// <summary>Returns the text up to its first line break.</summary>
		public string GetFirstLineOfString(string text)
		{
			if ( text == null )
				return string.Empty;

			int index = text.IndexOfAny(new char[] { '\r', '\n' });
			return index < 0 ? text : text.Substring(0, index);
		}

		/// <summary>
		/// Returns the time as hours and minutes in the 12-hour clock, followed (when
		/// <paramref name="withDesignator"/> is true) by the culture's AM/PM designator.
		/// </summary>
		public string GetTimeWithAMPMDesignator(DateTime time, bool withDesignator)
		{
			string text = time.ToString("h:mm", CultureInfo.CurrentCulture);
			if ( !withDesignator )
				return text;

			DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
			string designator = time.Hour < 12 ? info.AMDesignator : info.PMDesignator;
			if ( string.IsNullOrEmpty(designator) )
				designator = time.Hour < 12 ? "AM" : "PM";

			return text + designator.ToLower(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Puts the name of the date's month, as a literal, in place of the month-name fields (MMMM, MMM).
		/// </summary>
		public void ApplyMonthOfYearDescriptionToFormatString(DateTime date, ref string format)
		{
			DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM", "'" + info.GetMonthName(date.Month) + "'", ref format);
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMM", "'" + info.GetAbbreviatedMonthName(date.Month) + "'", ref format);
		}

		/// <summary>Padding round an activity.</summary>
		public int GetDefaultPaddingConst() { return ActivityPadding; }

		/// <summary>Space between two activities in a day.</summary>
		public int GetInterActivityPaddingConst() { return InterActivityPadding; }

		/// <summary>Padding above and below a day number.</summary>
		public int GetDayNumberHeightPaddingConst() { return DayNumberHeightPadding; }

		/// <summary>Padding between a day's border and its number.</summary>
		public int GetDayNumberBorderPaddingConst() { return DayNumberBorderPadding; }

		/// <summary>Padding round a holiday's name.</summary>
		public int GetHolidayPaddingConst() { return HolidayPadding; }

		/// <summary>Padding round an appointment's time.</summary>
		public int GetAppointmentPaddingConst() { return AppointmentPadding; }

		/// <summary>The size of a clock image.</summary>
		public int GetClockImageSizeConst() { return ClockImageSize; }

		/// <summary>The height of a line of text in an activity.</summary>
		private int GetActivityLineHeight()
		{
			return this.MeasureString("Wj", this).Height + 2;
		}

		/// <summary>Returns the height of an appointment in a day.</summary>
		public int GetAppointmentRectHeight(Appointment appointment)
		{
			int height = this.GetActivityLineHeight();
			Image image = appointment.calendarTypeImage;
			if ( image != null )
				height = Math.Max(height, image.Height + 2);

			return height;
		}

		/// <summary>Returns the height of a holiday in a day.</summary>
		public int GetHolidayRectHeight(Holiday holiday)
		{
			return this.GetActivityLineHeight();
		}

		/// <summary>Returns the height of a note in a day.</summary>
		public int GetNoteRectHeight(Note note)
		{
			return this.GetActivityLineHeight();
		}

		/// <summary>Returns true when the appointment shows its reminder (alarm) image.</summary>
		public bool ShowReminder(Appointment appointment)
		{
			return appointment.calendarAlarmImage != null;
		}

		/// <summary>Returns the size of the appointment's reminder image.</summary>
		public Size GetAppointmentReminderSize(Appointment appointment)
		{
			Image image = appointment.calendarAlarmImage;
			return image != null ? image.Size : Size.Empty;
		}

		#endregion // Layout

		#region Alignment

		/// <summary>
		/// Returns the ContentAlignment for a horizontal and a vertical alignment.
		/// </summary>
		public ContentAlignment ConvertHAlignVAlignToContentAlignment(HAlign hAlign, VAlign vAlign)
		{
			int column = hAlign == HAlign.Center ? 1 : hAlign == HAlign.Right ? 2 : 0;

			// Matched by name, so any vertical alignment the framework has maps to its row.
			string vertical = vAlign.ToString();
			int row = vertical == "Top" ? 0 : vertical == "Bottom" ? 2 : 1;

			// ContentAlignment: TopLeft = 1, TopCenter = 2, TopRight = 4, then each row 16 times the one above.
			return (ContentAlignment)( ( 1 << column ) << ( 4 * row ) );
		}

		/// <summary>
		/// Places a rectangle of the size inside the area, as the alignment says.
		/// </summary>
		private static Rectangle AlignRect(Rectangle area, Size size, ContentAlignment alignment)
		{
			int x = area.Left;
			int y = area.Top;

			if ( ( alignment & ( ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter ) ) != 0 )
				x += ( area.Width - size.Width ) / 2;
			else if ( ( alignment & ( ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight ) ) != 0 )
				x = area.Right - size.Width;

			if ( ( alignment & ( ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight ) ) != 0 )
				y += ( area.Height - size.Height ) / 2;
			else if ( ( alignment & ( ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight ) ) != 0 )
				y = area.Bottom - size.Height;

			return Rectangle.Intersect(area, new Rectangle(x, y, size.Width, size.Height));
		}

		/// <summary>
		/// Places the image element inside its parent, at its image's size, as the alignment says.
		/// </summary>
		public void AlignImageUIElement(ImageUIElement imageElement, ContentAlignment alignment)
		{
			if ( imageElement == null || imageElement.Parent == null )
				return;

			Image image = imageElement.Image;
			Size size = image != null ? image.Size : Size.Empty;
			imageElement.Rect = AlignRect(imageElement.Parent.RectInsideBorders, size, alignment);
		}

		/// <summary>
		/// Places the text element inside its parent, at its text's size in the font, as the alignment says.
		/// </summary>
		public void AlignTextUIElement(TextUIElement textElement, Font font, ContentAlignment alignment)
		{
			if ( textElement == null || textElement.Parent == null )
				return;

			Rectangle area = textElement.Parent.RectInsideBorders;
			Size size = TextRenderer.MeasureText(textElement.Text ?? string.Empty, font ?? this.Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
			size.Width = Math.Min(area.Width, size.Width + 1);
			size.Height = Math.Min(area.Height, size.Height);
			textElement.Rect = AlignRect(area, size, alignment);
		}

		#endregion // Alignment

		#region Appearances

		/// <summary>
		/// Sets the text alignment when it is still requested and clears its bits.
		/// </summary>
		internal static void ApplyTextAlign(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, HAlign hAlign, VAlign vAlign)
		{
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 )
			{
				appearance.TextHAlign = hAlign;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 )
			{
				appearance.TextVAlign = vAlign;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}

		/// <summary>Resolves the appearance of the control's background.</summary>
		public void ResolveControlAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ApplyColors(ref appearance, ref requestedProps, this.BackColor, this.ForeColor, SystemColors.ControlDark);
		}

		/// <summary>Resolves the appearance of a day: today and selected days stand out.</summary>
		public void ResolveDayAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Color back = SystemColors.Window;
			if ( this.IsDaySelected(date) )
				back = Color.FromArgb(220, 232, 250);

			ApplyColors(ref appearance, ref requestedProps, back, SystemColors.WindowText, SystemColors.ControlDark);
		}

		/// <summary>Resolves the appearance of a day's header (its number): today's is marked.</summary>
		public void ResolveDayHeaderAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Color back = date.Date == DateTime.Today ? Color.FromArgb(255, 220, 150) : SystemColors.Window;
			ApplyColors(ref appearance, ref requestedProps, back, SystemColors.WindowText, SystemColors.ControlDark);
		}

		/// <summary>Resolves the appearance of a selected day's header.</summary>
		public void ResolveSelectedDayHeaderAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ApplyColors(ref appearance, ref requestedProps, SystemColors.Highlight, SystemColors.HighlightText, SystemColors.ControlDark);
		}

		/// <summary>Resolves the appearance of a holiday.</summary>
		public void ResolveHolidayAppearance(Holiday holiday, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Color back = holiday != null && holiday.Selected ? SystemColors.Highlight : Color.FromArgb(255, 228, 225);
			Color fore = holiday != null && holiday.Selected ? SystemColors.HighlightText : SystemColors.WindowText;
			ApplyColors(ref appearance, ref requestedProps, back, fore, Color.IndianRed);
		}

		/// <summary>Resolves the appearance of a note.</summary>
		public void ResolveNoteAppearance(Note note, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Color back = note != null && note.Selected ? SystemColors.Highlight : SystemColors.Info;
			Color fore = note != null && note.Selected ? SystemColors.HighlightText : SystemColors.InfoText;
			ApplyColors(ref appearance, ref requestedProps, back, fore, SystemColors.ControlDark);
		}

		/// <summary>The border style of the control.</summary>
		public UIElementBorderStyle GetResolvedBorderStyle()
		{
			return this.borderStyle;
		}

		/// <summary>The border style of a day.</summary>
		public UIElementBorderStyle GetResolvedBorderStyleDay()
		{
			return UIElementBorderStyle.Solid;
		}

		#endregion // Appearances

		#region Active day, pivot and selection

		/// <summary>
		/// Gets/sets whether Enter on a selected appointment opens the appointment dialog.
		/// </summary>
		public bool AutoAppointmentDialog
		{
			get { return this.autoAppointmentDialog; }
			set { this.autoAppointmentDialog = value; }
		}

		/// <summary>The date of the calendar's active day, or null.</summary>
		internal DateTime? ActiveDate
		{
			get
			{
				Day day = this.CalendarInfo.ActiveDay;
				return day != null ? day.Date.Date : (DateTime?)null;
			}
		}

		/// <summary>Unselects every appointment, note and holiday.</summary>
		private void ClearActivitySelection()
		{
			this.CalendarInfo.SelectedAppointments.Clear();
			this.CalendarInfo.SelectedNotes.Clear();
			this.CalendarInfo.SelectedHolidays.Clear();
		}

		/// <summary>Returns true when the appointment, note or holiday is selected.</summary>
		private static bool IsActivitySelected(object activity)
		{
			if ( activity is Appointment )
				return ( (Appointment)activity ).Selected;
			if ( activity is Note )
				return ( (Note)activity ).Selected;
			if ( activity is Holiday )
				return ( (Holiday)activity ).Selected;

			return false;
		}

		/// <summary>Selects or unselects the appointment, note or holiday.</summary>
		private static void SetActivitySelected(object activity, bool selected)
		{
			if ( activity is Appointment )
				( (Appointment)activity ).Selected = selected;
			else if ( activity is Note )
				( (Note)activity ).Selected = selected;
			else if ( activity is Holiday )
				( (Holiday)activity ).Selected = selected;
		}

		/// <summary>
		/// Makes the date the active day and selects it: alone, added to the selection
		/// (<paramref name="ctrl"/>), or from the pivot day to it (<paramref name="shift"/>).
		/// Scrolls it into view.
		/// </summary>
		internal void ActivateDay(DateTime date, bool shift, bool ctrl)
		{
			date = date.Date;
			DateRangesCollection ranges = this.CalendarInfo.SelectedDateRanges;
			Day day = this.CalendarInfo.GetDay(date, true);
			Day pivotDay = this.pivotItem as Day;

			this.ClearActivitySelection();

			if ( shift && pivotDay != null )
			{
				DateTime start = pivotDay.Date.Date < date ? pivotDay.Date.Date : date;
				DateTime end = pivotDay.Date.Date < date ? date : pivotDay.Date.Date;
				ranges.Clear();
				ranges.Add(start, end);
			}
			else
			{
				if ( !ctrl )
					ranges.Clear();
				if ( !ranges.Exists(date) )
					ranges.Add(date, date);

				this.pivotItem = day;
			}

			this.CalendarInfo.ActiveDay = day;
			this.EnsureDateVisible(date);
		}

		/// <summary>
		/// Selects the appointment, note or holiday (alone unless <paramref name="ctrl"/>), makes
		/// it the pivot and the date the active day.
		/// </summary>
		internal void SelectActivity(object activity, DateTime date, bool ctrl)
		{
			if ( !ctrl )
			{
				this.ClearActivitySelection();
				this.CalendarInfo.SelectedDateRanges.Clear();
			}

			SetActivitySelected(activity, true);
			this.pivotItem = activity;
			this.CalendarInfo.ActiveDay = this.CalendarInfo.GetDay(date.Date, true);
		}

		/// <summary>
		/// Scrolls the weeks (raising the scroll events) so the date's week is visible.
		/// </summary>
		internal void EnsureDateVisible(DateTime date)
		{
			int row = (int)Math.Floor(( this.GetFirstDayInRow(date) - this.GetFirstVisibleDayAsDateTime() ).TotalDays / 7);
			int rows = Math.Max(1, this.VisibleWeekCount);

			if ( row < 0 )
				this.ScrollControl(-row, false, ScrollEventType.SmallIncrement, true);
			else if ( row >= rows )
				this.ScrollControl(row - rows + 1, true, ScrollEventType.SmallDecrement, true);
		}

		/// <summary>Returns the first day shown in the row of the week starting on the given day.</summary>
		private DateTime GetFirstShownDayOfWeek(DateTime weekStart)
		{
			DateTime first = weekStart;
			for ( int i = 0; i < 7 && this.IsSkippedAtStartOfWeek(first); i++ )
				first = first.AddDays(1);

			return first;
		}

		/// <summary>
		/// Returns the first shown day of the row holding the date. A row spans seven days from
		/// it, so a day skipped at the start of its week (a compressed Sunday) ends the row before.
		/// </summary>
		internal DateTime GetFirstDayInRow(DateTime date)
		{
			DateTime weekStart = this.GetWeekStart(date);
			DateTime first = this.GetFirstShownDayOfWeek(weekStart);
			if ( date.Date < first )
				first = this.GetFirstShownDayOfWeek(weekStart.AddDays(-7));

			return first;
		}

		/// <summary>Returns the last shown day of the row holding the date.</summary>
		internal DateTime GetLastDayInRow(DateTime date)
		{
			DateTime last = this.GetFirstDayInRow(date).AddDays(6);
			for ( int i = 0; i < 7 && !this.IsDayOfWeekVisible(last.DayOfWeek); i++ )
				last = last.AddDays(-1);

			return last;
		}

		/// <summary>
		/// Returns the activities shown on the date, in the order the day shows them: holidays,
		/// appointments, notes.
		/// </summary>
		internal System.Collections.ArrayList GetActivitiesOnDate(DateTime date)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			UltraCalendarInfo info = this.CalendarInfo;
			date = date.Date;

			for ( int i = 0; i < info.Holidays.Count; i++ )
			{
				Holiday holiday = info.Holidays[i];
				if ( holiday.Visible && holiday.StartDate.Date <= date && holiday.EndDate.Date >= date )
					list.Add(holiday);
			}

			for ( int i = 0; i < info.Appointments.Count; i++ )
			{
				Appointment appointment = info.Appointments[i];
				if ( appointment.Visible && appointment.StartDateTime.Date <= date && GetLastDay(appointment) >= date )
					list.Add(appointment);
			}

			for ( int i = 0; i < info.Notes.Count; i++ )
			{
				Note note = info.Notes[i];
				if ( note.Visible && note.Date.Date == date )
					list.Add(note);
			}

			return list;
		}

		/// <summary>
		/// Selects the activity of the active day after (or before) the pivot activity, going
		/// round at the end.
		/// </summary>
		internal void SelectNextActivity(bool forward)
		{
			DateTime? date = this.ActiveDate;
			if ( !date.HasValue )
				return;

			System.Collections.ArrayList activities = this.GetActivitiesOnDate(date.Value);
			if ( activities.Count == 0 )
				return;

			int index = activities.IndexOf(this.pivotItem);
			if ( index < 0 )
				index = forward ? 0 : activities.Count - 1;
			else
				index = ( index + ( forward ? 1 : activities.Count - 1 ) ) % activities.Count;

			this.SelectActivity(activities[index], date.Value, false);
		}

		/// <summary>
		/// Selects the active day when it is not selected, else removes it from the selected dates.
		/// </summary>
		internal void ToggleActiveDaySelection()
		{
			DateTime? active = this.ActiveDate;
			if ( !active.HasValue )
				return;

			DateTime date = active.Value;
			DateRangesCollection ranges = this.CalendarInfo.SelectedDateRanges;
			this.pivotItem = this.CalendarInfo.GetDay(date, true);

			if ( !ranges.Exists(date) )
			{
				ranges.Add(date, date);
				return;
			}

			// The collection has no removal of a single date: the ranges are added again round it.
			System.Collections.ArrayList kept = new System.Collections.ArrayList();
			for ( int i = 0; i < ranges.Count; i++ )
			{
				DateTime start = ranges[i].StartDate.Date;
				DateTime end = ranges[i].EndDate.Date;

				if ( date < start || date > end )
					kept.Add(new DateTime[] { start, end });
				else
				{
					if ( start < date )
						kept.Add(new DateTime[] { start, date.AddDays(-1) });
					if ( end > date )
						kept.Add(new DateTime[] { date.AddDays(1), end });
				}
			}

			ranges.Clear();
			foreach ( DateTime[] range in kept )
				ranges.Add(range[0], range[1]);
		}

		#endregion // Active day, pivot and selection

		#region State

		/// <summary>
		/// Returns the state bits that hold now (the values of UltraMonthViewSingleState, which the
		/// week view's state shares).
		/// </summary>
		internal long GetCurrentStateBits()
		{
			UltraMonthViewSingleState state = 0;
			UltraCalendarInfo info = this.CalendarInfo;

			if ( this.IsInEditMode )
				state |= UltraMonthViewSingleState.ActivityInEditMode;

			DateTime? active = this.ActiveDate;
			if ( active.HasValue )
			{
				state |= UltraMonthViewSingleState.Day;
				if ( active.Value == this.GetFirstDayInRow(active.Value) )
					state |= UltraMonthViewSingleState.DayFirstInWeek;
			}

			Appointment appointment = this.GetSelectedAppointment();
			if ( appointment != null && appointment.Locked )
				state |= UltraMonthViewSingleState.ActivityIsLocked;

			if ( this.pivotItem is Day )
				state |= UltraMonthViewSingleState.PivotItemIsDay;
			else if ( this.pivotItem is Appointment || this.pivotItem is Note || this.pivotItem is Holiday )
				state |= UltraMonthViewSingleState.PivotItemIsActivity;

			if ( info.SelectedAppointments.Count > 0 )
				state |= UltraMonthViewSingleState.SelectedAppointments;

			if ( this.autoAppointmentDialog )
				state |= UltraMonthViewSingleState.AutoAppointmentDialogEnabled;

			if ( info.SelectedAppointments.Count == 0 && info.SelectedNotes.Count == 0 && info.SelectedHolidays.Count == 0 )
				state |= UltraMonthViewSingleState.NoSelectedActivities;

			return (long)state;
		}

		/// <summary>The selected appointment the actions work on: the pivot when it is one, else the first selected.</summary>
		private Appointment GetSelectedAppointment()
		{
			Appointment pivot = this.pivotItem as Appointment;
			if ( pivot != null && pivot.Selected )
				return pivot;

			SelectedAppointmentsCollection selected = this.CalendarInfo.SelectedAppointments;
			return selected.Count > 0 ? selected[0] : null;
		}

		#endregion // State

		#region In-place editing

		/// <summary>True while an appointment's subject or a note's text is edited in place.</summary>
		public bool IsInEditMode
		{
			get { return this.editor != null; }
		}

		/// <summary>The text box of the in-place edit, or null.</summary>
		internal TextBox Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// Returns the first element in the tree under <paramref name="element"/> that shows the
		/// activity and can be edited, or null.
		/// </summary>
		private static UIElement FindEditableElement(UIElement element, object activity)
		{
			if ( element.PrimaryContext == activity &&
				( element is MonthViewSingle.SingleDayAppointmentUIElement || element is MonthViewSingle.MultiDayAppointmentUIElement || element is MonthViewSingle.NoteUIElement ) )
				return element;

			foreach ( UIElement child in element.ChildElements )
			{
				UIElement found = child != null ? FindEditableElement(child, activity) : null;
				if ( found != null )
					return found;
			}

			return null;
		}

		/// <summary>
		/// Edits the selected appointment's subject (or the selected note's text) in a text box
		/// over it, after BeforeAppointmentEdit / BeforeNoteEdit (Cancel stops it).
		/// </summary>
		internal void EnterEditMode()
		{
			if ( this.editor != null )
				return;

			object activity = this.GetSelectedAppointment();
			if ( activity == null )
			{
				Note pivotNote = this.pivotItem as Note;
				SelectedNotesCollection notes = this.CalendarInfo.SelectedNotes;
				activity = pivotNote != null && pivotNote.Selected ? pivotNote : notes.Count > 0 ? notes[0] : null;
			}

			if ( activity == null || ( activity is Appointment && ( (Appointment)activity ).Locked ) )
				return;

			string text;
			if ( activity is Appointment )
			{
				BeforeAppointmentEditEventArgs e = new BeforeAppointmentEditEventArgs(this, (Appointment)activity);
				this.FireEvent(UltraMonthViewSingleEventIds.BeforeAppointmentEdit, e);
				if ( e.Cancel )
					return;

				text = ( (Appointment)activity ).Subject;
			}
			else
			{
				BeforeNoteEditEventArgs e = new BeforeNoteEditEventArgs(this, (Note)activity);
				this.FireEvent(UltraMonthViewSingleEventIds.BeforeNoteEdit, e);
				if ( e.Cancel )
					return;

				text = ( (Note)activity ).Description;
			}

			ControlUIElementBase root = this.GetControlUIElement();
			root.VerifyChildElements();
			UIElement element = FindEditableElement(root, activity);
			if ( element == null )
				return;

			Rectangle rect;
			if ( element is MonthViewSingle.SingleDayAppointmentUIElement )
				rect = ( (MonthViewSingle.SingleDayAppointmentUIElement)element ).GetEditControlRect();
			else if ( element is MonthViewSingle.NoteUIElement )
				rect = ( (MonthViewSingle.NoteUIElement)element ).GetEditControlRect();
			else
				rect = element.RectInsideBorders;

			this.editActivity = activity;
			this.editOldValue = text ?? string.Empty;

			TextBox box = new TextBox();
			box.Multiline = activity is Note;
			box.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			box.Bounds = rect;
			box.Text = this.editOldValue;
			box.KeyDown += new KeyEventHandler(this.OnEditorKeyDown);
			this.editor = box;

			if ( this.toolTip != null )
				this.toolTip.Hide();

			this.Controls.Add(box);
			box.Focus();
			box.SelectAll();
		}

		/// <summary>
		/// Enter and Escape in the text box go to the key mappings (which save or cancel the edit).
		/// </summary>
		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			if ( e.KeyCode != Keys.Return && e.KeyCode != Keys.Escape )
				return;

			if ( this.GetControlUIElement().ProcessKeyDown(e) )
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Ends the in-place edit. When saving, the text goes to the appointment's subject (or the
		/// note's text) and AfterAppointmentEdit / AfterNoteEdit is raised with the old value.
		/// </summary>
		internal void ExitEditMode(bool save)
		{
			TextBox box = this.editor;
			if ( box == null )
				return;

			object activity = this.editActivity;
			string oldValue = this.editOldValue;
			string newValue = box.Text;

			this.editor = null;
			this.editActivity = null;
			this.editOldValue = null;

			box.KeyDown -= new KeyEventHandler(this.OnEditorKeyDown);
			this.Controls.Remove(box);
			box.Dispose();

			if ( this.CanFocus )
				this.Focus();

			if ( !save || newValue == oldValue )
				return;

			if ( activity is Appointment )
			{
				( (Appointment)activity ).Subject = newValue;
				this.FireEvent(UltraMonthViewSingleEventIds.AfterAppointmentEdit, new AfterAppointmentEditEventArgs(this, (Appointment)activity, oldValue));
			}
			else if ( activity is Note )
			{
				( (Note)activity ).Description = newValue;
				this.FireEvent(UltraMonthViewSingleEventIds.AfterNoteEdit, new AfterNoteEditEventArgs(this, (Note)activity, oldValue));
			}
		}

		#endregion // In-place editing

		#region Adding, the dialog and deleting

		/// <summary>
		/// Adds an all-day appointment on the active day, selects it and starts editing its subject.
		/// </summary>
		internal void AddNewAppointment()
		{
			DateTime? date = this.ActiveDate;
			if ( !date.HasValue )
				return;

			Appointment appointment = this.CalendarInfo.Appointments.Add(date.Value, date.Value.AddDays(1), string.Empty);
			appointment.AllDayEvent = true;
			this.SelectActivity(appointment, date.Value, false);
			this.EnterEditMode();
		}

		/// <summary>
		/// Opens the appointment dialog for the selected appointment.
		/// </summary>
		internal void DisplayAppointmentDialog()
		{
			Appointment appointment = this.GetSelectedAppointment();
			if ( appointment != null )
				this.CalendarInfo.DisplayAppointmentDialog(appointment);
		}

		/// <summary>
		/// Removes the selected appointments and notes after BeforeActivitiesDeleted (Cancel keeps
		/// them; with DisplayPromptMsg a Yes/No message box asks first).
		/// </summary>
		internal void RemoveSelectedActivities()
		{
			UltraCalendarInfo info = this.CalendarInfo;
			object[] appointments = info.SelectedAppointments.All;
			object[] notes = info.SelectedNotes.All;
			if ( appointments.Length == 0 && notes.Length == 0 )
				return;

			BeforeActivitiesDeletedEventArgs e = new BeforeActivitiesDeletedEventArgs(this);
			this.FireEvent(UltraMonthViewSingleEventIds.BeforeActivitiesDeleted, e);
			if ( e.Cancel )
				return;

			if ( e.DisplayPromptMsg &&
				MessageBox.Show(this, SR.GetString("LD_UltraMonthViewSingle_DeleteActivitiesPrompt"), SR.GetString("LD_UltraMonthViewSingle_DeleteActivitiesCaption"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes )
				return;

			foreach ( Appointment appointment in appointments )
				info.Appointments.Remove(appointment);

			foreach ( Note note in notes )
				info.Notes.Remove(note);

			this.pivotItem = info.ActiveDay;
		}

		#endregion // Adding, the dialog and deleting

		#region Key actions

		/// <summary>
		/// Carries out a key action of the derived control's action enum.
		/// </summary>
		public abstract void PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown);

		#endregion // Key actions

		#region Mouse

		/// <summary>
		/// Returns the date of the day at a point of the control, or null.
		/// </summary>
		internal virtual DateTime? GetDateAtPoint(Point point)
		{
			for ( UIElement element = this.GetControlUIElement().ElementFromPoint(point); element != null; element = element.Parent )
			{
				Day day = element.SelectableItem as Day;
				if ( day != null )
					return day.Date.Date;
			}

			return null;
		}

		/// <summary>
		/// Returns the day element of type <typeparamref name="TDay"/> at a point of the control, or
		/// null. An activity bar or an indicator lying over the day is looked through: the day is
		/// found among the days of the <typeparamref name="TArea"/> element (a week) that holds it.
		/// </summary>
		internal TDay GetDayElementFromPoint<TDay, TArea>(int x, int y) where TDay : UIElement where TArea : UIElement
		{
			Point point = new Point(x, y);
			UIElement element = this.GetControlUIElement().ElementFromPoint(point);

			while ( element != null && !( element is TDay ) && !( element is TArea ) )
				element = element.Parent;

			if ( element is TArea )
			{
				foreach ( UIElement child in element.ChildElements )
				{
					if ( child is TDay && child.Rect.Contains(point) )
						return (TDay)child;
				}

				return null;
			}

			return element as TDay;
		}

		/// <summary>
		/// A press ends an in-place edit (saving it), then selects the activity under the mouse,
		/// or activates and selects the day, before the elements get the press.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.mouseDownActivity = null;

			if ( this.editor != null )
				this.ExitEditMode(true);

			if ( e.Button == MouseButtons.Left )
			{
				object activity = null;
				MonthViewSingle.WeekNumberUIElement weekNumber = null;
				for ( UIElement element = this.GetControlUIElement().ElementFromPoint(e.Location); element != null; element = element.Parent )
				{
					if ( weekNumber == null )
						weekNumber = element as MonthViewSingle.WeekNumberUIElement;

					object item = element.SelectableItem;
					if ( item is Appointment || item is Note || item is Holiday )
					{
						activity = item;
						break;
					}
				}

				DateTime? date = this.GetDateAtPoint(e.Location);
				// A disabled day (its element is disabled) takes no click.
				if ( date.HasValue && !this.CalendarInfo.IsDateEnabled(date.Value) )
					date = null;
				bool ctrl = ( Control.ModifierKeys & Keys.Control ) != 0;
				bool shift = ( Control.ModifierKeys & Keys.Shift ) != 0;

				if ( activity != null && date.HasValue )
				{
					this.mouseDownActivity = activity;
					this.mouseDownActivityWasSelected = IsActivitySelected(activity);
					this.mouseDownPoint = e.Location;
					this.SelectActivity(activity, date.Value, ctrl);
				}
				else if ( date.HasValue )
					this.ActivateDay(date.Value, shift, ctrl);
				else if ( weekNumber != null )
				{
					// A week number selects its row's shown days, the first one active, as a day click would.
					this.ActivateDay(weekNumber.FirstVisibleDayInWeek, shift, ctrl);
					this.CalendarInfo.SelectedDateRanges.Add(weekNumber.FirstVisibleDayInWeek, this.GetLastDayInRow(weekNumber.FirstVisibleDayInWeek));
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// A click (without a drag) on an appointment or note that was already selected edits it in place.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			object activity = this.mouseDownActivity;
			this.mouseDownActivity = null;

			if ( activity == null || !this.mouseDownActivityWasSelected || e.Button != MouseButtons.Left || activity is Holiday )
				return;

			if ( Math.Abs(e.X - this.mouseDownPoint.X) < 4 && Math.Abs(e.Y - this.mouseDownPoint.Y) < 4 )
				this.EnterEditMode();
		}

		#endregion // Mouse

		#region Dispose

		/// <summary>Lets go of the scroll bar.</summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && this.scrollBar != null )
				this.scrollBar.Scroll -= new ScrollEventHandler(this.OnScrollBarScroll);

			base.Dispose(disposing);
		}

		#endregion // Dispose
	}
}
