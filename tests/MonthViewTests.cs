/*
 * Drives an UltraMonthViewSingle subclass, hosted on a shown form, with fixed appointments, a
 * holiday, a note and a crowded day, under the en-US culture. The tests cover the week grid,
 * scrolling, the event manager, keyboard navigation, in-place editing, adding, deleting, clicks,
 * drag and resize, and tooltips. The constructor builds the data and the view, and Dispose closes
 * the form and restores the thread's culture, so each test starts from the same first visible row.
 * Mouse and key input go either through the subclass's wrappers around the protected handlers or
 * straight to the root element. Elements are always read through ElementTree after a fresh layout,
 * and modal windows are closed by a polling timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;
using DayUIElement = Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayUIElement;

namespace UltraWinSchedule.Tests
{
	/// <summary>
	/// The month view through the real control and its element tree: March 2021 (the 1st is a
	/// Monday) in the en-US culture, so the first row starts on Sunday 28 February.
	/// </summary>
	public class MonthViewTests : IDisposable
	{
		#region Fixture

		/// <summary>The month view with its protected input reachable, as a real press or key would arrive.</summary>
		private class MonthView : UltraMonthViewSingle
		{
			/// <summary>
			/// Each wrapper builds the MouseEventArgs a real press would carry and calls the
			/// protected handler directly, with no window message.
			/// </summary>
			public void Down(Point p) { this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
			public void MoveTo(Point p) { this.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0)); }
			public void Up(Point p) { this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
			public void ClickAt(Point p) { this.Down(p); this.Up(p); }
			/// <summary>
			/// MouseButtons.None makes this a hover rather than a drag.
			/// </summary>
			public void Hover(Point p) { this.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)); }
			/// <summary>
			/// Returns e.Handled, so tests can tell whether a key applied in the view's current
			/// state.
			/// </summary>
			public bool Key(Keys keyData)
			{
				KeyEventArgs e = new KeyEventArgs(keyData);
				this.OnKeyDown(e);
				return e.Handled;
			}
		}

		/// <summary>
		/// The month's first day, a Monday; test dates are written as offsets from it, such as
		/// March.AddDays(9).
		/// </summary>
		private static readonly DateTime March = new DateTime(2021, 3, 1);
		/// <summary>
		/// The Sunday before March, where the first row starts with en-US Sunday-first weeks.
		/// </summary>
		private static readonly DateTime FirstShown = new DateTime(2021, 2, 28);
		private readonly CultureInfo oldCulture;
		private readonly Form form;
		private readonly MonthView view;
		private readonly UltraCalendarInfo info;
		private readonly Appointment dentist, conference;
		private readonly Holiday holiday;
		private readonly Note note;

		public MonthViewTests()
		{
			this.oldCulture = Thread.CurrentThread.CurrentCulture;
			// Fixing the culture keeps the Sunday-first week and the English month name in the day
			// text stable on any machine; the old culture is put back in Dispose.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

			this.info = new UltraCalendarInfo();
			this.dentist = this.info.Appointments.Add(March.AddDays(9).AddHours(9), March.AddDays(9).AddHours(10), "Dentist");
			// Spans three days, +14 9:00 to +16 17:00, so it is drawn as one multi-day bar.
			this.conference = this.info.Appointments.Add(March.AddDays(14).AddHours(9), March.AddDays(16).AddHours(17), "Conference");
			this.holiday = this.info.Holidays.Add(March.AddDays(16), March.AddDays(16), "St Patrick");
			this.note = this.info.Notes.Add(March.AddDays(19), "Call mom");
			// Ten half-hour appointments on day +23, from 8:00 to 17:30, more than the day cell
			// can show, so that day gets a more-activity indicator.
			for ( int i = 0; i < 10; i++ )
				this.info.Appointments.Add(March.AddDays(23).AddHours(8 + i), March.AddDays(23).AddHours(8.5 + i), "Meeting " + i);

			this.form = new Form();
			this.form.ClientSize = new Size(760, 620);
			this.view = new MonthView();
			this.view.Bounds = new Rectangle(0, 0, 740, 600);
			this.view.CalendarInfo = this.info;
			// Set to March, yet the first row starts at FirstShown, the Sunday before, as the
			// first week's start.
			this.view.FirstVisibleWeekStart = March;
			this.form.Controls.Add(this.view);
			this.form.Show();
			// Activated so the form is the active window when the tests begin.
			this.form.Activate();
			Application.DoEvents();
		}

		public void Dispose()
		{
			this.form.Dispose();
			Thread.CurrentThread.CurrentCulture = this.oldCulture;
		}

		private ControlUIElementBase Root
		{
			get
			{
				// VerifyChildElements lays the elements out for the current data before input is
				// sent to the root.
				ControlUIElementBase root = this.view.GetControlUIElement();
				root.VerifyChildElements();
				return root;
			}
		}

		private IEnumerable<T> All<T>() where T : UIElement
		{
			return ElementTree.All<T>(this.view.GetControlUIElement());
		}

		private DayUIElement DayElement(DateTime date)
		{
			// Single throws unless exactly one day element has that date, so hidden days or days
			// scrolled out fail here.
			return this.All<DayUIElement>().Single(d => d.Date == date);
		}

		private static Point Center(UIElement element)
		{
			Rectangle r = element.Rect;
			return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
		}

		/// <summary>A point of the day below its number and clear of its activities.</summary>
		private Point EmptyPointOf(DateTime date)
		{
			Rectangle r = this.DayElement(date).Rect;
			// Three pixels above the bottom, centred: the day's text sits at the top and
			// activities below it, so a click here hits only the day.
			return new Point(r.Left + r.Width / 2, r.Bottom - 3);
		}

		private Point AppointmentPoint(Appointment appointment)
		{
			// The centre of the first single-day element of the appointment, for clicks and drags.
			return Center(this.All<SingleDayAppointmentUIElement>().First(e => e.Appointment == appointment));
		}

		/// <summary>Closes the next modal window (dialog or message box) the test opens, keeping its type name.</summary>
		private static System.Windows.Forms.Timer CloseNextModal(List<string> opened, string buttonText)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			// Polls every 200 ms; the modal loop of the key handler keeps the UI thread pumping,
			// so Tick runs while the key call is blocked.
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// FirstOrDefault takes the first modal form in the open-forms list.
				Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if ( modal == null )
					return;

				timer.Stop();
				opened.Add(modal.GetType().Name);
				// Button texts are compared with '&' removed, so a mnemonic such as "&No" matches
				// "No"; a null buttonText always closes the window instead.
				Button button = buttonText == null ? null : AllControls(modal).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == buttonText);
				if ( button != null )
					button.PerformClick();
				else
					modal.Close();
			};
			timer.Start();
			// The caller disposes the timer with using, which stops it if no modal opened.
			return timer;
		}

		private static IEnumerable<Control> AllControls(Control control)
		{
			// Depth first, parents before their children, so nested buttons are found too.
			foreach ( Control child in control.Controls )
			{
				yield return child;
				foreach ( Control inner in AllControls(child) )
					yield return inner;
			}
		}

		#endregion // Fixture

		#region M1 display

		[Fact]
		public void ShowsTheWeeksOfTheMonthWithHeadersWeekNumbersAndDayNumbers()
		{
			List<WeekUIElement> weeks = this.All<WeekUIElement>().ToList();
			// Six rows of seven days.
			Assert.Equal(6, weeks.Count);
			Assert.Equal(FirstShown, weeks[0].FirstVisibleDayInWeek);
			Assert.All(weeks, w => Assert.Equal(7, w.ChildElements.OfType<DayUIElement>().Count()));
			Assert.Equal(7, this.All<DayOfWeekHeaderUIElement>().Count());
			// One week number per row.
			Assert.Equal(6, this.All<WeekNumberUIElement>().Count());

			// The first day shown of a month has the month's name, the others their number.
			Assert.Equal("5", ( (TextUIElement)this.DayElement(March.AddDays(4)).GetDescendant(typeof(TextUIElement)) ).Text);
			Assert.Equal("March 1", ( (TextUIElement)this.DayElement(March).GetDescendant(typeof(TextUIElement)) ).Text);
		}

		[Fact]
		public void AHiddenDayOfTheWeekLeavesTheGridAndADisabledOneIsGreyAndTakesNoClick()
		{
			// Wednesday is hidden and Tuesday disabled; the next reads of the element tree see the
			// new layout.
			this.info.DaysOfWeek[DayOfWeekEnum.Wednesday].Visible = false;
			this.info.DaysOfWeek[DayOfWeekEnum.Tuesday].Enabled = false;

			// The hidden Wednesday loses its header, leaving six.
			Assert.Equal(6, this.All<DayOfWeekHeaderUIElement>().Count());
			Assert.DoesNotContain(this.All<DayUIElement>(), d => d.Date.DayOfWeek == System.DayOfWeek.Wednesday);
			DayUIElement tuesday = this.DayElement(March.AddDays(1));
			Assert.False(tuesday.Enabled);
			// The darkest pixel of Tuesday's number is no darker than the system grey text colour,
			// with a 0.01 tolerance.
			Assert.True(this.Darkest(tuesday.GetDescendant(typeof(TextUIElement)).Rect) >= SystemColors.GrayText.GetBrightness() - 0.01f);

			// The click lands on the disabled day but selects nothing.
			this.view.ClickAt(this.EmptyPointOf(March.AddDays(1)));
			Assert.False(this.view.IsDaySelected(March.AddDays(1)));
		}

		[Fact]
		public void ASelectedSingleDayAppointmentDrawsItsTimeAndSubjectInTheSelectedTextColour()
		{
			this.dentist.Selected = true;
			SingleDayAppointmentUIElement element = this.All<SingleDayAppointmentUIElement>().Single(e => e.Appointment == this.dentist);

			// No pixel of either text is darker than the selection's back colour: no black text on it.
			List<TextUIElement> texts = ElementTree.Descendants(element).OfType<TextUIElement>().ToList();
			// Two texts in the appointment's element, each checked for a pixel darker than the
			// selection colour.
			Assert.Equal(2, texts.Count);
			Assert.All(texts, t => Assert.True(this.Darkest(t.Rect) >= SystemColors.Highlight.GetBrightness() - 0.01f, t.Text));
		}

		/// <summary>The brightness (0 black, 1 white) of the darkest pixel the view draws in the rectangle.</summary>
		private float Darkest(Rectangle r)
		{
			// Renders the whole view into a bitmap through its root element, the same drawing the
			// screen gets, so pixels can be read back.
			using ( Bitmap bitmap = new Bitmap(this.view.Width, this.view.Height) )
			{
				using ( Graphics g = Graphics.FromImage(bitmap) )
					this.view.GetControlUIElement().Draw(g, this.view.ClientRectangle);

				// Starts at white; an empty rectangle returns 1.
				float darkest = 1;
				for ( int x = r.Left; x < r.Right; x++ )
					for ( int y = r.Top; y < r.Bottom; y++ )
						darkest = Math.Min(darkest, bitmap.GetPixel(x, y).GetBrightness());

				return darkest;
			}
		}

		[Fact]
		public void ShowsAppointmentsBarsHolidaysNotesAndTheMoreActivityIndicator()
		{
			SingleDayAppointmentUIElement dentistElement = this.All<SingleDayAppointmentUIElement>().Single(e => e.Appointment == this.dentist);
			Assert.Contains("Dentist", ElementTree.Descendants(dentistElement).OfType<TextUIElement>().Select(t => t.Text));
			// The dentist element lies wholly inside day +9.
			Assert.True(this.DayElement(March.AddDays(9)).Rect.Contains(dentistElement.Rect));

			// The three-day appointment is one bar across its days, not an element per day.
			MultiDayAppointmentUIElement bar = this.All<MultiDayAppointmentUIElement>().Single();
			Assert.Same(this.conference, bar.Appointment);
			// The bar spans days +14 to +16, so it is wider than two day cells.
			Assert.True(bar.Rect.Width > 2 * this.DayElement(March.AddDays(14)).Rect.Width);
			Assert.Contains("Conference", ElementTree.Descendants(bar).OfType<TextUIElement>().Single().Text);

			Assert.Same(this.holiday, this.All<SingleDayHolidayUIElement>().Single().Holiday);
			Assert.Same(this.note, this.All<NoteUIElement>().Single().Note);

			MoreActivityIndicatorUIElement more = this.All<MoreActivityIndicatorUIElement>().Single();
			// The indicator belongs to day +23, the one with ten appointments.
			Assert.Equal(March.AddDays(23), more.Date);
			Assert.True(this.DayElement(March.AddDays(23)).Rect.Contains(more.Rect));
		}

		[Fact]
		public void AMultiDayHolidayIsABarAndAChangeToTheDataRedrawsTheDays()
		{
			// Covers +1 to +3, several days, so it is drawn as a multi-day holiday bar.
			Holiday spring = this.info.Holidays.Add(March.AddDays(1), March.AddDays(3), "Spring break");
			Assert.Same(spring, this.All<MultiDayHolidayUIElement>().Single().Holiday);

			this.info.Appointments.Remove(this.dentist);
			// Removing an appointment is reflected at the next layout without any other call.
			Assert.DoesNotContain(this.All<SingleDayAppointmentUIElement>(), e => e.Appointment == this.dentist);
		}

		[Fact]
		public void ACompressedWeekendSharesTheLastColumnAndRowsStartOnMonday()
		{
			// Saturday and Sunday share one column, so six headers remain and rows start on
			// Monday.
			this.view.WeekendDisplayStyle = WeekendDisplayStyleEnum.Compressed;

			Assert.Equal(6, this.All<DayOfWeekHeaderUIElement>().Count());
			Assert.Equal(March, this.All<WeekUIElement>().First().FirstVisibleDayInWeek);
			Rectangle saturday = this.DayElement(March.AddDays(5)).Rect;
			Rectangle sunday = this.DayElement(March.AddDays(6)).Rect;
			Assert.Equal(saturday.Left, sunday.Left);
			// Saturday sits on top of Sunday in the same column: same left edge, Sunday starting
			// where Saturday ends.
			Assert.Equal(saturday.Bottom, sunday.Top);

			// The compressed Sunday ends its row: End from Monday goes to it, Home back from it.
			this.view.ClickAt(this.EmptyPointOf(March.AddDays(7)));
			// From Monday +7, End goes to the compressed Sunday +13 at the row's end.
			this.view.Key(Keys.End);
			Assert.Equal(March.AddDays(13), this.view.ActiveDate);
			this.view.Key(Keys.Home);
			Assert.Equal(March.AddDays(7), this.view.ActiveDate);

			// Bars from Sunday into the next row that the half-height Sunday cannot hold become
			// its more-activity indicator, not a second bar over the last one that fits.
			for ( int i = 0; i < 6; i++ )
				this.info.Appointments.Add(March.AddDays(6).AddHours(9), March.AddDays(7).AddHours(9), "Trip " + i);
			List<Rectangle> bars = this.All<MultiDayAppointmentUIElement>().Select(b => b.Rect).Where(r => sunday.Contains(r)).ToList();
			Assert.NotEmpty(bars);
			// Among bars lying in Sunday's cell, no two share a top edge, so none is drawn over
			// another.
			Assert.Equal(bars.Count, bars.Select(r => r.Top).Distinct().Count());
			Assert.Contains(this.All<MoreActivityIndicatorUIElement>(), m => m.Date == March.AddDays(6));
		}

		#endregion // M1 display

		#region M2 scroll

		[Fact]
		public void TheWheelTheScrollBarAndTheLargeChangeActionsMoveTheWeeks()
		{
			List<string> events = new List<string>();
			this.view.BeforeScroll += delegate(object s, BeforeScrollEventArgs e) { events.Add("Before " + e.ScrollAction); };
			this.view.AfterScroll += delegate(object s, AfterScrollEventArgs e) { events.Add("After " + e.ScrollAction); };

			// A -120 delta is one notch down and moves the grid one week later, reported as
			// SmallDecrement as asserted.
			this.Root.ProcessMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 100, 100, -120));
			Assert.Equal(FirstShown.AddDays(7), this.view.GetFirstVisibleDayAsDateTime());
			Assert.Equal(new[] { "Before SmallDecrement", "After SmallDecrement" }, events);

			this.Root.ProcessMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
			Assert.Equal(FirstShown, this.view.GetFirstVisibleDayAsDateTime());

			// A click on the scroll bar's lower arrow scrolls a week down.
			Rectangle bar = this.All<ScrollBarUIElement>().Single().Rect;
			// scrollBar is the view's own scroll bar field; its value rises by one per week
			// scrolled.
			int value = this.view.scrollBar.Value;
			Point arrow = new Point(bar.Left + bar.Width / 2, bar.Bottom - 3);
			this.Root.ProcessMouseDown(new MouseEventArgs(MouseButtons.Left, 1, arrow.X, arrow.Y, 0));
			this.Root.ProcessMouseUp(new MouseEventArgs(MouseButtons.Left, 1, arrow.X, arrow.Y, 0));
			Assert.Equal(value + 1, this.view.scrollBar.Value);
			Assert.Equal(FirstShown.AddDays(7), this.view.GetFirstVisibleDayAsDateTime());

			this.view.PerformKeyAction(UltraMonthViewSingleAction.ScrollDownByLargeChange, false, false);
			// A large change moves six weeks, the rows shown: 7 + 7 × 6 days from FirstShown.
			Assert.Equal(FirstShown.AddDays(7 + 7 * 6), this.view.GetFirstVisibleDayAsDateTime());
			this.view.PerformKeyAction(UltraMonthViewSingleAction.ScrollUpByLargeChange, false, false);
			Assert.Equal(FirstShown.AddDays(7), this.view.GetFirstVisibleDayAsDateTime());
			// After the large change up, the first row starts at FirstShown + 7.
			Assert.Equal(new DateTime(2021, 3, 7), this.All<WeekUIElement>().First().FirstVisibleDayInWeek);
		}

		[Fact]
		public void CancelInBeforeScrollKeepsTheWeeks()
		{
			bool after = false;
			// Both the wheel and the large-change key action go through BeforeScroll, so both are
			// cancelled.
			this.view.BeforeScroll += delegate(object s, BeforeScrollEventArgs e) { e.Cancel = true; };
			this.view.AfterScroll += delegate { after = true; };

			this.Root.ProcessMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 100, 100, -120));
			this.view.PerformKeyAction(UltraMonthViewSingleAction.ScrollDownByLargeChange, false, false);

			Assert.Equal(FirstShown, this.view.GetFirstVisibleDayAsDateTime());
			Assert.False(after);
		}

		[Fact]
		public void TheScrollBarReportsItsScrollsAsTheWheelDoes()
		{
			List<string> actions = new List<string>();
			this.view.AfterScroll += delegate(object s, AfterScrollEventArgs e) { actions.Add(e.ScrollAction.ToString()); };

			// The lower arrow, the track above it and the upper arrow.
			Rectangle bar = this.All<ScrollBarUIElement>().Single().Rect;
			// The lower arrow, a point in the track 30 pixels above the bottom, and the upper
			// arrow, in that order.
			foreach ( int y in new[] { bar.Bottom - 3, bar.Bottom - 30, bar.Top + 3 } )
			{
				this.Root.ProcessMouseDown(new MouseEventArgs(MouseButtons.Left, 1, bar.Left + bar.Width / 2, y, 0));
				this.Root.ProcessMouseUp(new MouseEventArgs(MouseButtons.Left, 1, bar.Left + bar.Width / 2, y, 0));
			}

			Assert.Equal(new[] { "SmallDecrement", "LargeDecrement", "SmallIncrement" }, actions);
		}

		#endregion // M2 scroll

		#region M10 event manager

		[Fact]
		public void ADisabledEventOrGroupDoesNotFire()
		{
			List<string> events = new List<string>();
			this.view.BeforeScroll += delegate
			{
				events.Add("Before");
				// While its handler runs, the manager reports BeforeScroll as in progress.
				Assert.True(this.view.Events.InProgress(UltraMonthViewSingleEventIds.BeforeScroll));
			};
			this.view.AfterScroll += delegate { events.Add("After"); };
			// Scrolls one week down on each call, whether or not events fire.
			Action scroll = delegate { this.view.ScrollControl(1, true, ScrollEventType.SmallDecrement, true); };
			UltraMonthViewSingleEventManager manager = this.view.Events;

			// Turning off one event leaves AfterScroll firing.
			manager.SetEnabled(UltraMonthViewSingleEventIds.BeforeScroll, false);
			Assert.False(manager.CanFireEvent(UltraMonthViewSingleEventIds.BeforeScroll));
			scroll();
			Assert.Equal(new[] { "After" }, events);

			manager.SetEnabled(UltraMonthViewSingleEventIds.BeforeScroll, true);
			// Re-enables BeforeScroll and turns off the whole group of after-events instead.
			manager.SetEnabled(UltraMonthViewSingleEventGroups.AfterEvents, false);
			Assert.False(manager.IsEnabled(UltraMonthViewSingleEventGroups.AfterEvents));
			Assert.True(manager.IsEnabled(UltraMonthViewSingleEventGroups.BeforeEvents));
			// AfterNoteEdit is in the after group, so it reads as disabled while the group is off.
			Assert.False(manager.IsEnabled(UltraMonthViewSingleEventIds.AfterNoteEdit));
			scroll();
			Assert.Equal(new[] { "After", "Before" }, events);

			manager.SetEnabled(UltraMonthViewSingleEventGroups.AfterEvents, true);
			// With all events off, neither handler runs, so the list stays at two entries.
			manager.SetEnabled(UltraMonthViewSingleEventGroups.AllEvents, false);
			scroll();
			Assert.Equal(2, events.Count);
			// No longer in progress once the scroll has finished without raising it.
			Assert.False(manager.InProgress(UltraMonthViewSingleEventIds.BeforeScroll));

			// The view still scrolled each time.
			Assert.Equal(FirstShown.AddDays(21), this.view.GetFirstVisibleDayAsDateTime());
		}

		#endregion // M10 event manager

		#region M3 keys

		[Fact]
		public void ArrowHomeEndAndSpaceMoveAndSelectTheActiveDayInTheirStates()
		{
			// No active day yet: the day keys do nothing.
			Assert.False(this.view.Key(Keys.Right));

			// Day +10 becomes both the active and the only selected day.
			this.view.ClickAt(this.EmptyPointOf(March.AddDays(10)));
			Assert.Equal(March.AddDays(10), this.view.ActiveDate);
			Assert.True(this.view.IsDaySelected(March.AddDays(10)));

			// Right moves the active day to +11 and the selection with it.
			Assert.True(this.view.Key(Keys.Right));
			Assert.Equal(March.AddDays(11), this.view.ActiveDate);
			Assert.False(this.view.IsDaySelected(March.AddDays(10)));
			// Down moves a week: +11 + 7 is +18; Left then Up returns to +10.
			this.view.Key(Keys.Down);
			Assert.Equal(March.AddDays(18), this.view.ActiveDate);
			this.view.Key(Keys.Left);
			this.view.Key(Keys.Up);
			Assert.Equal(March.AddDays(10), this.view.ActiveDate);

			this.view.Key(Keys.End);
			// Rows run Sunday to Saturday, so End from Thursday +10 reaches Saturday +12 and Home
			// reaches Sunday +6.
			Assert.Equal(March.AddDays(12), this.view.ActiveDate);
			this.view.Key(Keys.Home);
			Assert.Equal(March.AddDays(6), this.view.ActiveDate);
			Assert.True(( this.view.CurrentState & UltraMonthViewSingleState.DayFirstInWeek ) != 0);
			// Home on the first day of the week is not handled.
			Assert.False(this.view.Key(Keys.Home));

			// Shift extends from the pivot day; Ctrl+Space toggles the active day.
			this.view.Key(Keys.Right | Keys.Shift);
			// The pivot stays at +6, so Shift+Right selects +6 and +7.
			Assert.True(this.view.IsDaySelected(March.AddDays(6)) && this.view.IsDaySelected(March.AddDays(7)));
			// Ctrl+Space toggles only the active day, +7, and leaves +6 selected.
			this.view.Key(Keys.Space | Keys.Control);
			Assert.False(this.view.IsDaySelected(March.AddDays(7)));
			Assert.True(this.view.IsDaySelected(March.AddDays(6)));
			this.view.Key(Keys.Space | Keys.Control);
			Assert.True(this.view.IsDaySelected(March.AddDays(7)));

			// Going past the last visible week scrolls it into view.
			for ( int i = 0; i < 6; i++ )
				this.view.Key(Keys.Down);
			Assert.Equal(March.AddDays(49), this.view.ActiveDate);
			Assert.Equal(FirstShown.AddDays(14), this.view.GetFirstVisibleDayAsDateTime());
		}

		[Fact]
		public void TabAndShiftTabSelectTheActiveDaysActivitiesInTurn()
		{
			// Adds a timed lunch on day +16, which already has the holiday and the conference's
			// last day.
			Appointment lunch = this.info.Appointments.Add(March.AddDays(16).AddHours(12), March.AddDays(16).AddHours(13), "Lunch");
			this.view.ClickAt(this.EmptyPointOf(March.AddDays(16)));

			// Tab walks the day's activities in the order holiday, conference, lunch, selecting
			// one at a time; Shift+Tab goes back.
			this.view.Key(Keys.Tab);
			Assert.True(this.holiday.Selected);
			this.view.Key(Keys.Tab);
			Assert.True(this.conference.Selected);
			Assert.False(this.holiday.Selected);
			this.view.Key(Keys.Tab);
			Assert.True(lunch.Selected);
			this.view.Key(Keys.Tab | Keys.Shift);
			Assert.True(this.conference.Selected);
			// Only the conference stays selected.
			Assert.Same(this.conference, this.info.SelectedAppointments[0]);
			Assert.Equal(new[] { this.conference }, this.info.SelectedAppointments.SelectedAppointmentsArray);
			// The pivot is now an activity, not a day.
			Assert.True(( this.view.CurrentState & UltraMonthViewSingleState.PivotItemIsActivity ) != 0);
		}

		#endregion // M3 keys

		#region M4 in-place editing

		[Fact]
		public void F2EditsTheSelectedAppointmentEnterSavesAndEscapeCancels()
		{
			string oldValue = null;
			this.view.AfterAppointmentEdit += delegate(object s, AfterAppointmentEditEventArgs e) { oldValue = e.OldValue; };

			this.view.ClickAt(this.AppointmentPoint(this.dentist));
			Assert.True(this.dentist.Selected);
			// F2 on the selected appointment is handled and opens the editor with its subject.
			Assert.True(this.view.Key(Keys.F2));
			Assert.True(this.view.IsInEditMode);
			TextBox editor = this.view.Editor;
			Assert.Equal("Dentist", editor.Text);
			// The editor text box is added as a child of the view.
			Assert.True(this.view.Contains(editor));

			editor.Text = "Dentist (Dr Who)";
			// Return saves and ends the edit; the after-event carries the subject from before the
			// edit.
			Assert.True(this.view.Key(Keys.Return));
			Assert.False(this.view.IsInEditMode);
			Assert.Equal("Dentist (Dr Who)", this.dentist.Subject);
			Assert.Equal("Dentist", oldValue);

			this.view.Key(Keys.F2);
			this.view.Editor.Text = "Something else";
			// Escape discards the typed text.
			this.view.Key(Keys.Escape);
			Assert.Equal("Dentist (Dr Who)", this.dentist.Subject);

			// A click on the selected appointment edits it as well.
			this.view.ClickAt(this.AppointmentPoint(this.dentist));
			Assert.True(this.view.IsInEditMode);
			this.view.Key(Keys.Escape);
		}

		[Fact]
		public void BeforeEditCancelsAndNotesAreEditedLikeAppointments()
		{
			// Cancelling the before-event keeps F2 from starting an edit.
			this.view.BeforeAppointmentEdit += delegate(object s, BeforeAppointmentEditEventArgs e) { e.Cancel = true; };
			this.view.ClickAt(this.AppointmentPoint(this.dentist));
			this.view.Key(Keys.F2);
			Assert.False(this.view.IsInEditMode);

			Note edited = null;
			string oldValue = null;
			this.view.BeforeNoteEdit += delegate(object s, BeforeNoteEditEventArgs e) { edited = e.Note; };
			this.view.AfterNoteEdit += delegate(object s, AfterNoteEditEventArgs e) { oldValue = e.OldValue; };
			// Selecting the note and pressing F2 edits its description the same way, with the note
			// and its old text passed to the events.
			this.view.ClickAt(Center(this.All<NoteUIElement>().Single()));
			this.view.Key(Keys.F2);
			Assert.Same(this.note, edited);
			this.view.Editor.Text = "Call dad";
			this.view.Key(Keys.Return);
			Assert.Equal("Call dad", this.note.Description);
			Assert.Equal("Call mom", oldValue);
		}

		#endregion // M4 in-place editing

		#region M5 adding and the dialog

		[Fact]
		public void ReturnOnADayWithNothingSelectedAddsAnAppointmentAndEditsIt()
		{
			// A click on an empty point of day +2 leaves no activity selected.
			this.view.ClickAt(this.EmptyPointOf(March.AddDays(2)));
			Assert.True(( this.view.CurrentState & UltraMonthViewSingleState.NoSelectedActivities ) != 0);
			int count = this.info.Appointments.Count;

			// Return then adds an appointment at the start of day +2, selects it and opens the
			// editor on it.
			Assert.True(this.view.Key(Keys.Return));
			Assert.Equal(count + 1, this.info.Appointments.Count);
			Appointment added = this.info.Appointments[count];
			Assert.Equal(March.AddDays(2), added.StartDateTime);
			Assert.True(added.Selected);
			Assert.True(this.view.IsInEditMode);

			this.view.Editor.Text = "Haircut";
			this.view.Key(Keys.Return);
			Assert.Equal("Haircut", added.Subject);
			// Saving the subject adds no second appointment.
			Assert.Equal(count + 1, this.info.Appointments.Count);
		}

		[Fact]
		public void ReturnOnASelectedAppointmentOpensTheDialogOnlyWhenTheAutomaticDialogIsOn()
		{
			List<string> opened = new List<string>();
			this.view.ClickAt(this.AppointmentPoint(this.dentist));

			this.view.AutoAppointmentDialog = false;
			// With the automatic dialog off, Return on a selected appointment is not handled.
			Assert.False(this.view.Key(Keys.Return));

			this.view.AutoAppointmentDialog = true;
			// With it on, the key call blocks in a modal window until the timer closes it without
			// a button, and is then reported handled.
			using ( CloseNextModal(opened, null) )
				Assert.True(this.view.Key(Keys.Return));

			Assert.Single(opened);
			Assert.False(this.view.IsInEditMode);
		}

		#endregion // M5 adding and the dialog

		#region M6 deleting

		[Fact]
		public void DeleteRemovesTheSelectedActivitiesUnlessCancelledOrRefused()
		{
			bool cancel = true;
			this.view.BeforeActivitiesDeleted += delegate(object s, BeforeActivitiesDeletedEventArgs e)
			{
				e.Cancel = cancel;
				// The prompt is turned off so Delete acts without a message box.
				e.DisplayPromptMsg = false;
			};

			this.view.ClickAt(this.AppointmentPoint(this.dentist));
			// The key is handled even though the handler cancels, and the appointment stays.
			Assert.True(this.view.Key(Keys.Delete));
			Assert.True(this.info.Appointments.IndexOf(this.dentist) >= 0);

			cancel = false;
			this.view.Key(Keys.Delete);
			Assert.True(this.info.Appointments.IndexOf(this.dentist) < 0);

			// With a day as the pivot, Delete does nothing.
			this.view.ClickAt(this.EmptyPointOf(March.AddDays(2)));
			// With a day as the pivot, the key is not handled.
			Assert.False(this.view.Key(Keys.Delete));
		}

		[Fact]
		public void ThePromptAsksFirstAndNoKeepsTheActivities()
		{
			List<string> opened = new List<string>();
			// The note is selected; with the prompt on, Delete shows a modal message box first.
			this.view.ClickAt(Center(this.All<NoteUIElement>().Single()));

			using ( CloseNextModal(opened, "No") )
				this.view.Key(Keys.Delete);
			Assert.Single(opened);
			// Answering No keeps the note.
			Assert.Same(this.note, this.info.Notes[0]);

			using ( CloseNextModal(opened, "Yes") )
				this.view.Key(Keys.Delete);
			// Answering Yes removes it, leaving no notes.
			Assert.Empty(this.info.Notes.Cast<Note>());
		}

		#endregion // M6 deleting

		#region M7 clicks

		[Fact]
		public void HeaderAndMoreActivityIndicatorClicksRaiseTheirEvents()
		{
			DayOfWeekHeaderClickedEventArgs header = null;
			MoreActivityIndicatorClickedEventArgs more = null;
			this.view.DayOfWeekHeaderClicked += delegate(object s, DayOfWeekHeaderClickedEventArgs e) { header = e; };
			this.view.MoreActivityIndicatorClicked += delegate(object s, MoreActivityIndicatorClickedEventArgs e) { more = e; };

			// With Sunday-first headers, index 2 is Tuesday.
			Point p = Center(this.All<DayOfWeekHeaderUIElement>().ElementAt(2));
			this.Root.ProcessMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			this.Root.ProcessMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			Assert.Equal(DayOfWeekEnum.Tuesday, header.DayOfWeek.DayOfTheWeek);

			p = Center(this.All<MoreActivityIndicatorUIElement>().Single());
			this.Root.ProcessMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			this.Root.ProcessMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			// The indicator click reports the crowded day +23.
			Assert.Equal(March.AddDays(23), more.Day.Date);
		}

		[Fact]
		public void AWeekNumberClickSelectsTheShownDaysOfItsRow()
		{
			// In compressed mode rows run Monday to Sunday, so row 1 covers +7 to +13.
			this.view.WeekendDisplayStyle = WeekendDisplayStyleEnum.Compressed;
			this.view.ClickAt(Center(this.All<WeekNumberUIElement>().ElementAt(1)));

			Assert.Equal(March.AddDays(7), this.view.ActiveDate);
			// Clicking the row's week number selects all seven of its days, including the
			// compressed Sunday +13, and makes Monday +7 active.
			Assert.True(Enumerable.Range(7, 7).All(i => this.view.IsDaySelected(March.AddDays(i))));
			Assert.False(this.view.IsDaySelected(March.AddDays(6)) || this.view.IsDaySelected(March.AddDays(14)));
		}

		#endregion // M7 clicks

		#region M8 drag and resize

		[Fact]
		public void DraggingAnAppointmentMovesItAndDraggingAnEdgeResizesIt()
		{
			this.view.Down(this.AppointmentPoint(this.dentist));
			// Pressing on an appointment starts an activity drag at once.
			Assert.True(this.view.isDraggingActivity);
			this.view.MoveTo(this.EmptyPointOf(March.AddDays(11)));
			this.view.Up(this.EmptyPointOf(March.AddDays(11)));
			Assert.False(this.view.isDraggingActivity);
			// Dropped on day +11, it keeps its times of day: 9:00 to 10:00 that day.
			Assert.Equal(March.AddDays(11).AddHours(9), this.dentist.StartDateTime);
			Assert.Equal(March.AddDays(11).AddHours(10), this.dentist.EndDateTime);

			// The conference bar's right edge dragged to Friday the 19th.
			Rectangle bar = this.All<MultiDayAppointmentUIElement>().Single().Rect;
			// Two pixels inside the right edge grabs the resize handle, not the bar body.
			Point edge = new Point(bar.Right - 2, bar.Top + bar.Height / 2);
			this.view.Down(edge);
			this.view.MoveTo(this.EmptyPointOf(March.AddDays(18)));
			this.view.Up(this.EmptyPointOf(March.AddDays(18)));
			Assert.Equal(March.AddDays(14).AddHours(9), this.conference.StartDateTime);
			// The start stays, and the end moves to day +18 at its old time of day, 17:00.
			Assert.Equal(March.AddDays(18).AddHours(17), this.conference.EndDateTime);
			Assert.True(this.All<MultiDayAppointmentUIElement>().Single().Rect.Width > bar.Width);

			// A one-day all-day appointment's right edge dragged to Thursday the 4th: it ends with that day.
			Appointment offsite = this.info.Appointments.Add(March.AddDays(1), March.AddDays(2), "Offsite");
			// All-day over day +1, so its end is the next midnight, +2.
			offsite.AllDayEvent = true;
			Rectangle single = this.All<SingleDayAppointmentUIElement>().Single(e => e.Appointment == offsite).Rect;
			this.view.Down(new Point(single.Right - 2, single.Top + single.Height / 2));
			this.view.MoveTo(this.EmptyPointOf(March.AddDays(3)));
			this.view.Up(this.EmptyPointOf(March.AddDays(3)));
			Assert.Equal(March.AddDays(1), offsite.StartDateTime);
			// Dragging the right edge onto day +3 makes the end the midnight after that day, +4.
			Assert.Equal(March.AddDays(4), offsite.EndDateTime);
		}

		#endregion // M8 drag and resize

		#region M9 tooltips

		[Fact]
		public void TooltipsShowOverAppointmentsAndNotesUnlessTurnedOff()
		{
			// The tooltips wait for their form to be the active one, which never happens on a
			// display without a window manager: the view is taken off the form for this test.
			this.form.Controls.Remove(this.view);
			// CreateControl gives the view its handle without a parent.
			this.view.CreateControl();

			// The subject element inside the dentist's element, so the hover lands on the
			// appointment's text.
			Point subject = Center(this.All<SingleDayAppointmentSubjectUIElement>().First(e => e.Parent == this.All<SingleDayAppointmentUIElement>().First(a => a.Appointment == this.dentist)));
			this.view.Hover(subject);
			// The text equals the shared static tooltip text for the appointment.
			Assert.Equal(UltraScheduleControlBase.GetAppointmentToolTipText(this.dentist), this.view.toolTip.ToolTipText);
			Assert.Contains("Dentist", this.view.toolTip.ToolTipText);

			this.view.Hover(Center(this.All<NoteUIElement>().Single()));
			// A note's tooltip shows its description.
			Assert.Equal("Call mom", this.view.toolTip.ToolTipText);

			this.view.ShouldDisplayAppointmentTooltips = false;
			this.view.Hover(subject);
			// With appointment tooltips off, hovering the appointment leaves the previous note
			// text unchanged.
			Assert.Equal("Call mom", this.view.toolTip.ToolTipText);
		}

		#endregion // M9 tooltips
	}
}
