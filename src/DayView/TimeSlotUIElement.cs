namespace Infragistics.Win.UltraWinSchedule.DayView
{
	using System;
	using System.Drawing;
	using Infragistics.Win;
	using Infragistics.Shared;

	/// <summary>
	/// UIElument for a single time slot
	/// </summary>
    public class TimeSlotUIElement : UIElement
    {
		#region Private Members

        internal static readonly int COLOR_BAR_WIDTH = 6;
        private int timeSlotIndex;
        private bool isFirstTimeSlot;
        private bool inFirstVisibleDay;

        private System.Windows.Forms.MouseButtons lastMouseDownButton;

		#endregion //Private Members

		#region Constructor

		/// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        /// <param name="timeSlotIndex">Index of the timeslot in the parent day this element represents</param>
        /// <param name="isFirstTimeSlot">True if this is the first time slot for this day</param>
        /// <param name="inFirstVisibleDay">True if the day this element is in is the first visible day</param>
        public TimeSlotUIElement( UIElement parent, int timeSlotIndex, bool isFirstTimeSlot, bool inFirstVisibleDay ) : base( parent )
        {
            this.timeSlotIndex = timeSlotIndex;
            this.isFirstTimeSlot = isFirstTimeSlot;
            this.inFirstVisibleDay = inFirstVisibleDay;
            // PrimaryContext is tied to the slot at this index, and the TimeSlotIndex setter
            // resets it whenever the index changes.
            this.PrimaryContext = this.DayView.TimeSlots[this.timeSlotIndex];
        }

        #endregion //Constructor

        #region Base Class Overrides

        #region DrawImageBackground

        /// <summary>
        /// Draws default image background
        /// </summary>
        /// <param name="drawParams">Contains information in effect at the time of the draw request</param>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.Image;
            this.InitAppearance( ref appearance, ref requestedProps );

            // Only draw if the image property has been resolved
            if ( requestedProps == 0 )
                base.DrawImageBackground( ref drawParams );
        }

        #endregion //DrawImageBackground

        #region DrawBorders

        /// <summary>
        /// Draws borders in base class
        /// </summary>
        /// <param name="drawParams">Contains information in effect at the time of the draw request</param>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
            // Bypass UIElement.DrawBorders to prevent drawing the outer rectangle
        }

        #endregion //DrawBorders

        #region InitAppearance

        /// <summary>
        /// Initialize the appearance structure
        /// </summary>
        /// <param name="appearance">Appearance that will be initialized</param>
        /// <param name="requestedProps">Flags that describe the requested properties, the appearance should not be initialized with a property that is not requested</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // If the upper time slot is selected, this element should be drawn selected
            if ( this.IsSelected )
            {
                // Merge order sets precedence: what merges first wins, so control-level selected
                // appearance beats the slot's own and both beat the fallbacks below. The overall
                // control appearance merges last and only fills what is still unset.
                if ( this.DayView.HasSelectedTimeSlotAppearance )
                    this.DayView.SelectedTimeSlotAppearance.MergeData( ref appearance, ref requestedProps );

                if ( this.TimeSlot.HasSelectedAppearance )
                    this.TimeSlot.SelectedAppearance.MergeData( ref appearance, ref requestedProps );

                // If the backcolor is not set, then set it for the user
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                {
                    // The default colour is used only when no merged appearance set a back colour;
                    // clearing the flag stops later merges from overriding it.
                    appearance.BackColor = Color.MidnightBlue;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                // If the gradient style is not set, then set it for the user
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = GradientStyle.None;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }


                // Do not allow images in the selected time slots
                if ( ( requestedProps & AppearancePropFlags.Image ) != 0 )
                    requestedProps &= ~AppearancePropFlags.Image;

                // overall control appearance is applied to all time slots
                if ( this.DayView.HasAppearance )
                    this.DayView.Appearance.MergeData( ref appearance, ref requestedProps );
            }
            else // timeslot not selected
            {
                // Determine whether the time slot lies within the working hours of its day
                bool inWorkingHours;
                // Slot time and workday bounds are all put on the same date so only time of day is
                // compared.
                System.DateTime tsTime = new DateTime(1, 1, 1, TimeSlot.StartTime.Hour, TimeSlot.StartTime.Minute, 0);
                // The parent is assumed to be a DayUIElement whose DateTime context gives the
                // visible day's date.
                System.DateTime visDayDate = (DateTime)((DayUIElement)(this.Parent)).GetContext(typeof(DateTime));
                Infragistics.Win.UltraWinSchedule.DayOfWeek currentDayOfWeek = this.DayView.CalendarInfo.DaysOfWeek[visDayDate.DayOfWeek]; 
                System.DateTime dowStartTime = new DateTime(1, 1, 1, currentDayOfWeek.WorkDayStartTime.Hour, currentDayOfWeek.WorkDayStartTime.Minute, 0);
                // The end bound is one minute before WorkDayEndTime, so a slot that starts exactly
                // at the end time counts as off hours. For example, with a 17:00 end, the 16:30
                // slot is working time and the 17:00 slot is not.
                System.DateTime dowEndTime = new DateTime(1, 1, 1, currentDayOfWeek.WorkDayEndTime.AddMinutes(-1.0).Hour, currentDayOfWeek.WorkDayEndTime.AddMinutes(-1.0).Minute, 0);

                // check to see whether the day is a workday
                if (!currentDayOfWeek.IsWorkDay)
                    inWorkingHours = false;
                // check to see whether the timeslot is within working hours
                else if ((tsTime >= dowStartTime)&&(tsTime <= dowEndTime))
                    inWorkingHours = true;
                else
                    inWorkingHours = false;


                if ( inWorkingHours )
                {
                    // apply working hour specific properties
                    if ( this.TimeSlot.HasWorkingHourAppearance )
                        this.TimeSlot.WorkingHourAppearance.MergeData( ref appearance, ref requestedProps );
                    if ( this.DayView.HasWorkingHourTimeSlotAppearance )
                        this.DayView.WorkingHourTimeSlotAppearance.MergeData( ref appearance, ref requestedProps );

                    // If the backcolor is not set, then set it for the user
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                    {
                        appearance.BackColor = Color.FromArgb( 255, 255, 191 ); // light yellow
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    // If the gradient style is not set, then set it for the user
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    // Do not allow images in the working hour time slots
                    if ( ( requestedProps & AppearancePropFlags.Image ) != 0 )
                        requestedProps &= ~AppearancePropFlags.Image;

                    // overall control appearance is applied to all time slots
                    if ( this.DayView.HasAppearance )
                        this.DayView.Appearance.MergeData( ref appearance, ref requestedProps );
                }
                else // outside of working hours
                {
                    // apply non working hour specific properties
                    if ( this.TimeSlot.HasNonWorkingHourAppearance )
                        this.TimeSlot.NonWorkingHourAppearance.MergeData( ref appearance, ref requestedProps );
                    if ( this.DayView.HasNonWorkingHourTimeSlotAppearance )
                        this.DayView.NonWorkingHourTimeSlotAppearance.MergeData( ref appearance, ref requestedProps );

                    // If the backcolor is not set, then set it for the user
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                    {
                        appearance.BackColor = Color.FromArgb( 181, 181, 0 ); // dark yellow
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    // If the gradient style is not set, then set it for the user
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    // Do not allow images in the non working hour time slots
                    if ( ( requestedProps & AppearancePropFlags.Image ) != 0 )
                        requestedProps &= ~AppearancePropFlags.Image;

                    // overall control appearance is applied to all time slots
                    if ( this.DayView.HasAppearance )
                        this.DayView.Appearance.MergeData( ref appearance, ref requestedProps );
                }
            }

            base.InitAppearance( ref appearance, ref requestedProps );
        }

        #endregion //InitAppearance

        #region DrawForeground

        /// <summary>
        /// Draws the borders and the busy/idle bar of the time slot
        /// </summary>
        /// <param name="drawParams">Contains information in effect at the time of the draw request</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            // We want to check to see if any appearance data has been set for the UIElement as a whole, so we'll need
            // to initialize an AppearanceData object and call the InitAppearance method.  We can then use the AppData object
            // to check for a border color
			Color borderColor = Color.Empty;
            Pen borderPen = null,
                colorBarPen = null;

            // Only BorderColor is asked for, so this pass runs the full appearance resolution just
            // to find an explicit border colour.
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags props = AppearancePropFlags.BorderColor;

            this.InitAppearance(ref appData, ref props);

            if (appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                borderColor = appData.BorderColor;
                borderPen = drawParams.GetPen( DrawCache.PenType.Border, borderColor );
            }

            Pen grayPen = drawParams.GetPen( DrawCache.PenType.Gray, SystemColors.ControlDark );
            Pen darkGrayPen = drawParams.GetPen( DrawCache.PenType.DarkGray, SystemColors.ControlDarkDark );

            // Draw the horizontal borders
			if (borderColor != Color.Empty)
				colorBarPen = borderPen;
			else
				colorBarPen = grayPen;

            // Horizontal lines start past the idle bar and one pixel above the top and bottom
            // edges, so neighbouring slots share lines.
            drawParams.Graphics.DrawLine( colorBarPen,
                new Point( this.RectInsideBorders.Left + COLOR_BAR_WIDTH + 1 , this.RectInsideBorders.Top - 1 ),
                new Point( this.RectInsideBorders.Right - 1, this.RectInsideBorders.Top - 1 ) );

            drawParams.Graphics.DrawLine( colorBarPen,
                new Point( this.RectInsideBorders.Left + COLOR_BAR_WIDTH + 1, this.RectInsideBorders.Bottom - 1 ),
                new Point( this.RectInsideBorders.Right - 1, this.RectInsideBorders.Bottom - 1 ) );

            // Draw the vertical boarders inbetween the timeslots
			if (this.InFirstVisibleDay)
				colorBarPen = grayPen;
			else
			{
				if ( borderColor != Color.Empty )
					colorBarPen = borderPen;
				else
					colorBarPen = darkGrayPen;
			}

            drawParams.Graphics.DrawLine( colorBarPen,
                new Point( this.RectInsideBorders.Left, this.RectInsideBorders.Top ),
                new Point( this.RectInsideBorders.Left, this.RectInsideBorders.Bottom ) );

			if (borderColor != Color.Empty)
				colorBarPen = borderPen;
			else
				colorBarPen = darkGrayPen;

            drawParams.Graphics.DrawLine( colorBarPen,
                new Point( this.RectInsideBorders.Left + COLOR_BAR_WIDTH , this.RectInsideBorders.Top ),
                new Point( this.RectInsideBorders.Left + COLOR_BAR_WIDTH , this.RectInsideBorders.Bottom ) );

            // draw the busy/idle status bar
            Rectangle r = this.RectInsideBorders;
            // The idle bar sits between the left edge line and the line at COLOR_BAR_WIDTH, so it
            // is 5 pixels wide.
            r.X += 1;
            r.Width = COLOR_BAR_WIDTH - 1;

            // Idle time bar color
            Brush busyIdleBrush = drawParams.CreateSolidBrush(this.DayView.IdleTimeBarColor);
            drawParams.Graphics.FillRectangle( busyIdleBrush, r );

            // draw 2 black lines on the sides of the bar
            Pen blackPen = new Pen(Color.Black, 1.0F);
            Point topLeftBlackLine = new Point(r.Left - 1, r.Top);
            Point bottomLeftBlackLine = new Point(r.Left - 1, r.Bottom);
            Point topRightBlackLine = new Point(r.Right, r.Top);
            Point bottomRightBlackLine = new Point(r.Right, r.Bottom);

            drawParams.Graphics.DrawLine( blackPen, topLeftBlackLine, bottomLeftBlackLine );
            drawParams.Graphics.DrawLine( blackPen, topRightBlackLine, bottomRightBlackLine );
            blackPen.Dispose();
            busyIdleBrush.Dispose();

            // draw the rest of the "busy" bar
            int startPixel = 0,
                endPixel = 0;

            if (this.GetPortionOfTimeSlotUsedByAllDayEvents(ref startPixel, ref endPixel))
            {
                // The busy segment is drawn over the idle bar across only the pixels the events
                // use; the end pixel is inclusive, hence the +1.
                r.Y += startPixel;
                r.Height = endPixel - startPixel + 1;
                Brush busyBrush = drawParams.CreateSolidBrush(Color.Blue);
                drawParams.Graphics.FillRectangle( busyBrush, r );
                busyBrush.Dispose();
            }
        }

        #endregion //DrawForeground

        #region SelectableItem

		/// <summary>
		/// ISelectableItem for TimeSlotUIElement
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
                // A new selectable object is built on each read, using the slot's position across
                // all visible days.
                return new SelectableTimeSlot( this.DayView, this.StartDateTime,
                    this.EndDateTime, SelectableTimeSlotType.TimeSlotSelection, this.OverallPosition );
			}
		}

        #endregion //SelectableItem

        #region OnDoubleClick

        /// <summary>
        /// Called when the left mouse button is double clicked on the element
        /// </summary>
		/// <param name="adjustableArea">If true then take into consideration the AdjustableBorderThickness when performing hit tests</param>
        protected override void OnDoubleClick( bool adjustableArea )
		{
			base.OnDoubleClick( adjustableArea );
			
			if ( this.DayView.AutoAppointmentDialog && this.lastMouseDownButton == System.Windows.Forms.MouseButtons.Left )
            {
                // End any in-place edit that is in progress
                this.DayView.InPlaceApptEditManager.EndCurrentEdit( true );

                // Create a new appointment starting at the time that was double clicked on
                this.DayView.DisplayAppointmentDialog( false, this.StartDateTime );
			}
		}

        #endregion //OnDoubleClick

        #region OnMouseDown

        /// <summary>
        /// Overridden. Called when the left, right or middle mouse button goes down.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		/// <param name="adjustableArea">If true then take into consideration the AdjustableBorderThickness when performing hit tests</param>
		/// <param name="captureMouseForElement">Used to set which uielement gets messages when the mouse is moved after the current message has been dispatched.</param>
		/// <returns>True if the message was consumed by the element and should not be processed by the base control or the object model</returns>
		protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool retVal = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			this.lastMouseDownButton = e.Button;
		
			return retVal;
		}

        #endregion OnMouseDown

        #region OnMouseUp

        /// <summary>
        /// OnMouseUp
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        /// <returns>True if the message was consumed by the element and should not be processed by the base control or the object model.</returns>
		protected override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			// The day view is notified before base processing runs.
			this.DayView.OnTimeSlotMouseUp();
			return base.OnMouseUp( e );
		}

        #endregion //OnMouseUp

        #endregion //Base Class Overrides

        #region Properties

        /// <summary>
        /// Returns convenient reference to the DayView
        /// </summary>
        internal UltraDayView DayView
        {
            get { return ( UltraDayView ) this.Control; }
        }		
        
        /// <summary>
        /// Returns the timeSlotIndex
        /// </summary>
        internal int TimeSlotIndex
        {
            get { return this.timeSlotIndex; }

            set
            {
                if ( value == this.timeSlotIndex )
                    return;

                this.timeSlotIndex = value;
                this.PrimaryContext = this.DayView.TimeSlots[this.timeSlotIndex];
            }
        }
        
        /// <summary>
        /// Retrieves the overall time slot position amongst all the visible day time slots
        /// </summary>
        internal int OverallPosition
        {
            get
            {
                // Flattens day and slot into one index, e.g. day 2 with 48 slots per day and slot
                // 5 gives 101.
                int visibleDayIndex = this.DayView.VisibleDays.GetIndexOf( this.VisibleDay );
                return ( ( visibleDayIndex * this.DayView.TotalTimeSlots ) + this.TimeSlotIndex );
            }
        }
        
        /// <summary>
        /// Retrieves the time slot that this UIElement represents
        /// </summary>
        internal TimeSlot TimeSlot
        {
            get { return this.DayView.TimeSlots[this.TimeSlotIndex]; }
        }
        
        /// <summary>
        /// Returns whether this time slot is the first in the day or not
        /// </summary>
        internal bool IsFirstTimeSlot
        {
            get { return this.isFirstTimeSlot; }
            set { this.isFirstTimeSlot = value; }
        }		

		/// <summary>
		/// Retrieves whether this time slot is in the first visible day or not
		/// </summary>
		internal bool InFirstVisibleDay
		{
			get { return this.inFirstVisibleDay; }
			set	{ this.inFirstVisibleDay = value; }
		}
        /// <summary>
        /// Returns the start time and date of this time slot
        /// </summary>
        internal DateTime StartDateTime
        {
            get
            {
                DateTime day = ( DateTime ) this.Parent.GetContext( typeof( DateTime ) );
                // Combines the parent day's date with the slot's hour and minute, dropping
                // seconds.
                return new DateTime( day.Year, day.Month, day.Day, this.TimeSlot.StartTime.Hour, this.TimeSlot.StartTime.Minute, 0 );
            }
        }
        
        /// <summary>
        /// Returns the end time and date of this time slot
        /// </summary>
        internal DateTime EndDateTime
        {
            get
            {
                DateTime day = ( DateTime ) this.Parent.GetContext( typeof( DateTime ) );
                // An end time of midnight stays on the same date, so it can fall before
                // StartDateTime.
                return new DateTime( day.Year, day.Month, day.Day, this.TimeSlot.EndTime.Hour, this.TimeSlot.EndTime.Minute, 0 );
            }
        }
        
        /// <summary>
        /// Returns whether the TimeSlot that this element represents is currnetly selected
        /// </summary>
        internal bool IsSelected
        {
            get { return this.DayView.IsDateTimeInSelectedTimeSlotRange( this.StartDateTime ); }
        }
        
        /// <summary>
        /// Returns the visible day in which this TimeSlot UIElement is located
        /// </summary>
        internal VisibleDay VisibleDay
        {
            get { return this.DayView.VisibleDays[this.StartDateTime.Date]; }
        }

        #endregion //Properties

        #region Methods

        #region GetPortionOfTimeSlotUsedByAllDayEvents

        /// <summary>
        /// Returns whether this timeslot is used for an AllDayEvent, the start and ending pixel indicating the portion used (or unused)
        /// </summary>
        /// <param name="returnStartPixel">The pixel within the timeslot that the time that is used for an AllDayEvent starts</param>
        /// <param name="returnEndPixel">The pixel within the timeslot that the time that is used for an AllDayEvent ends</param>
        /// <returns>True if a portion of this timeslot is used by an AllDayEvent</returns>
        internal bool GetPortionOfTimeSlotUsedByAllDayEvents( ref int returnStartPixel, ref int returnEndPixel )
        {
            // First, check if this time slot overlaps with any AllDayEvents
            // store the earliest start time and latest end time for the events that intersect this time slot
            int startBufferTime = 99;
            int endBufferTime = -1;

			foreach ( AllDayEvent allDayEvent in this.DayView.AllDayEventManager.Events )
			{
				// Only consider appointments that are not all day events but are displayed in the all day event area
				if ( allDayEvent.EventReference is Appointment && !((Appointment)allDayEvent.EventReference).AllDayEvent &&
					this.DayView.DisplayAppointmentInAllDayEventArea((Appointment)allDayEvent.EventReference) )
				{
					// Overlap is tested by either slot endpoint falling inside the event, with
					// both ends inclusive.
					if ((this.StartDateTime >= allDayEvent.StartTime && this.StartDateTime <= allDayEvent.EndTime) ||
						(this.EndDateTime >= allDayEvent.StartTime && this.EndDateTime <= allDayEvent.EndTime))
					{
						if ( allDayEvent.StartTime <= this.StartDateTime )
							startBufferTime = 0;
						else
						{
							TimeSpan difference = allDayEvent.StartTime - this.StartDateTime;
							if ( difference.TotalMinutes < startBufferTime )
								startBufferTime = Convert.ToInt32( difference.TotalMinutes );
						}

						// The end is clamped to the last minute of the slot, e.g. 29 for a
						// 30-minute interval.
						if ( allDayEvent.EndTime >= this.EndDateTime )
							endBufferTime = (int) this.DayView.TimeSlotInterval - 1;
						else
						{
							TimeSpan difference = allDayEvent.EndTime - this.StartDateTime;
							if ( difference.TotalMinutes > endBufferTime )
								endBufferTime = Convert.ToInt32( difference.TotalMinutes );
						}

						// if the start and end times were 0 and the timeslot interval - 1, at the bare minimum, then there's no need
						// to check other AllDayEvents
						if ( (startBufferTime == 0) && (endBufferTime == ( (int)this.DayView.TimeSlotInterval - 1 )) )
							break;
					}
				}
			}

            // If there's an intersection, then return where the beginning and ending pixels are
            if ((startBufferTime != 99) && (endBufferTime != -1))
            {
                // Minutes convert to pixels in proportion. With a 30-minute interval, a 20-pixel
                // slot height and buffers of 10 and 29, the range is 7 to 19 after rounding.
                float timeFrameFilledPercent = (float) startBufferTime / (float) (int) this.DayView.TimeSlotInterval;
                returnStartPixel = Convert.ToInt32( timeFrameFilledPercent * this.DayView.TimeSlotHeight );

                timeFrameFilledPercent = (float) endBufferTime / (float) (int) this.DayView.TimeSlotInterval;
                returnEndPixel = Convert.ToInt32( timeFrameFilledPercent * this.DayView.TimeSlotHeight );

                return true;
            }

            // Otherwise, no portion of the timeslot is used
            return false;
        }
		
		#endregion //GetPortionOfTimeSlotUsedByAllDayEvents

		#region IsXCoordinateInElement

		/// <summary>
		/// Determines whether a given x-coordinate value is contained within the bounds of the element
		/// </summary>
		/// <param name="xCoordinate">The x coordinate to check for</param>
		/// <returns>Returns true if the x-coordinate is within the bounds of the element</returns>
        internal bool IsXCoordinateInElement(int xCoordinate)
		{
			Rectangle rectangle = this.Rect;
			// Only the x value is really tested; the element's own top is passed as y so the check
			// always passes vertically.
			return rectangle.Contains( xCoordinate, this.Rect.Top );
		}

        #endregion //IsXCoordinateInElement

        #region IsYCoordinateInElement

		/// <summary>
		/// Determines whether a given y-coordinate value is contained within the bounds of the element
		/// </summary>
		/// <param name="yCoordinate">The y coordinate to check for</param>
		/// <returns>Returns true if the y-coordinate is within the bounds of the element</returns>
		internal bool IsYCoordinateInElement(int yCoordinate)
		{
			Rectangle rectangle = this.Rect;
			// Only the y value is really tested; the element's own left is passed as x so the
			// check always passes horizontally.
			return rectangle.Contains( this.Rect.Left, yCoordinate );
		}

		#endregion //IsYCoordinateInElement

		#endregion Methods
        
    }
}
