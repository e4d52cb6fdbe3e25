namespace Infragistics.Win.UltraWinSchedule.DayView
{
	using System;
	using System.Collections;
	using System.Drawing;
	using Infragistics.Win;
    using System.Globalization;
    using System.Text.RegularExpressions;

	/// <summary>
	/// UIElument for a single time slot descriptor (multiple time slot descriptors make up the time slot descriptor area)
	/// </summary>
    public class TimeSlotDescriptorUIElement : UIElement
    {
        #region Private Members

        private int firstTimeSlotIndex;

        private int firstVisibleTimeSlotIndex;

        private bool isFirstDescriptor;

        private bool isFirstCompletelyVisibleDescriptor;

        private bool isLastDescriptor;

        private System.Windows.Forms.MouseButtons lastMouseDownButton;

        internal static readonly string SMALL_FONT_NAME = "Tahoma";
        internal static readonly int SMALL_FONT_SIZE = 8;
        internal static readonly DefaultableBoolean SMALL_FONT_BOLD = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean SMALL_FONT_ITALIC = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean SMALL_FONT_UNDERLINE = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean SMALL_FONT_STRIKEOUT = DefaultableBoolean.False;

        internal static readonly string LARGE_FONT_NAME = "Tahoma";
        internal static readonly int LARGE_FONT_SIZE = 16;
        internal static readonly DefaultableBoolean LARGE_FONT_BOLD = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean LARGE_FONT_ITALIC = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean LARGE_FONT_UNDERLINE = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean LARGE_FONT_STRIKEOUT = DefaultableBoolean.False;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        /// <param name="firstTimeSlotIndex">Index of the first timeslot in the DayView.TimeSlots collection that is allocated to this descriptor</param>
        /// <param name="firstVisibleTimeSlotIndex">Index of the first timeslot allocated to this descriptor that is visible</param>
        /// <param name="isFirstDescriptor">True if this is the first descriptor to be displayed in the TimeSlotDescriptorArea</param>
        /// <param name="isFirstCompletelyVisibleDescriptor">True if this is the first descriptor to be displayed in the TimeSlotDescriptorArea that is completely visible</param>
        /// <param name="isLastDescriptor">True if this is the last descriptor to be displayed in the TimeSlotDescriptorArea</param>
        public TimeSlotDescriptorUIElement( UIElement parent, int firstTimeSlotIndex, int firstVisibleTimeSlotIndex, bool isFirstDescriptor, bool isFirstCompletelyVisibleDescriptor, bool isLastDescriptor ) : base( parent )
        {
            this.firstTimeSlotIndex = firstTimeSlotIndex;
            this.firstVisibleTimeSlotIndex = firstVisibleTimeSlotIndex;
            this.isFirstDescriptor = isFirstDescriptor;
			this.isFirstCompletelyVisibleDescriptor	= isFirstCompletelyVisibleDescriptor;
            this.isLastDescriptor = isLastDescriptor;
        }

        #endregion //Constructor

        #region Base Class Overrides

        #region PositionChildElements

        /// <summary>
        /// Posititions child elements
        /// </summary>
        protected override void PositionChildElements()
        {
			ArrayList existingItems = this.ChildElements;
			this.childElementsCollection = null;
            // Reuses the HourUIElement from the previous layout pass when one exists, so repeated
            // positioning does not allocate a new element each time; the old list was captured
            // before the child collection was cleared.
            HourUIElement hourTextElement = (HourUIElement)UIElement.ExtractExistingElement( existingItems, typeof( HourUIElement ), true ); 
            if ( null == hourTextElement )
                hourTextElement = new HourUIElement( this );

            // The culture is read at layout time, so designators and separators follow the current
            // thread culture on each pass.
            DateTimeFormatInfo dateTimeFormat = DateTimeFormatInfo.CurrentInfo;

            // Cache off the hour pattern before the loop.
            string hourPattern = HourPattern;

            // Set the text, position and add the child HourUIElement
            if ( this.DayView.TimeSlotsPerDescriptor > 1 )
            {
				// Set the text and position the Hour UIElement
				hourTextElement.Text = this.FirstTimeSlot.StartTime.ToString( hourPattern ).Trim();
                // Hour text is right-aligned in a box placed to the left of the short divider line
                // and minute label; the extra 2 pixels of width keep the measured hour size from
                // clipping.
                Rectangle hourTextRect = this.RectInsideBorders;
                hourTextRect.X = this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding -
                    this.DayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength -
                    ( this.DayView.TimeSlotDescriptorAreaMetrics.HourSize.Width + 2 );
                // Moves the hour box 8 pixels right of its computed spot, so it overlaps part of
                // the short divider line area.
                hourTextRect.X += 8;
                hourTextRect.Width = this.DayView.TimeSlotDescriptorAreaMetrics.HourSize.Width + 2;
                hourTextElement.Rect = hourTextRect;
                hourTextElement.TextHAlign = Infragistics.Win.HAlign.Right;
                hourTextElement.TextVAlign = Infragistics.Win.VAlign.Middle;
                this.ChildElements.Add( hourTextElement );

                // Get the MinuteUIElement
				MinuteUIElement minuteTextElement = (MinuteUIElement)UIElement.ExtractExistingElement(existingItems,typeof(MinuteUIElement),true);
				if (null == minuteTextElement)
                    minuteTextElement = new MinuteUIElement( this );

                // Set the text of the MinuteUIElement
                if ( !Is24Hour && ( this.isFirstCompletelyVisibleDescriptor || this.FirstTimeSlot.StartTime.Hour == 12 ) )
                {
                    // Hours 12 to 23 are PM and hours 0 to 11 are AM.
                    if ( this.FirstTimeSlot.StartTime.Hour > 11 )
                        minuteTextElement.Text = dateTimeFormat.PMDesignator.ToLower( System.Globalization.CultureInfo.CurrentCulture );
                    else
                        minuteTextElement.Text = dateTimeFormat.AMDesignator.ToLower( System.Globalization.CultureInfo.CurrentCulture );
                }
                else
                {
                    // Every other descriptor shows "00", the top-of-hour minute beside the hour
                    // number.
                    minuteTextElement.Text = "00";
                }

                // Set the text, position and add the child MinuteUIElement
                minuteTextElement.TextHAlign = Infragistics.Win.HAlign.Center;
                minuteTextElement.TextVAlign = Infragistics.Win.VAlign.Middle;
                Rectangle minuteTextRect = this.RectInsideBorders;
                minuteTextRect.X = this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding -
                    this.DayView.TimeSlotDescriptorAreaMetrics.MinuteSize.Width;
                // The minute box starts one pixel left of the measured minute width and runs to
                // the right edge.
                minuteTextRect.X -= 1;

                minuteTextRect.Y += 1;
                // Covers exactly the first slot's height, less one pixel for the divider line
                // drawn at the top.
                minuteTextRect.Height = this.DayView.TimeSlotHeight - 1;
                minuteTextRect.Width = this.RectInsideBorders.Right - minuteTextRect.X;
                minuteTextElement.Rect = minuteTextRect;
                this.ChildElements.Add( minuteTextElement );
            }
            else
            {
                // With one slot per descriptor, hour and minutes share a single label, e.g.
                // "9:00", "13:00", "12 AM" or "12 PM".
                string label = this.FirstTimeSlot.StartTime.ToString( hourPattern ).Trim();

                int hour = this.FirstTimeSlot.StartTime.Hour;

                // Append the minutes, unless this is midnight or noon on a
                // 12 hour clock, in which case append the AM or PM designator.
                if (Is24Hour || hour % 12 != 0)
                {
                    label += DateTimeFormatInfo.CurrentInfo.TimeSeparator;
                    label += "00";
                }
                    // If it's midnight, then use "AM"
                else if (hour == 0)
                {
                    label = string.Format("{0} {1}", label, dateTimeFormat.AMDesignator);
                }
                    // Otherwise, it's noon, so use "PM"
                else
                {
                    label = string.Format("{0} {1}", label, dateTimeFormat.PMDesignator);
                }

                hourTextElement.Text = label;
                Rectangle hourTextRect = this.RectInsideBorders;
                // Leaves a 5 pixel gap between the right-aligned label and the descriptor's right
                // edge.
                hourTextRect.Width -= 5;

                hourTextRect.Y += 1;
                hourTextRect.Height = this.DayView.TimeSlotHeight - 1; 
                hourTextElement.Rect = hourTextRect;
                hourTextElement.TextHAlign = Infragistics.Win.HAlign.Right;
                hourTextElement.TextVAlign = Infragistics.Win.VAlign.Middle;
                this.ChildElements.Add( hourTextElement );
            }
        }

        #endregion //PositionChildElements

        #region FirstTimeSlot

        /// <summary>
        /// Returns the first TimeSlot allocated to this descriptor
        /// </summary>
		public TimeSlot FirstTimeSlot
		{ 
			get
			{
                // FirstTimeSlotIndex can be set after construction, so the index is checked
                // against the current TimeSlots count on each read; an index past the end throws
                // ArgumentException.
                if ( this.firstTimeSlotIndex > this.DayView.TimeSlots.Count - 1 )
					throw new ArgumentException();

				return this.DayView.TimeSlots[this.firstTimeSlotIndex];
			}
		}

        #endregion //FirstTimeSlot

        #region DrawBackColor

        /// <summary>
        /// Suppresses drawing of the background
        /// </summary>
        /// <param name="drawParams">Contains information in effect at the time of the draw request</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // Do not draw the background
            return;
        }

        #endregion //DrawBackColor

        #region DrawForeground

        /// <summary>
        /// Draws the divider lines and the minute labels of the descriptor
        /// </summary>
        /// <param name="drawParams">Contains information in effect at the time of the draw request</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            Pen borderPen = drawParams.GetPen( DrawCache.PenType.Border, this.DayView.TimeSlotDescriptorAreaDividerLineColor );
            // This brush and the font below are created here and disposed at the end of the
            // method; the border pen comes from the draw cache and is not disposed here.
            Brush textBrush = new SolidBrush( this.DayView.TimeSlotDescriptorAppearance.ForeColor );

            // Only Bold and Italic are taken from the appearance font; size is fixed at 8.25 and
            // underline and strikeout are ignored.
            bool specifiedFontItalic = ( this.DayView.TimeSlotDescriptorAppearance.FontData.Italic == DefaultableBoolean.True );
            bool specifiedFontBold = ( this.DayView.TimeSlotDescriptorAppearance.FontData.Bold == DefaultableBoolean.True );
            bool useFontBoldItalic = ( specifiedFontItalic && specifiedFontBold );
            string specifiedFontName = this.DayView.TimeSlotDescriptorAppearance.FontData.Name;
            Font font = null;

            // Create the font
            try
            {
                // Font creation is guarded because the appearance font name can fail to build a
                // Font; any failure falls back to Arial at the same size.
                if ( useFontBoldItalic )
                    font = new Font( specifiedFontName, 8.25f, FontStyle.Bold | FontStyle.Italic );
                else if ( specifiedFontItalic )
                    font = new Font( specifiedFontName, 8.25f, FontStyle.Italic );
                else if ( specifiedFontBold )
                    font = new Font( specifiedFontName, 8.25f, FontStyle.Bold );
                else
                    font = new Font( specifiedFontName, 8.25f );
            }
            catch
            {
                font = new Font( "Arial", 8.25f );
            }

            // Draw the top border
            drawParams.Graphics.DrawLine( borderPen,
                new Point( this.RectInsideBorders.X + this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding,
                this.RectInsideBorders.Y ), new Point( this.RectInsideBorders.Right - 
                this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding - 0,
                this.RectInsideBorders.Y ) );

            // Now draw each of the individual timeslot indicators inbetween the timeslot descriptors
            for ( int i = 0; i < this.DayView.TimeSlotsPerDescriptor; i++ )
            {
                // draw a full line only where the slot starts at the top of the descriptor area
                int top = this.RectInsideBorders.Y + i * this.DayView.TimeSlotHeight;
                // A full-width line is drawn at a slot top only where it lines up with the top of
                // the descriptor area, so the first visible boundary gets a complete line even
                // when the descriptor is scrolled part-way out.
                if ( top == this.ControlElement.GetDescendant( typeof( Infragistics.Win.UltraWinSchedule.DayView.TimeSlotDescriptorAreaUIElement ) ).Rect.Top )
                    drawParams.Graphics.DrawLine( borderPen,
                        new Point( this.RectInsideBorders.X + this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding,
                        top ), new Point( this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding - 0,
                        top ) );

                // for the last one, do the one before
                // if there is only one timeslot per descriptor, then this is the last one, so don't do it twice
                if ( i != this.DayView.TimeSlotsPerDescriptor - 1 )
                {
                    // In time-selection combo mode only the short tick is drawn, with no minute
                    // number.
                    if ( this.DayView.UseAsTimeSelectionComboControl )
                        drawParams.Graphics.DrawLine( borderPen,
                        new Point( this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength + 10,
                        this.RectInsideBorders.Y + ( i + 1 ) * this.DayView.TimeSlotHeight ), new Point( this.RectInsideBorders.Right - 
                        this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding - 0, this.RectInsideBorders.Y + 
                        ( i + 1 ) * this.DayView.TimeSlotHeight ) );
                    else
                    {
                        Point drawingPoint = new Point( this.RectInsideBorders.Right - 
                            this.DayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength + 3,
                            this.RectInsideBorders.Y + ( i + 1 ) * this.DayView.TimeSlotHeight + 2 );

                        string text = "";

                        // Minute labels split the hour evenly by slot count: with 4 slots per
                        // descriptor the ticks read 15, 30, 45; with 6 they read 10, 20, 30, 40,
                        // 50. Values below 10 get a leading zero, e.g. "05" with 12 slots. Integer
                        // division truncates when 60 is not a multiple of the slot count.
                        if (((60 / this.DayView.TimeSlotsPerDescriptor) * (i + 1)) < 10)
                            text += "0";

                        text += ((60 / this.DayView.TimeSlotsPerDescriptor) * (i + 1)).ToString();

                        drawParams.Graphics.DrawString(text, font, textBrush, drawingPoint);
                        drawParams.Graphics.DrawLine( borderPen,
                        new Point( this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength + 10,
                        this.RectInsideBorders.Y + ( i + 1 ) * this.DayView.TimeSlotHeight ), new Point( this.RectInsideBorders.Right - 
                        this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding - 0, this.RectInsideBorders.Y + 
                        ( i + 1 ) * this.DayView.TimeSlotHeight ) );
                    }
                }
            }

            // Draw the bottom border of the descriptor if this is the last descriptor to be drawn
            if ( this.IsLastDescriptor )
            {
                // Only the last descriptor draws its bottom edge; the others rely on the next
                // descriptor's top border.
                drawParams.Graphics.DrawLine( borderPen,
                    new Point( this.RectInsideBorders.X + this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding,
                    this.RectInsideBorders.Bottom ), new Point( this.RectInsideBorders.Right - 
                    this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding - 0,
                    this.RectInsideBorders.Bottom ) );
            }

            textBrush.Dispose();
            font.Dispose();
        }

        #endregion //DrawForeground

        #region OnDoubleClick

        /// <summary>
        /// Handles the OnDoubleClick event
        /// </summary>
		/// <param name="adjustableArea">If true then take into consideration the AdjustableBorderThickness when performing hit tests</param>
        protected override void OnDoubleClick( bool adjustableArea )
        {
            base.OnDoubleClick( adjustableArea );

            // The button is recorded in OnMouseDown, so a double-click with the right or middle
            // button does not open the dialog.
            if ( this.DayView.AutoAppointmentDialog && this.lastMouseDownButton == System.Windows.Forms.MouseButtons.Left )
            {
                // End any in-place edit that is in progress
                this.DayView.InPlaceApptEditManager.EndCurrentEdit( true ); 

                // Create a new appointment starting at the time that was double clicked on
                Point currentLocation = this.DayView.PointToClient( System.Windows.Forms.Cursor.Position );
                // The descriptor is not itself a slot, so the cursor position is mapped to the
                // nearest time slot; if none is found, nothing opens.
                TimeSlotUIElement nearestTimeSlot = this.DayView.TimeSlotNearestPoint(
                    currentLocation, false );
                if ( null != nearestTimeSlot )
                    this.DayView.DisplayAppointmentDialog( false, nearestTimeSlot.StartDateTime );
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
			// Stored for OnDoubleClick, which only reads the button and has no event args.
			this.lastMouseDownButton = e.Button;
		
			return retVal;
		}

        #endregion OnMouseDown

        #region SelectableItem

		/// <summary>
		/// ISelectableItem of the TimeSlotUIElement nearest the cursor
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
                // Selection from the descriptor column picks the slot nearest the cursor; returns
                // null when no slot is near.
                Point currentLocation = this.DayView.PointToClient( System.Windows.Forms.Cursor.Position );
                TimeSlotUIElement nearestTimeSlot = this.DayView.TimeSlotNearestPoint(
                    currentLocation, false );
                if ( null != nearestTimeSlot )
                    return nearestTimeSlot.SelectableItem;
                return null;
			}
		}

        #endregion //SelectableItem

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
        /// Returns or sets the firstTimeSlotIndex
        /// </summary>
        internal int FirstTimeSlotIndex
        {
            get { return this.firstTimeSlotIndex; }

            set
            {
                this.firstTimeSlotIndex = value;
            }
        }		
        
        /// <summary>
        /// Returns or sets the firstVisibleTimeSlotIndex
        /// </summary>
        internal int FirstVisibleTimeSlotIndex
        {
            get { return this.firstVisibleTimeSlotIndex; }

            set
            {
                this.firstVisibleTimeSlotIndex = value;
            }
        }		
        
        /// <summary>
        /// Returns or sets the isFirstDescriptor flag
        /// </summary>
        internal bool IsFirstDescriptor
        {
            get { return this.isFirstDescriptor; }

            set
            {
                this.isFirstDescriptor = value;
            }
        }		
		
		/// <summary>
		/// Returns or sets the whether this is the first descriptor UIElement that will be shown that is completely visible
		/// </summary>
		internal bool IsFirstCompletelyVisibleDescriptor
		{
			get { return this.isFirstCompletelyVisibleDescriptor; }

			set
			{
				this.isFirstCompletelyVisibleDescriptor = value;
			}
		}		

        /// <summary>
        /// Returns or sets the isLastDescriptor flag
        /// </summary>
        internal bool IsLastDescriptor
        {
            get { return this.isLastDescriptor; }

            set
            {
                this.isLastDescriptor = value;
            }
        }

        #endregion //Properties

        #region HourPattern

        private static string HourPattern
        {
            get
            {
                // Cache the regex
                if ( regex == null )
                    regex = new Regex( "(h+|H+)", RegexOptions.Compiled );
                         
                // Takes the first run of 'h' or 'H' in the culture's long time pattern, e.g. "h",
                // "hh" or "HH".
                Match match = regex.Match( DateTimeFormatInfo.CurrentInfo.LongTimePattern );
                if ( !match.Success )
                    return "h ";
                if ( match.Captures[ 0 ].Length == 1 )
                    return match.Captures[ 0 ].Value + ' ';
                return match.Captures[ 0 ].Value;
            }
        }
        
        #endregion //HourPattern

        #region Is24Hour

        private static bool Is24Hour
        {
            get
            {
                // The clock counts as 24-hour only when the hour pattern uses upper-case 'H'; the
                // "h " fallback counts as 12-hour.
                string timeElement = HourPattern;
                return timeElement != null && timeElement.IndexOf( 'H' ) >= 0;
            }
        }

        #endregion Is24Hour

		#region Private Members

		/// <summary>
		/// Built lazily and shared by all instances; it does not depend on culture, so building it
		/// once is enough.
		/// </summary>
		private static Regex regex = null;

		#endregion Private Members

    }
}
