/*
 * Draws one date cell of the week view and lays out its contents: a day-number header first, then
 * holidays, appointments and notes stacked from the top in that order. The remaining room is
 * tracked in activityArea, which starts at zero and is computed from the header on first use. Each
 * placed activity shrinks it from the top by the activity's height plus the inter-activity
 * padding. When an activity does not fit, MoreActivityIndicatorVisible is set, and after layout a
 * single indicator for this date is added to the parent. The header's date label picks the longest
 * format that fits the cell width, and which border sides are drawn depends on the cell's row and
 * column in the parent WeekAreaUIElement.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;

#endregion Using Directives

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	/// <summary>
	/// UIElement representing a [Day] UIElement in the UltraWeekView.
	/// </summary>
	public class DayUIElement : UIElement
	{
		/// <summary>
		/// Creates a new DayUIElement.
		/// </summary>
		/// <param name="parent">Parent UIElement.</param>
        /// <param name="date">Corresponding date for this DayUIElement.</param>
        /// <param name="row">The row for this DayUIElement.</param>
        /// <param name="col">The column for this DayUIElement.</param>
        /// <param name="position">The SizeAndPositon of this element.</param>
        public DayUIElement(UIElement parent, DateTime date, int row, int col, DaySizeAndPositionInfo position) : base( parent )
		{
			// The control is cast directly, so this element must live under an UltraWeekView. The
			// two padding constants are read only here, not in ReInitializeElement, and every
			// activity laid out later uses them.
			UltraWeekView uwv = (UltraWeekView)Control;
            this.date = date;            
           this.row = row;
           this.col = col;
           this.position = position;

            this.defaultPadding = uwv.GetDefaultPaddingConst();
            this.interActivityPadding = uwv.GetInterActivityPaddingConst();

            // The constructor only ever clears Enabled; a date the calendar allows keeps the base
            // element's default.
            if (!uwv.CalendarInfo.IsDateEnabled( this.Date ))
				this.Enabled = false;

        }
        
        #region Internal ReInitializeElement

        /// <summary>
        /// Reinitializes the DayUIElement when it is re-used.
        /// </summary>
        /// <param name="date">The date to reinitialize for.</param>
        /// <param name="row">The new row.</param>
        /// <param name="col">The new column.</param>
        /// <param name="position">The new position.</param>
        internal void ReInitializeElement (DateTime date, int row, int col, DaySizeAndPositionInfo position )
		{
            // The cached Day is dropped only when the date really changes, so the Day getter
            // fetches the right one on its next read. A reused element for the same date keeps its
            // Day.
            if (null != this.day && this.date != date)
                this.day = null;

            this.date = date;
            this.row = row;
            this.col = col;
            this.position = position;

            UltraWeekView uwv = (UltraWeekView)Control;

            // Unlike the constructor, Enabled is set both ways, because a reused element may have
            // been disabled for the date it showed before.
            if (!uwv.CalendarInfo.IsDateEnabled( this.Date ))
                this.Enabled = false;
            else
                this.Enabled = true;

            // A zero rectangle marks ActivityArea as not yet computed so its getter rebuilds it.
            // The overflow flag is also cleared here, so a previous date's overflow does not
            // produce an indicator for the new date.
            this.activityArea = new Rectangle( 0, 0, 0, 0 );
            this.moreActivityIndicatorVisible = false;
		}

        #endregion Internal ReInitializeElement

        #region Date

        /// <summary>
        /// Represents the date of this DayUIElement.
        /// </summary>
        public DateTime Date
		{
			get { return this.date; }
		}

        #endregion Date

        #region Day

        /// <summary>
        /// The Day known by the CalendarInfo that corresponds with Date. If the Calendar does not know about a specific date, but the user 
        /// gets the Day, the CalendarInfo will create one. If, after the CalendarInfo makes a day for the user, the user sets the date to a Day 
        /// the Calendar already knows about, then the created Day will be garbage collected.
        /// </summary>
        public Day Day
        {
            get
            {
                // The Day is fetched with the create flag set to true and then cached, so reading
                // this property may make the CalendarInfo create a Day. PositionChildElements
                // passes false instead, so it never creates one.
                if (null == this.day)
                    this.day = ((UltraWeekView)Control).CalendarInfo.GetDay( this.date, true );

                return this.day;
            }
        }

        #endregion Day

        #region GetContext

        /// <summary>
        /// Returns the context associated with the specified type.
        /// </summary>
        /// <param name="type">The type of object to retrieve.</param>
        /// <param name="checkParentElements">Determines whether Elements higher up in the hierarchy should be checked for the specified context.</param>
        /// <returns>Returns the context associated with the specified type.</returns>
        public override object GetContext(System.Type type, bool checkParentElements)
        {
            // Only a request for Day is answered here. Any other type goes to the parent's
            // single-argument GetContext, but only when checkParentElements is true; otherwise the
            // result is null.
            if (type == typeof(Day))
                return this.Day;
            
            if (checkParentElements && null != this.Parent)
                return this.Parent.GetContext(type);

            return null;
        }

        #endregion GetContext

        #region ContinueDescendantSearch

        /// <summary>
        /// This method is used to determine if we should enumerate into the corresponding UIElement's children to continue the search and wire any resolved object into the contexts array.
        /// </summary>
        /// <param name="type">The type of context to search for.</param>
        /// <param name="contexts">An array of context objects with which the element will be wired up to.</param>
        /// <returns>A boolean to indicate if we should enumerate into the corresponding UIElement's children.</returns>
        protected override bool ContinueDescendantSearch(Type type, object[] contexts)
        {
            // With no contexts to match, the search always goes on into the children.
            if (contexts == null)
                return true;

            // Only the first DateTime or Day in the array decides the result; entries of other
            // types are skipped. A DateTime matches on its date part alone, so a context holding
            // 14:30 on this cell's date still matches this cell.
            for (int i = 0; i < contexts.Length; i++)
            {
                if (contexts[i] is DateTime)
                {
                    return this.date.Date == ((DateTime)contexts[i]).Date;
                }
                else if (contexts[i] is Day)
                {
                    // When a Day is already cached, it is compared by reference. Otherwise the
                    // dates are compared, so the check never forces a Day to be created.
                    if (null != this.day)
                        return this.day == contexts[i];
                    else
                        return ((Day)contexts[i]).Date == this.date.Date;
                }
            }

            // The contexts held neither a DateTime nor a Day, so nothing rules this cell out.
            return true;
        }

        #endregion ContinueDescendantSearch

        #region SelectableItem

        /// <summary>
        /// Returns the Day.
        /// </summary>
        public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get 
			{
				// Reading this goes through the Day getter, so it may create a Day in the
				// CalendarInfo.
				return this.Day; 
			}
		}

        #endregion SelectableItem
        
        #region Position

        /// <summary>
        /// GetBorderSides reads this value to drop the bottom border of a cell placed in the top
        /// half of a row.
        /// </summary>
        internal DaySizeAndPositionInfo Position
        {
            get { return this.position; }
        }

        #endregion Position
        
        #region Column

        internal int Column
        {
            get { return this.col; }
        }

        #endregion Column

        #region Row

        /// <summary>
        /// Row and Column start at -1 (see the fields) until a constructor or ReInitializeElement
        /// sets them.
        /// </summary>
        internal int Row
        {
            get { return this.row; }
        }

        #endregion Row
        
        #region ActivityArea

        /// <summary>
		/// The area a child is to place its own rect in based on the positioning algorithm of the parent.
		/// </summary>
        internal Rectangle ActivityArea
        {
            get
            {
                // A zero width and a zero height together mean the area is not computed. An area
                // collapsed by DecreaseActivityAreaHeight keeps its width, so it is not
                // recomputed. The header height is the day number's height plus twice the border
                // padding. For example, an inside rect with top 10 and height 100, a day number 20
                // high and a border padding of 2 give a header of 24, so the area has top 34 and
                // height 76.
                if (this.activityArea.Width == 0 && this.activityArea.Height == 0)
                {
                    UltraWeekView uwd = (UltraWeekView)Control;

                    DayNumberUIElement dayNumber = this.DayNumberUIElement;

                    Size sz;
                    if (dayNumber != null)
                    {
                        Rectangle rect = dayNumber.Rect;
                        sz = new Size( rect.Width, rect.Height + ( uwd.GetDayNumberBorderPaddingConst() * 2) );
                    }
                    else
                    {
                        // Before the day number exists, the height of the sample text "Wj" is used
                        // as the header height. That text has both a tall letter and a letter that
                        // drops below the line.
                        sz = uwd.MeasureString("Wj", this);
                    }

                    // If the header is taller than the cell, the height here becomes negative.
                    // Every later height check then fails, and each activity only sets the
                    // overflow flag.
                    this.activityArea = new Rectangle(
                        this.RectInsideBorders.Left,
                        this.RectInsideBorders.Top + sz.Height,
                        this.RectInsideBorders.Width,
                        this.RectInsideBorders.Height - sz.Height);

                }
                return this.activityArea;
            }
        }

        #endregion ActivityArea

        #region MoreActivityIndicatorVisible

        /// <summary>
        /// This gets set in the PositionChildElements and let's this DayUIElement know if a MoreActivityIndicatorUIElement needs to be created.
        /// This is done because when there is too much activity for the given area to display, the corresponding Day's
        /// Element gets notified which removes itself from the Week, and the WeekUIElement relays that info to the 
        /// WeekAreaUIElement which then tells this Day element to add the appropriate UIElement.
        /// </summary>
        public bool MoreActivityIndicatorVisible
        {
            // This is set by the add methods when an activity does not fit, and read at the end of
            // PositionChildElements. Only ReInitializeElement clears it; PositionChildElements
            // does not.
            get
            {
                return this.moreActivityIndicatorVisible;
            }
            set
            {
                this.moreActivityIndicatorVisible = value;
            }
        }

        #endregion MoreActivityIndicatorVisible

        #region Methods

        /// <summary>
        /// Room is taken from the top of the area. The first read goes through ActivityArea, so the
        /// area is computed if needed before the field is used. For example, with top 34 and height
        /// 76, an amount of 20 gives top 54 and height 56. An amount of 80 collapses the area to
        /// top 110 and height 0.
        /// </summary>
        internal void DecreaseActivityAreaHeight(int amount)
        {
            if (amount >= this.ActivityArea.Height)
            {
                this.activityArea = new Rectangle(
                    this.activityArea.Left,
                    this.activityArea.Bottom,
                    this.activityArea.Width,
                    0);
            }
            else
            {
                this.activityArea = new Rectangle(
                    this.activityArea.Left,
                    this.activityArea.Top + amount,
                    this.activityArea.Width,
                    this.activityArea.Height - amount);
            }
        }
        #endregion Methods

        #region BorderStyle

        /// <summary>
        /// Overridden. Returns the type of border rendered for this element.
        /// </summary>
        /// <seealso cref="BorderSides"/>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                UltraWeekView uwv = (UltraWeekView)this.Control;

                // The day border style comes from the control, not from this element's appearance.
                return uwv.GetResolvedBorderStyleDay();
            }
        }
        
        #endregion BorderStyle

        #region BorderSides

        /// <summary>
        /// Overridden. Returns the sides on which a border is drawn for this element.
        /// </summary>
        /// <seealso cref="BorderStyle"/>
        public override Border3DSide BorderSides
        {
            get
            {
                // With no border style, no side is drawn, whatever the grid position.
                if (this.BorderStyle == UIElementBorderStyle.None)
                    return 0;

                return this.GetBorderSides();
            }
        }

        #endregion BorderSides

        #region BordersOverlap

        /// <summary>
        /// Indicates whether child elements are clipped to this element.
        /// </summary>
        protected override bool ClipChildren
        {
            // Activities are sized to the activity area, but clipping keeps any child that extends
            // past the cell from painting over its neighbours.
            get{ return true;}
        }

        #endregion Bordersoverlap

        #region PositionChildElements

        /// <summary>
        /// Positions the child elements of this DayUIElement.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The area is reset so it is recomputed from the new day number's rect on its first
            // read during this layout.
            this.activityArea = new Rectangle(0,0,0,0);

            UltraWeekView uwv = (UltraWeekView)Control;

            // The old collection is kept only so its DayNumberUIElement can be extracted and
            // reused. The field is cleared so the children are rebuilt, and every activity element
            // below is newly created.
            UIElementsCollection oldElements = this.childElementsCollection;
            if (this.childElementsCollection != null)
                this.childElementsCollection = null;

            // The header height is the text height plus the height and border paddings, raised to
            // the header image's height if that is taller. The rect then adds both paddings again.
            // For example, text 13 high with both paddings 2 gives 17; a 16-pixel image leaves it
            // at 17; the rect is then 21 high and inset by 2 on the left, top and right.
            Size size = uwv.MeasureString("Wj", this);

            size.Height += uwv.GetDayNumberHeightPaddingConst() + uwv.GetDayNumberBorderPaddingConst();

            int imageHeight = this.GetImageHeight();

            size = new Size( size.Width, Math.Max(imageHeight, size.Height) );

            // Create the DayNumberUIElement.
            Rectangle dayNumberRect = new Rectangle(
                this.RectInsideBorders.Left + uwv.GetDayNumberBorderPaddingConst(),
                this.RectInsideBorders.Top + uwv.GetDayNumberBorderPaddingConst(),
                this.RectInsideBorders.Width - ( uwv.GetDayNumberBorderPaddingConst() * 2 ),
                size.Height + uwv.GetDayNumberHeightPaddingConst() + uwv.GetDayNumberBorderPaddingConst() ); // Adding in day number height padding and day number border padding
            // The label is built before the element is created, so the day number is always
            // present, even when the early returns below leave the cell without activities.
            string displayString = this.GetDisplayString();
            this.CreateDayNumberUIElement( oldElements, dayNumberRect, displayString );
                
            // Is there anything to show in this date range?
            if (!uwv.CalendarInfo.DoesDateRangeHaveVisibleActivity(this.Date))
                return;

            if( uwv.ActivityDisplayStyle == ActivityDisplayStyleEnum.None )
                return;

            bool showAppointments = false;
            bool showNotes = false;
            bool showHolidays = false;

            // ActivityDisplayStyle is a flag set, so any combination of holidays, appointments and
            // notes can be enabled.
            if ((uwv.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays) != 0)
                showHolidays = true;
            if ((uwv.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments) != 0)
                showAppointments = true;
            if ((uwv.ActivityDisplayStyle & ActivityDisplayStyleEnum.Notes) != 0)
                showNotes = true;

            // Passing false means no Day is created. For a date the CalendarInfo does not know,
            // the result is null, and all three loops below are skipped.
            Day day = uwv.CalendarInfo.GetDay(this.Date, false);

            if (day != null)
            {
                // Create HolidayComponents
                if (uwv.CalendarInfo.Holidays.Count > 0)
                {
                    // Every holiday in the calendar is offered; AddHolidayUIElement discards the
                    // ones that are duplicated, hidden or not on this date. Holidays are placed
                    // before appointments, and appointments before notes, so notes are the first
                    // to overflow.
                    if( showHolidays )
                    {
                        Holiday holiday = null;
                        for (int i = 0; i < uwv.CalendarInfo.Holidays.Count; i++)
                        {
                            holiday = uwv.CalendarInfo.Holidays[i];
                            this.AddHolidayUIElement(holiday);
                        }
                    }
                }
            }

            Appointment app = null;

            if (day != null)
            {
                // Create AppointmentComponents
                if (uwv.CalendarInfo.Appointments.Count > 0)
                {
                    if( showAppointments )
                    {
                        app = null;
                        for (int i = 0; i < uwv.CalendarInfo.Appointments.Count; i++)
                        {
                            app = uwv.CalendarInfo.Appointments[i];

                            this.AddAppointmentUIElement(app);
                        }
                    }
                }
            }
            Note note = null;

            if (day != null)
            {
                // Create Notecomponents
                if (uwv.CalendarInfo.Notes.Count > 0)
                {
                    if( showNotes )
                    {
                        note = null;
                        for (int i = 0; i < uwv.CalendarInfo.Notes.Count; i++)
                        {
                            note = uwv.CalendarInfo.Notes[i];
                            this.AddNoteUIElement(note);
                        }
                    }
                }
            }

            // The indicator is added to the parent, not to this cell, so the parent is invalidated
            // to repaint it.
            if (this.MoreActivityIndicatorVisible)
            {
                // Create MoreActivityUIElement
                this.AddMoreActivityUIElement();
                this.Parent.Invalidate();
            }
        }

        #endregion PositionChildElements

        #region InitAppearance

        /// <summary>
		/// Called to get the appearance information for a particular element.
		/// </summary>
		/// <param name="appearance">The AppearanceData that is to be populated with information. (This is a structure
		/// that is passed by ref for performance reasons and thus it must be populated but the derived method.</param>
		/// <param name="requestedProps">Flags structure that specifies which property values are needed.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// resolve the appearance using the provider via the ctrl
			UltraWeekView uwv = (UltraWeekView)this.Control;

            // The appearance is resolved by the control for this cell's date, so cells showing
            // different dates can look different.
            uwv.ResolveDayAppearance(this.Date, ref appearance, ref requestedProps);
		}

        #endregion InitAppearance

        #region Private Methods

        #region GetDisplayString

        /// <summary>
        /// Returns the display string that is to be put in this Day's DateUIElement based on the ctrl's DateStyleDisplay and DayDisplayStyle.
        /// </summary>
        /// <returns></returns>
        private string GetDisplayString()
        {
            // With Automatic, the format is chosen by GetFormatString to fit the width. A format
            // of just "d" is special-cased, because DateTime.ToString("d") would give the
            // culture's short date pattern instead of the day of the month.
            UltraWeekView uwv = (UltraWeekView)Control;

            string dateTimeString = string.Empty;
            string formatString;

            if (uwv.DayDisplayStyle == DayDisplayStyleEnum.Automatic)
            {
                formatString = GetFormatString();

                if ("d".Equals(formatString))
                {
                    dateTimeString = this.date.Day.ToString();
                }
                else
                {
                    dateTimeString = this.date.ToString(formatString);
                }

                return dateTimeString;
            }

            // Full keeps the culture's long date pattern without the year, after the cleaning and
            // literal trimming, and then applies the control's day-of-week and month descriptions.
            if (uwv.DayDisplayStyle == DayDisplayStyleEnum.Full)
            {
                formatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

                UltraScheduleControlBase.StripYearPortionFromFormatString(ref formatString);
                UltraScheduleControlBase.CleanFormatString(ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
                uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref formatString);
                uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref formatString);

                return this.date.ToString(formatString);
            }

            // Medium also shortens the month and weekday names to their abbreviations. The
            // literals at the ends are trimmed again after each replacement, so no stray
            // separators are left at either end.
            if (uwv.DayDisplayStyle == DayDisplayStyleEnum.Medium)
            {
                formatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

                UltraScheduleControlBase.StripYearPortionFromFormatString(ref formatString);
                UltraScheduleControlBase.CleanFormatString(ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM", "MMM", ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd", "ddd", ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
                uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref formatString);
                uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref formatString);

                return this.date.ToString(formatString);
            }

            // Short removes the month tokens, abbreviates the weekday and drops commas. It then
            // collapses the double spaces those removals can leave behind.
            if (uwv.DayDisplayStyle == DayDisplayStyleEnum.Short)
            {
                formatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

                UltraScheduleControlBase.StripYearPortionFromFormatString(ref formatString);
                UltraScheduleControlBase.CleanFormatString(ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("M", string.Empty, ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd", "ddd", ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(",", string.Empty, ref formatString);
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("  ", " ", ref formatString);
                uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref formatString);
                uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref formatString);

                return this.date.ToString(formatString);
            }

            // Any other display style gives an empty label.
            return dateTimeString;
        }

        #endregion GetDisplayString

        #region GetFormatString

        /// <summary>
        /// Returns whichever formatString will allow it's string to be drawn in the allotted space.
        /// </summary>
        /// <returns></returns>
        private string GetFormatString()
        {
            // This tries three ever-shorter forms of the long date pattern without the year, and
            // returns the first whose rendered text plus defaultPadding fits the inside width. The
            // descriptions are applied to a copy for measuring, then to the returned format
            // itself, so what is shown matches what was measured.
            UltraWeekView uwv = this.Control as UltraWeekView;
            string formatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

            UltraScheduleControlBase.StripYearPortionFromFormatString(ref formatString);

            string dateTimeString = string.Empty;

            UltraScheduleControlBase.CleanFormatString(ref formatString);
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);

            // "Short"
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
            dateTimeString = formatString;
            uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref dateTimeString);
            uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref dateTimeString);

            string day = this.date.ToString(dateTimeString);

            Size size = uwv.MeasureString(day, this);
            // For example, a rendered label 80 wide with a padding of 4 fits a width of 90, so the
            // first form is used.
            if (size.Width + this.defaultPadding <= this.RectInsideBorders.Width)
            {
                uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref formatString);
                uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref formatString);

                return formatString;
            }

            // "Medium"
            UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM", "MMM", ref formatString);
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
            dateTimeString = formatString;
            uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref dateTimeString);
            uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref dateTimeString);
            day = this.date.ToString(dateTimeString);
            size = uwv.MeasureString(day, this);
            if (size.Width + this.defaultPadding <= this.RectInsideBorders.Width)
            {
                uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref formatString);
                uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref formatString);

                return formatString;
            }

            // "VeryShort"
            UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("M", string.Empty, ref formatString);
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
            UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd", "ddd", ref formatString);
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
            UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(",", string.Empty, ref formatString);
            UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("  ", " ", ref formatString);
            dateTimeString = formatString;
            uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref dateTimeString);
            uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref dateTimeString);
            day = this.Date.ToString(dateTimeString);
            size = uwv.MeasureString(day, this);
            if (size.Width + this.defaultPadding <= this.RectInsideBorders.Width)
            {
                uwv.ApplyDayOfWeekDescriptionToFormatString(this.Date, ref formatString);
                uwv.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref formatString);
                return formatString;
            }

            // Too big, just return the default.
            return formatString;
        }

        #endregion GetFormatString

        #region GetBorderSides

        /// <summary>
        /// Gets the sides that will be shown for this Day element.
        /// </summary>
        /// <returns></returns>
        private Border3DSide GetBorderSides()
        {
            // The parent is cast to WeekAreaUIElement, because the grid size and the merge rule
            // come from it.
            UltraWeekView uwv = (UltraWeekView)this.Control;
            WeekAreaUIElement weekArea = (WeekAreaUIElement)this.Parent;

            // With a borderless control, each cell keeps its left and top sides. Only the last
            // column keeps its right side, and only the last row keeps its bottom side, except a
            // cell in the top half of a row.
            Border3DSide borderSides = Border3DSide.All;
            if (uwv.BorderStyle == UIElementBorderStyle.None)
            {
                if (this.col != weekArea.GetNumberOfColumns() - 1)
                    borderSides &= ~(Border3DSide)Border3DSide.Right;

                if (this.row != weekArea.GetNumberOfRows() - 1 || this.Position == DaySizeAndPositionInfo.TopHalfOfRow)
                    borderSides &= ~(Border3DSide)Border3DSide.Bottom;

                return borderSides;
            }

            // When the parent cannot merge borders, every cell draws all four sides.
            if (!weekArea.CanMergeAdjacentBorders())
                return borderSides;

            // With merging, each cell draws only left and top, and cells in the first column or
            // row drop that edge too. For example, the cell at row 0, column 2 draws only its left
            // side.
            if (this.col == 0)
                borderSides &= ~(Border3DSide)Border3DSide.Left;

            if (this.row == 0)
                borderSides &= ~(Border3DSide)Border3DSide.Top;

            borderSides &= ~(Border3DSide)Border3DSide.Right;
            borderSides &= ~(Border3DSide)Border3DSide.Bottom;

            return borderSides;
        }
        #endregion GetBorderSides

        #region CreateDayNumberUIElement

        /// <summary>
        /// A day number from the previous layout is reused when there is one; otherwise a new one
        /// is made. In both cases it is given the new label and rect.
        /// </summary>
        private void CreateDayNumberUIElement(UIElementsCollection oldElements, Rectangle rect, string displayString)
        {
            DayNumberUIElement dayNumberUIElement = (DayNumberUIElement)DayUIElement.ExtractExistingElement(oldElements, typeof(DayNumberUIElement), true);

            if (dayNumberUIElement == null)
                dayNumberUIElement = new DayNumberUIElement(this, displayString);
            else
                dayNumberUIElement.ReInitializeElement(displayString);

            dayNumberUIElement.Rect = rect;

            this.ChildElements.Add(dayNumberUIElement);
            
            UltraWeekView uwv = (UltraWeekView)Control;

            // Enabled is worked out again on every layout, so a change in the calendar's enabled
            // dates shows at the next layout.
            if (!uwv.CalendarInfo.IsDateEnabled(Date))
            {
                this.Enabled = false;
                return;
            }
            else
            {
                this.Enabled = true;
            }
        }
        #endregion CreateDayNumberUIElement

        #region AddHolidayUIElement

        /// <summary>
        /// Duplicates, holidays outside this date and hidden holidays are dropped before the
        /// control decides whether the single-day or the multi-day element is used.
        /// </summary>
        private void AddHolidayUIElement(Holiday holiday)
        {
            if (this.ElementAlreadyExists(holiday))
                return;

            if (!this.DoesActivityIncludeThisDay(holiday))
                return;

            if (!holiday.Visible)
                return;

            UltraWeekView uwv = (UltraWeekView)Control;

            if (uwv.IsMultiDayHoliday(holiday))
                this.AddMultiDayHolidayUIElement(holiday);
            else
                this.AddSingleDayHolidayUIElement(holiday);
        }
        #endregion AddHolidayUIElement

        #region AddAppointmentUIElement

        /// <summary>
        /// The same filtering is done for appointments. It is DoesActivityIncludeThisDay that keeps
        /// an appointment ending exactly at midnight out of the next day.
        /// </summary>
        private void AddAppointmentUIElement(Appointment appointment)
        {
            if (this.ElementAlreadyExists(appointment))
                return;

            if (!this.DoesActivityIncludeThisDay(appointment))
                return;
            
            if (!appointment.Visible)
                return;

            UltraWeekView uwv = (UltraWeekView)Control;

            if (uwv.IsMultiDayAppointment(appointment))
                this.AddMultiDayAppointmentUIElement(appointment);
            else
                this.AddSingleDayAppointmentUIElement(appointment);
        }
        #endregion AddAppointmentUIElement

        #region AddNoteUIElement

        /// <summary>
        /// A note that does not fit only sets the overflow flag and is not added.
        /// </summary>
        private void AddNoteUIElement(Note note)
        {
            if (this.ElementAlreadyExists(note))
                return;

            if (!this.DoesActivityIncludeThisDay(note))
                return;

            if (!note.Visible)
                return;

            UltraWeekView uwv = (UltraWeekView)Control;

            // The note's height comes from the control for this note; it is not measured here.
            int rectHeight = uwv.GetNoteRectHeight(note);
            Rectangle rect = this.ActivityArea;

            if (rectHeight > this.ActivityArea.Height)
            {
                this.MoreActivityIndicatorVisible = true;
                return;
            }

            NoteUIElement noteElement = new NoteUIElement(this, note);
            rect = new Rectangle(this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, rectHeight);
            // Inflating by a negative amount narrows the rect on both sides. For example, a width
            // of 100 with a defaultPadding of 3 and horizontalPadding of 1 moves the left edge 3
            // in and leaves a width of 94.
            rect.Inflate(this.defaultPadding * -1 * this.horizontalPadding, 0);
            noteElement.Rect = rect;
            this.ChildElements.Add(noteElement);
            // The padding is taken along with the note's height, so the next activity starts below
            // a gap.
            this.DecreaseActivityAreaHeight(rectHeight + this.interActivityPadding);
        }
        #endregion AddNoteUIElement

        #region AddMultiDayHolidayUIElement

        /// <summary>
        /// A holiday that does not fit only sets the overflow flag. Otherwise it is placed at the
        /// current top of the area, like the other activities.
        /// </summary>
        private void AddMultiDayHolidayUIElement(Holiday holiday)
        {
            UltraWeekView uwv = (UltraWeekView)Control;

            int rectHeight = uwv.GetHolidayRectHeight(holiday) ;

            // Is there enough room for another activity?
            if (rectHeight > this.ActivityArea.Height)
            {
                this.MoreActivityIndicatorVisible = true;
                return;
            }

            DateTime holidayStartDate = uwv.RemoveTime(holiday.StartDate);
            DateTime holidayEndDate = uwv.RemoveTime(holiday.EndDate);

            DateTime date = uwv.RemoveTime(this.Date);

            bool showStart = false;
            bool showEnd = false;

            // The start cap is shown only when the holiday's date without time equals Date, and
            // the end cap likewise, so a middle day shows neither.
            if (holidayStartDate == this.Date)
                showStart = true;

            if (holidayEndDate == this.Date)
                showEnd = true;

            MultiDayHolidayUIElement mdhUI = new MultiDayHolidayUIElement(this, holiday, showStart, showEnd);

            Rectangle rect = new Rectangle(this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, rectHeight);
            rect.Inflate(this.defaultPadding * -1 * this.horizontalPadding, 0);
            mdhUI.Rect = rect;
            this.ChildElements.Add(mdhUI);
            this.DecreaseActivityAreaHeight(rectHeight + this.interActivityPadding);
        }
        #endregion AddMultiDayHolidayUIElement

        #region Internal AddMoreActivityUIElement

        /// <summary>
        /// At most one indicator per date is kept among the parent's children. An indicator whose
        /// date, without time, matches this cell's date makes the call return early.
        /// </summary>
        internal void AddMoreActivityUIElement()
        {
            // Does a MoreActivityIndicatorUIElement already exist for this date?

            foreach (UIElement elem in this.Parent.ChildElements)
            {
                if (elem is MoreActivityIndicatorUIElement )
                {
                    MoreActivityIndicatorUIElement moreElem = (MoreActivityIndicatorUIElement)elem;
                    
                    if (moreElem.Date.Date == this.Date.Date)
                        return;
                }
            }
            // Time to create one.
            MoreActivityIndicatorUIElement maiUI = new MoreActivityIndicatorUIElement(this.Parent, this.Date);

            // The indicator is created with the parent as its parent, so the cell clearing its own
            // children on the next layout does not remove it.
            this.Parent.ChildElements.Add(maiUI);
        }
        #endregion Internal AddMoreActivityUIElement

        #region AddSingleDayHolidayUIElement

        /// <summary>
        /// This is the same fit check and placement as the other activities, but without start or
        /// end caps.
        /// </summary>
        private void AddSingleDayHolidayUIElement(Holiday holiday)
        {
            UltraWeekView uwv = (UltraWeekView)Control;

            int rectHeight = uwv.GetHolidayRectHeight(holiday);

            if (rectHeight > this.ActivityArea.Height)
            {
                // There's no more room to show ay more activity, so show that activity
                // is hidden.
                this.MoreActivityIndicatorVisible = true;
                return;
            }

            SingleDayHolidayUIElement oneDay = new SingleDayHolidayUIElement(this, holiday);

            Rectangle rect = new Rectangle(this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, rectHeight);
            rect.Inflate(this.defaultPadding * -1 * this.horizontalPadding, 0);
            oneDay.Rect = rect;
            this.ChildElements.Add(oneDay);
            this.DecreaseActivityAreaHeight(rectHeight + this.interActivityPadding);
        }
        #endregion AddSingleDayHolidayUIElement

        #region AddMultiDayAppointmentUIElement

        /// <summary>
        /// The end cap follows the same midnight rule that DoesActivityIncludeThisDay uses to
        /// decide which days an appointment covers.
        /// </summary>
        private void AddMultiDayAppointmentUIElement(Appointment appointment)
        {
            UltraWeekView uwv = (UltraWeekView)Control;

            int rectHeight = uwv.GetAppointmentRectHeight(appointment);

            // Is there enough room for another activity?
            if (rectHeight > this.ActivityArea.Height)
            {
                this.MoreActivityIndicatorVisible = true;
                return;
            }

            // Get the appointment's date without time.
            DateTime startDateWOTime = uwv.RemoveTime(appointment.StartDateTime);
            DateTime endDateWOTime = uwv.RemoveTime(appointment.EndDateTime);
            DateTime dayWOTime = uwv.RemoveTime(this.Date);

            // An end at exactly midnight, with the start on a different date, makes the previous
            // date the last day. For example, 09:00 on one day to 00:00 two days later shows its
            // end cap on the second day, not the third.
            if(appointment.EndDateTime == appointment.EndDateTime.Date && startDateWOTime != endDateWOTime)
                endDateWOTime = endDateWOTime.AddDays(-1);

            // Determine if this activity starts or ends today.
            bool showStart = false;
            bool showEnd = false;

            // If the current date without time == the appointment date without time, then this activity starts today
            if (startDateWOTime == this.Date)
                showStart = true;

            // If the appointment ends today...
            if (endDateWOTime == this.Date)
                showEnd = true;

            // Create new MultiDayAppointmentUIElement
            MultiDayAppointmentUIElement multiDayElem = new MultiDayAppointmentUIElement(this, appointment, showStart, showEnd);

            // Get position.
            Rectangle rect = new Rectangle(this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, rectHeight);

            // Push it in horizontally.
            rect.Inflate(this.defaultPadding * -1 * this.horizontalPadding, 0);

            // Set Rect.
            multiDayElem.Rect = rect;

            // Add to list.
            this.ChildElements.Add(multiDayElem);

            // Decrease size of activity rect by MultiDayAppointmentUIElement's height and an interActive padding.
            this.DecreaseActivityAreaHeight(rectHeight + this.interActivityPadding );
        }
        #endregion AddMultiDayAppointmentUIElement

        #region AddSingleDayAppointmentUIElement

        /// <summary>
        /// A single-day appointment gets a plain element: the same fit check, placement and height
        /// taken, but no start or end flags.
        /// </summary>
        private void AddSingleDayAppointmentUIElement(Appointment appointment)
        {
            UltraWeekView uwv = (UltraWeekView)Control;

            int rectHeight = uwv.GetAppointmentRectHeight(appointment);

            if (rectHeight > this.ActivityArea.Height)
            {
                // There's no more room to show ay more activity, so show that activity
                // is hidden.
                this.MoreActivityIndicatorVisible = true;
                return;
            }

            SingleDayAppointmentUIElement oneDay = new SingleDayAppointmentUIElement(this, appointment);

            Rectangle rect = new Rectangle(this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, rectHeight);
            rect.Inflate(this.defaultPadding * -1 * this.horizontalPadding, 0);
            oneDay.Rect = rect;
            this.ChildElements.Add(oneDay);
            this.DecreaseActivityAreaHeight(rectHeight + this.interActivityPadding);
        }
        #endregion AddSingleDayAppointmentUIElement

        #region DoesActivityIncludeThisDay

        /// <summary>
        /// Holidays are compared against their StartDate and EndDate as given, notes by date
        /// without time, and any other object type always gives false.
        /// </summary>
        private bool DoesActivityIncludeThisDay(object activity)
        {
            UltraWeekView uwv = (UltraWeekView)Control;

            DateTime dayWOTime = uwv.RemoveTime(this.Date);

            if (activity is Holiday)
            {
                Holiday holiday = activity as Holiday;

                if (dayWOTime >= holiday.StartDate && dayWOTime <= holiday.EndDate) // First = covers the multiday day cases, second = covers the singleday day case
                    return true;
            }

            if (activity is Appointment)
            {
                Appointment app = activity as Appointment;

                // An appointment that ends exactly at midnight on this date, having started
                // earlier, does not cover this date. For example, 22:00 to 00:00 the next day
                // shows only on the first day. An appointment whose start equals its end is kept.
                if (dayWOTime == app.EndDateTime)
                {
                    if (app.EndDateTime == app.EndDateTime.Date)
                    {
                        if (app.StartDateTime != app.EndDateTime)
                            return false;
                    }
                }

                // The range check is inclusive at both ends and uses dates without time.
                if (dayWOTime >= uwv.RemoveTime(app.StartDateTime)
                    && dayWOTime <= uwv.RemoveTime(app.EndDateTime)
                )
                    return true;
            }

            if (activity is Note)
            {
                Note note = activity as Note;

                if (uwv.RemoveTime(note.Date) == dayWOTime)
                    return true;
            }

            return false;
        }
        #endregion DoesActivityIncludeThisDay

        #region GetDayNumberUIElement

        /// <summary>
        /// Returns the DayNumberUIElement among the child elements of this DayUIElement, if there is one.
        /// </summary>
        /// <returns></returns>
        private DayNumberUIElement GetDayNumberUIElement()
        {
            // Only direct children are searched here, while the DayNumberUIElement property
            // searches all descendants.
            foreach (UIElement elem in base.ChildElements)
            {
                if (elem is DayNumberUIElement)
                    return (DayNumberUIElement)elem;
            }
            return null;
        }
        #endregion GetDayNumberUIElement

        #region GetImageHeight

        private int GetImageHeight()
        {
            // Only the Image property of the day header appearance is requested. A control other
            // than UltraWeekView, or no image, counts as height 0, so the header keeps its
            // text-based height.
            UltraWeekView uwv = this.Control as UltraWeekView;
            if (uwv == null)
                return 0;

            AppearanceData appData = new AppearanceData();

            AppearancePropFlags flags = AppearancePropFlags.Image;

            uwv.ResolveDayHeaderAppearance( this.Date, ref appData, ref flags);

            // The image is returned only if the resolved header appearance holds an Image; an
            // image of any other type counts as none.
            Image image = appData.Image as System.Drawing.Image;

            if (image == null)
                return 0;

            return image.Height;
        }
        #endregion GetImageHeight

        #endregion Private Methods

        #region Properties

        #region DayNumberUIElement

        private DayNumberUIElement DayNumberUIElement
        {
            get
            {
                // The search covers all descendants and gives null before the first layout, which
                // makes ActivityArea fall back to the measured text height.
                DayNumberUIElement toReturn = this.GetDescendant(typeof(DayNumberUIElement)) as DayNumberUIElement;

                return toReturn;
            }
        }
        #endregion DayNumberUIElement

        #endregion Properties

        #region Private / Internal members

        private DateTime date;            
        /// <summary>
        /// This caches the Day from the Day getter; it is cleared by ReInitializeElement when the
        /// date changes.
        /// </summary>
        private Day day;
        /// <summary>
        /// Row and column are -1 until set; GetBorderSides compares them with the parent's grid
        /// size.
        /// </summary>
        private int row = -1;
        private int col = -1;
        /// <summary>
        /// A zero width and a zero height together tell ActivityArea that the area must be computed
        /// again.
        /// </summary>
        private Rectangle activityArea = new Rectangle(0,0,0,0);
        private DaySizeAndPositionInfo position;
        /// <summary>
        /// This multiplies defaultPadding when activity rects are narrowed; at 1, each side moves
        /// in by defaultPadding.
        /// </summary>
        private int horizontalPadding = 1;
        private bool moreActivityIndicatorVisible;
        /// <summary>
        /// Both paddings are copied from the control in the constructor only.
        /// </summary>
        private int defaultPadding;
        private int interActivityPadding;

        #endregion Private / Internal members

        #region ElementAlreadyExists
        /// <summary>
        /// Objects other than holidays, appointments and notes always give false. Otherwise the
        /// descendants are searched for an element of each matching kind that has the activity as
        /// its context.
        /// </summary>
        private bool ElementAlreadyExists(object context)
        {
            if (!(context is Appointment) && !(context is Holiday) && !(context is Note))
                return false;

            if (context is Holiday)
            {
                Holiday holiday = context as Holiday;

                if (this.GetDescendant(typeof(SingleDayHolidayUIElement), holiday) != null)
                    return true;

                if (this.GetDescendant(typeof(MultiDayHolidayUIElement), holiday) != null)
                    return true;

                return false;
            }

            if (context is Appointment)
            {
                Appointment app = context as Appointment;

                if (this.GetDescendant(typeof(SingleDayAppointmentUIElement), app) != null)
                    return true;

                if (this.GetDescendant(typeof(MultiDayAppointmentUIElement), app) != null)
                    return true;

                return false;
            }
            
            // Only a Note can reach this point, because of the checks above.
            Note note = context as Note;

            if (this.GetDescendant(typeof(NoteUIElement), note) != null)
                return true;

            return false;
        }
        #endregion ElementAlreadyExists
    }
}
