using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
    #region CalendarLookConverter Class


    /// <summary>
    /// Localization converter class for the UltraCalendarLook members.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CalendarLookConverter : System.ComponentModel.ComponentConverter
    {
        /// <summary>
        /// Initializes a new <b>CalendarLookConverter</b>
        /// </summary>
        public CalendarLookConverter() : base ( typeof( UltraCalendarLook ) )
        {
        }

        /// <summary>
        /// Gets whether the object supports properties
        /// </summary>
        /// <param name="context">The context in which the function is being called. </param>
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Returning false hides the look's properties from property browsing.
            return false;
        }
    }


    #endregion
}

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    #region AllDayEventAreaDayUIElement Class


    /// <summary>
    /// Class encapsulating the drawing code and behavior for the <see cref="UltraDayView"/> all day event area day.
    /// </summary>
    /// <remarks>
    /// The element hierarchy for the UltraDayView ... (* - optional element)
    /// <para>UltraDayViewUIElement</para>
    /// <para>--CalendarHeaderMonthYearUIElement*</para>
    /// <para>--ScrollableAreaUIElement*</para>
    /// <para>----CalendarHeaderUIElement*</para>
    /// <para>------CalendarHeaderVisibleDayUIElement*(repeated for all visible days)</para>
    /// <para>--VisibleDayAreaUIElement*</para>
    /// <para>----DayNumberDayUIElement*(repeated for all visible days)</para>
    /// <para>----AllDayEventAreaUIElement*</para>
    /// <para>------AllDayEventAreaDayUIElement(repeated for each day)</para>
    /// <para>--------AllDayEventUIElement*</para>
    /// <para>----TimeBlockAreaUIElement*</para>
    /// <para>------TimeRulerDayUIElement(repeated for each day)</para>
    /// <para>--------TimeRulerTimeUIElement*(repeated for each day)</para>
    /// <para>------DayUIElement*(repeated for each day)</para>
    /// <para>--------DayTimeBlockUIElement*(repeated for each day)</para>
    /// <para>----------TimeBlockUIElement</para>
    /// <para>--------DayAreaAppointmentUIElement*(repeated for each day)</para>
    /// <para>--------UDCellUIElement*(repeated for each day)</para>
    /// <para>--HScrollBarUIElement</para>
    /// <para>----ScrollArrowLeftUIElement</para>
    /// <para>----ScrollArrowRightUIElement</para>
    /// <para>----ScrollTrackButtonUIElement</para>
    /// <para>----ScrollThumbUIElement</para>
    /// </remarks>
    public class AllDayEventAreaDayUIElement : UIElement
    {
        #region Private/Internal Members


        private int visibleDayIndex;

        private MouseButtons lastMouseDownButton = MouseButtons.None;


        #endregion // Private/Internal Member


        #region Constructor

        /// <summary>
        /// Creates a new instance of AllDayEventAreaDayUIElement.
        /// </summary>
        /// <param name="parent">The UIElement that is the logical parent for this UIElement.</param>
        /// <param name="visibleDayIndex">The visible day index.</param>
        public AllDayEventAreaDayUIElement(UIElement parent, int visibleDayIndex)
            : base(parent)
        {
            this.visibleDayIndex = visibleDayIndex;
            // The visible day becomes this element's context. The setter of VisibleDayIndex keeps
            // it in sync when the element is reused.
            this.PrimaryContext = this.DayView.VisibleDays[visibleDayIndex];
        }

        #endregion Constructor

        #region DrawImageBackground

        /// <summary>
        /// Called to draw the background image of this element.
        /// </summary>
        /// <param name="drawParams">Parameter passed in DrawBackColor().  Contains immediately relevant data for drawing the UIElement.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            UltraDayView dayView = this.Control as UltraDayView;

            if (dayView != null)
            {
                if (dayView.HasAllDayEventAreaAppearance)
                {
                    AppearanceData appearanceData = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.ImageBackground;
                    // After the resolve, the image-background flag is clear only if the all-day
                    // area appearance supplied an image. Only then is the base image drawn in this
                    // cell.
                    dayView.ResolveAllDayEventAreaAppearance(ref appearanceData, ref flags);

                    // If AllDayEventArea has ImageBackground specified then draw it
                    if (flags == AppearancePropFlags.Empty)
                        base.DrawImageBackground(ref drawParams);
                }
            }
        }

        #endregion DrawImageBackground

        #region DrawBorders

        /// <summary>
        /// Called to draw the borders of this element.
        /// </summary>
        /// <param name="drawParams">Parameter passed in DrawBorders().  Contains immediately relevant data for drawing the UIElement.</param>
        /// <remarks>By default this method calls DrawBorders() only if ShouldDrawBorders is true, which uses the value of the HasBorder flag
        /// to determine whether or not to draw the borders.</remarks>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Don't draw any borders, the AllDayEventAreaUIElement handles this.
        }


        #endregion DrawBorders

        #region DrawForeground

        /// <summary>
        /// Called to draw the foreground of this element.
        /// </summary>
        /// <remarks>Derived elements that do not want to draw a foreground can override this method and simply return.
        /// <br />The task performed by  DrawForeground() include things like drawing borders and images.</remarks>
        /// <param name="drawParams">Parameter passed in DrawForeground().  Contains immediately relevant data for drawing the UIElement.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // Do nothing   
        }


        #endregion DrawForeground

        #region InitAppearance

        /// <summary>
        /// Called before obtaining the UIElement's AppearanceData, this is an opportunity for the element to set some appearance properties
        /// which are initially set to their Default value and prior to merging other appearances.
        /// </summary>
        /// <param name="appearance">AppearanceData that should be overidden.</param>
        /// <param name="requestedProps">Flags that specify which property values are required for this element.</param>
        /// <remarks>
        /// <para class="body">This method was introduced in order to make it easier to override processing that can normally 
        /// be handled by obtaining and merging element appearances.Specifically, this method is intended to allow a UIElement 
        /// to set an undefault value for an appearance property before any appearances are merged. Deriving from UIElement 
        /// and overriding this method allows access to the actual appearance array which can then set the values of specific 
        /// appearance properties.</para>
        /// <para class="body">UIElement's implementation of InitAppearance() sets an appearance's <b>BackColor</b> to Transparent and 
        /// the BorderColor to Empty and it also sets the BackColorDisabled and BorderColorDisabled to the same values as the 
        /// BackColor and BorderColor respectively.</para>
        /// <para class="body">This method will always be invoked by the UIElements framework before determining the appearance data for 
        /// the element as well as anytime the appearance is invalidated (such as when DirtyAppearance() is called).</para>
        /// </remarks>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // A selected day gets SelectedVisibleDayAppearance first. It then falls back to a
            // white vertical gradient only for values that appearance left unset, and the control
            // Appearance fills in the rest.
            if (((Infragistics.Shared.ISelectableItem)this.DayView.VisibleDays[visibleDayIndex]).IsSelected)
            {
                if (this.DayView.HasSelectedVisibleDayAppearance)
                    this.DayView.SelectedVisibleDayAppearance.MergeData(ref appearance, ref requestedProps);

                if(!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Color.White;
                    // Clearing the flag marks BackColor as resolved, so later merges do not
                    // override this default.
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                }

                if (this.DayView.HasAppearance)
                    this.DayView.Appearance.MergeData(ref appearance, ref requestedProps);
            }
            else
            {
                // Unselected day cells are transparent, so the area's own background and image
                // show through.
                appearance.BackColor = Color.Transparent;
                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
            }
        }


        #endregion InitAppearance

        #region OnDoubleClick

        /// <summary>
        /// Called when the UIElement is double clicked.
        /// </summary>
        /// <param name="adjustableArea">Indicates that the mouse is in an ajustable area border.</param>
        /// <remarks>
        /// <para class="body">The default behavior of this method is to determine the day column in the parent ViewArea 
        /// that the coordinates of the double click are in, convert the time that the location maps to and call UltraCalendarInfo.DisplayAppointmentDialog(). 
        /// This action will only occur if the AutoAppointmentDialog property is set to true.</para>
        /// </remarks>
        protected override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick(adjustableArea);

            // Only a left-button double-click opens the dialog. The button comes from the last
            // OnMouseDown, because OnDoubleClick is not given the mouse button.
            if (this.DayView.AutoAppointmentDialog && this.lastMouseDownButton == MouseButtons.Left)
            {
                // Any in-place edit is committed before the dialog opens.
                this.DayView.InPlaceApptEditManager.EndCurrentEdit(true);

                UltraDayView dayView = this.Control as UltraDayView;

                // The new appointment runs from the start of the clicked day to 30 minutes later.
                dayView.CalendarInfo.DisplayAppointmentDialog(dayView.VisibleDays[this.VisibleDayIndex].Date,
                                                              dayView.VisibleDays[this.VisibleDayIndex].Date.AddMinutes(30),
                                                              true);
            }
        }


        #endregion OnDoubleClick

        #region OnMouseDown

        /// <summary>
        /// Updates adjustableArea to indicate if the mouse event is over an adjustable area's borders
        /// and calls OnMouseDown if the mouseevent isn't over an active scroll arrow.
        /// </summary>
        /// <param name="e">Mouse event args.</param>
        /// <param name="adjustableArea">Indicates that the mouse is in an adjustable area border.</param>
        /// <returns>True if mouse events should be passed to a neighburing UIElement to allow
        /// dragging of the adjustable area's border </returns>
        /// <param name="captureMouseForElement">Determines to which element to capture the mouse for.</param>
        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            bool mouseEventsPassedToNeighbors = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // The button is recorded after the base call, for use by OnDoubleClick.
            this.lastMouseDownButton = e.Button;

            return mouseEventsPassedToNeighbors;
        }


        #endregion OnMouseDown

        #region Properties

        #region Private/Internal Properties

        internal UltraDayView DayView
        {
            get
            {
                return (UltraDayView)this.Control;
            }
        }

        internal int VisibleDayIndex
        {
            get
            {
                return this.visibleDayIndex;
            }
            set
            {
                this.visibleDayIndex = value;
                // Index and context must change together, or the element would report the wrong
                // day.
                this.PrimaryContext = this.DayView.VisibleDays[value];
            }
        }


        #endregion Private/Internal Properties

        #endregion Properties
    }


    #endregion // AllDayEventAreaDayUIElement Class
}

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    #region AllDayEventAreaUIElement Class


    /// <summary>
    /// Class encapsulating the behavior for the all day event area in the <see cref="UltraDayView"/>.
    /// </summary>
    /// <remarks>
    /// <para class="body">The element hierarchy for the UltraDayView ... (* - optional element)</para>
    /// <para class="body">UltraDayViewUIElement</para>
    /// <para class="body">--CalendarHeaderMonthYearUIElement*</para>
    /// <para class="body">--ScrollableAreaUIElement*</para>
    /// <para class="body">----CalendarHeaderUIElement*</para>
    /// <para class="body">------CalendarHeaderVisibleDayUIElement*(repeated for all visible days)</para>
    /// <para class="body">--VisibleDayAreaUIElement*</para>
    /// <para class="body">----DayNumberDayUIElement*(repeated for all visible days)</para>
    /// <para class="body">----AllDayEventAreaUIElement*</para>
    /// <para class="body">------AllDayEventAreaDayUIElement(repeated for each day)</para>
    /// <para class="body">--------AllDayEventUIElement*</para>
    /// <para class="body">----TimeBlockAreaUIElement*</para>
    /// <para class="body">------TimeRulerDayUIElement(repeated for each day)</para>
    /// <para class="body">--------TimeRulerTimeUIElement*(repeated for each day)</para>
    /// <para class="body">------DayUIElement*(repeated for each day)</para>
    /// <para class="body">--------DayTimeBlockUIElement*(repeated for each day)</para>
    /// <para class="body">----------TimeBlockUIElement</para>
    /// <para class="body">--------DayAreaAppointmentUIElement*(repeated for each day)</para>
    /// <para class="body">--------UDCellUIElement*(repeated for each day)</para>
    /// <para class="body">--HScrollBarUIElement</para>
    /// <para class="body">----ScrollArrowLeftUIElement</para>
    /// <para class="body">----ScrollArrowRightUIElement</para>
    /// <para class="body">----ScrollTrackButtonUIElement</para>
    /// <para class="body">----ScrollThumbUIElement</para>
    /// </remarks>
    public class AllDayEventAreaUIElement : UIElement
    {
        #region Constants

        internal static readonly int ALLDAYEVENT_SIDE_PADDING = 4;

        internal static readonly int ALLDAYEVENT_VERTICAL_PADDING = 2;


        #endregion // Constants

        #region Constructor

        /// <summary>
        /// Creates a new instance of AllDayEventAreaUIElement.
        /// </summary>
        /// <param name="parent">The UIElement that is the logical parent for this UIElement.</param>
        public AllDayEventAreaUIElement(UIElement parent)
            : base(parent)
        {
        }
        #endregion Constructor

        #region InitAppearance

        /// <summary>
        /// Called before obtaining the UIElement's AppearanceData, this is an opportunity for the element to set some appearance properties
        /// which are initially set to their Default value and prior to merging other appearances.
        /// </summary>
        /// <param name="appearance">AppearanceData that should be overidden.</param>
        /// <param name="requestedProps">Flags that specify which property values are required for this element.</param>
        /// <remarks>
        /// <para class="body">This method was introduced in order to make it easier to override processing that can normally 
        /// be handled by obtaining and merging element appearances.Specifically, this method is intended to allow a UIElement 
        /// to set an undefault value for an appearance property before any appearances are merged. Deriving from UIElement 
        /// and overriding this method allows access to the actual appearance array which can then set the values of specific 
        /// appearance properties.</para>
        /// <para class="body">UIElement's implementation of InitAppearance() sets an appearance's <b>BackColor</b> to Transparent and 
        /// the BorderColor to Empty and it also sets the BackColorDisabled and BorderColorDisabled to the same values as the 
        /// BackColor and BorderColor respectively.</para>
        /// <para class="body">This method will always be invoked by the UIElements framework before determining the appearance data for 
        /// the element as well as anytime the appearance is invalidated (such as when DirtyAppearance() is called).</para>
        /// </remarks>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Resolve the all day event area appearance of the DayView, this is because we are applying
            // the original appearance to child elements that are drawn after this element therfore they need to 
            // know about the paritent element's Image settings. If we didn't do this, the Image background would be clipped
            // in AllDayEventAreaUIElement only (since it gets drawn before all the other child elements.)
            //
            this.DayView.ResolveAllDayEventAreaAppearance(ref appearance, ref requestedProps);
        }


        #endregion InitAppearance

        #region DrawForeground

        /// <summary>
        /// Called to draw the foreground of this element.
        /// </summary>
        /// <remarks>Derived elements that do not want to draw a foreground can override this method and simply return.
        /// <br />The task performed by  DrawForeground() include things like drawing borders and images.</remarks>
        /// <param name="drawParams">Parameter passed in DrawForeground().  Contains immediately relevant data for drawing the UIElement.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // Draw the cell divider lines.
            Pen borderPen = new Pen(Color.Black, 1);
            // One vertical line is drawn at the left edge of each visible day. No line is drawn
            // after the last day.
            for (int i = 0; i < this.DayView.VisibleDays.Count; i++)
            {
                // With a single visible day, the only line is drawn at the left edge, offset 0.
                int widthOfPreceedingVisibleDays = this.DayView.VisibleDays.Count == 1 ? 0 :
                                                   this.DayView.GetWidthOfPreceedingVisibleDays(i);
                drawParams.Graphics.DrawLine(borderPen,
                    new Point(
                    this.RectInsideBorders.Left + widthOfPreceedingVisibleDays,
                    this.RectInsideBorders.Top),
                    new Point(
                    this.RectInsideBorders.Left + widthOfPreceedingVisibleDays,
                    this.RectInsideBorders.Bottom));
            }
            borderPen.Dispose();
        }

        #endregion DrawForeground

        #region DrawBorders

        /// <summary>
        /// Called to draw the borders of this element.
        /// </summary>
        /// <param name="drawParams">Parameter passed in DrawBorders().  Contains immediately relevant data for drawing the UIElement.</param>
        /// <remarks>By default this method calls DrawBorders() only if ShouldDrawBorders is true, which uses the value of the HasBorder flag
        /// to determine whether or not to draw the borders.</remarks>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Do nothing - draw in parent.
        }


        #endregion DrawBorders

        #region PositionChildElements

        /// <summary>
        /// Called when the element's rectangle has changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">An elements position and size may change for a variety of reasons such as scrolling or a 
        /// resizing of the control. In situations where derived classes need to perform calculations or take other action 
        /// when the UIElement is resized, this method should be overridden.</para>
        /// </remarks>
        protected override void PositionChildElements()
        {
            // grab the current element collection for reuse
            //
            UIElementsCollection childElements = this.ChildElements;

            // clear the child element collection but do not release the UIElements
            //
            this.childElementsCollection = null;

            // The old child collection was kept above and the live one reset. Anything not
            // extracted and re-added in this pass is dropped from the element tree.
            Rectangle newRect;

            AllDayEventAreaDayUIElement allDayEventAreaDayUIElement;
            for (int i = 0; i < this.DayView.VisibleDays.Count; i++)
            {
                // Create the AllDayEventAreaDayUIElement.
                allDayEventAreaDayUIElement = UIElement.ExtractExistingElement(childElements, typeof(AllDayEventAreaDayUIElement), true) as AllDayEventAreaDayUIElement;
                if (allDayEventAreaDayUIElement == null)
                    allDayEventAreaDayUIElement = new AllDayEventAreaDayUIElement(this, i);
                else
                    allDayEventAreaDayUIElement.VisibleDayIndex = i;
                // Calculate the rect for the AllDayEventAreaDayUIElement.
                newRect = this.RectInsideBorders;
                // Day cells are inset by one pixel on the left, top and bottom. This keeps the
                // divider lines drawn in DrawForeground from being covered by the cells.
                newRect.X += this.DayView.GetWidthOfPreceedingVisibleDays(i) + 1;
                newRect.Width = this.DayView.GetVisibleDayWidth(i) - 1;
                newRect.Y += 1;
                newRect.Height -=  2;

                allDayEventAreaDayUIElement.Rect = newRect;
                this.ChildElements.Add(allDayEventAreaDayUIElement);
            }

            AllDayEventUIElement allDayEventUIElement;
            foreach (AllDayEvent evt in this.DayView.AllDayEventManager.Events)
            {
                // A negative Row means the event was given no row, so it gets no element and is
                // not drawn.
                if (evt.Row >= 0)
                {
                    // Create the AllDayEventUIElement.
                    allDayEventUIElement = ExtractExistingElement(
                        childElements, 
                        typeof(AllDayEventUIElement), 
                        true) as AllDayEventUIElement;
                    if (allDayEventUIElement == null)
                        allDayEventUIElement = new AllDayEventUIElement(this, evt.EventReference, evt.StartDay, evt.EndDay);
                    else
                    {
                        allDayEventUIElement.AllDayEvent = evt.EventReference;
                        allDayEventUIElement.StartDay = evt.StartDay; 
                        allDayEventUIElement.EndDay = evt.EndDay;
                    }

                    // Calculate the rect for the AllDayEventUIElement.
                    newRect = this.RectInsideBorders;
                    // The bar starts at the left edge of its first day plus the side padding. Its
                    // width is the sum of the covered day widths less padding on both sides. For
                    // example, with 100-pixel days and StartDay 1, EndDay 2, X is Left + 100 + 4
                    // and the width is 200 - 8 = 192.
                    newRect.X += this.DayView.GetWidthOfPreceedingVisibleDays(evt.StartDay) + ALLDAYEVENT_SIDE_PADDING;
                    newRect.Width = 0;
                    for (int i = evt.StartDay; i <= evt.EndDay; i++)
                        newRect.Width += DayView.GetVisibleDayWidth(i);
                    newRect.Width -= 2 * ALLDAYEVENT_SIDE_PADDING;

                    if (evt.EventReference is Appointment)
                    {
                        // When the appointment starts before the first visible day it covers, the
                        // bar is shifted right by one pixel and narrowed to match. This pairs with
                        // BorderSides on AllDayEventUIElement, which leaves the left edge open in
                        // that case.
                        if (((Appointment)evt.EventReference).StartDateTime.Date != this.DayView.VisibleDays[(int)evt.StartDay].Date)
                        {
                            newRect.X += 1;
                            newRect.Width -= 1;
                        }
                        // When the appointment ends after the last visible day it covers, the bar
                        // loses one more pixel of width. This check compares dates only. It does
                        // not use the midnight rule that BorderSides uses.
                        if(((Appointment)evt.EventReference).EndDateTime.Date != this.DayView.VisibleDays[(int)evt.EndDay].Date)
                        {
                            newRect.Width -= 1;
                        }
                    }
                    else if (evt.EventReference is Holiday)
                    {
                        // Holidays get the same one-pixel adjustments as appointments, based on
                        // their StartDate and EndDate.
                        if (((Holiday)evt.EventReference).StartDate.Date != this.DayView.VisibleDays[(int)evt.StartDay].Date)
                        {
                            newRect.X += 1;
                            newRect.Width -= 1;
                        }
                        if(((Holiday)evt.EventReference).EndDate.Date != this.DayView.VisibleDays[(int)evt.EndDay].Date)
                        {
                            newRect.Width -= 1;
                        }
                    }

                    // Events stack vertically by row. Each one starts below the combined height of
                    // all rows above its own.
                    newRect.Y += this.DayView.AllDayEventManager.GetHeightOfPreceedingRows(evt.Row);
                    // The height set here is replaced with 18 when the event element positions its
                    // children.
                    newRect.Height = evt.Height;

                    allDayEventUIElement.Rect = newRect;
                    this.ChildElements.Add(allDayEventUIElement);
                }
            }
        }


        #endregion PositionChildElements

        #region Properties

        #region Private/Internal Properties

        internal UltraDayView DayView
        {
            get
            {
                return (UltraDayView)this.Control;
            }
        }


        #endregion Private/Internal Properties

        #endregion Properties
    }


    #endregion // AllDayEventAreaUIElement Class

    #region AllDayEventUIElement Class


    /// <summary>
    /// Class encapsulating the drawing and behavior for all day events in the <see cref="UltraDayView"/>.
    /// </summary>
    /// <remarks>
    /// The element hierarchy for the UltraDayView ... (* - optional element)
    /// <para>UltraDayViewUIElement</para>
    /// <para>--CalendarHeaderMonthYearUIElement*</para>
    /// <para>--ScrollableAreaUIElement*</para>
    /// <para>----CalendarHeaderUIElement*</para>
    /// <para>------CalendarHeaderVisibleDayUIElement*(repeated for all visible days)</para>
    /// <para>--VisibleDayAreaUIElement*</para>
    /// <para>----DayNumberDayUIElement*(repeated for all visible days)</para>
    /// <para>----AllDayEventAreaUIElement*</para>
    /// <para>------AllDayEventAreaDayUIElement(repeated for each day)</para>
    /// <para>--------AllDayEventUIElement*</para>
    /// <para>----TimeBlockAreaUIElement*</para>
    /// <para>------TimeRulerDayUIElement(repeated for each day)</para>
    /// <para>--------TimeRulerTimeUIElement*(repeated for each day)</para>
    /// <para>------DayUIElement*(repeated for each day)</para>
    /// <para>--------DayTimeBlockUIElement*(repeated for each day)</para>
    /// <para>----------TimeBlockUIElement</para>
    /// <para>--------DayAreaAppointmentUIElement*(repeated for each day)</para>
    /// <para>--------UDCellUIElement*(repeated for each day)</para>
    /// <para>--HScrollBarUIElement</para>
    /// <para>----ScrollArrowLeftUIElement</para>
    /// <para>----ScrollArrowRightUIElement</para>
    /// <para>----ScrollTrackButtonUIElement</para>
    /// <para>----ScrollThumbUIElement</para>
    /// </remarks>
    public class AllDayEventUIElement : UIElement
    {
        #region Consts

        internal static readonly string FONT_NAME = "Tahoma";

        internal static readonly int FONT_SIZE = 8;

        internal static readonly DefaultableBoolean FONT_BOLD = DefaultableBoolean.False;

        internal static readonly DefaultableBoolean FONT_ITALIC = DefaultableBoolean.False;

        internal static readonly DefaultableBoolean FONT_UNDERLINE = DefaultableBoolean.False;

        internal static readonly DefaultableBoolean FONT_STRIKEOUT = DefaultableBoolean.False;


        #endregion // Consts

        #region Private/Internal Members

        private int startDay;

        private int endDay;

        #endregion // Private/Internal Member

        #region Constructor

        /// <summary>
        /// Creates a new instance of AllDayEventUIElement.
        /// </summary>
        /// <param name="parent">The UIElement that is the logical parent for this UIElement.</param>
        /// <param name="allDayEvent">The all day event this UIElement represents.</param>
        /// <param name="startDay">The index of the first visible day the event covers.</param>
        /// <param name="endDay">The index of the last visible day the event covers.</param>
        public AllDayEventUIElement(UIElement parent, object allDayEvent, int startDay, int endDay)
            : base(parent)
        {
            this.startDay = startDay;
            this.endDay = endDay;
            this.PrimaryContext = allDayEvent;
        }
        #endregion Constructor

        #region DrawForeground

        /// <summary>
        /// elements always draw their foreground (text).
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // Do nothing, leave drawing of image/text to children.

        }


        #endregion DrawForeground
        #region BorderStyle

        /// <summary>
        /// Returns the border style.
        /// </summary>
        /// <remarks>
        /// <para class="body">The task performed by this method includes drawing any images, text and
        /// borders associated with this element.</para>
        /// </remarks>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
        }


        #endregion BorderStyle

        #region BorderSides

        /// <summary>
        /// Returns or sets the Border3DSide to determine which border sides will be affected by setting the BorderStyle.
        /// </summary>
        /// <remarks>
        /// <para class="body">This property is ignored unless the BorderStyle also is set to a value other than None.</para>
        /// </remarks>
        public override Border3DSide BorderSides
        {
            get
            {
                // Top and bottom are always drawn. Left and right depend on whether the
                // appointment continues beyond the visible range.
                Border3DSide borders = Border3DSide.Top | Border3DSide.Bottom;

                if (this.IsAppointment)
                {
                    Appointment appointment = (Appointment)this.AllDayEvent;

                    // The left border appears only when the appointment starts on the first
                    // visible day it covers. A bar with no left edge shows that the event began
                    // before the visible days.
                    if (appointment.StartDateTime.Date == this.DayView.VisibleDays[this.startDay].Date)
                        borders = borders | Border3DSide.Left; 

                    DateTime endDateTime = this.DayView.VisibleDays[this.endDay].Date;
                    // The right border is drawn only when the appointment ends on the last visible
                    // day it covers. An end time of exactly midnight counts as ending on the
                    // previous day. For example, an appointment ending at 00:00 on the day after
                    // the last visible day still gets its right edge. Without the second test,
                    // that bar would look as if it ran on past the view.
                    if (appointment.EndDateTime.Date == endDateTime ||	
                        (appointment.EndDateTime == appointment.EndDateTime.Date &&
                         appointment.EndDateTime.AddDays(-1) == endDateTime))
                        borders = borders | Border3DSide.Right;
                }
                else
                {
                    // Anything that is not an appointment, such as a holiday, always gets a full
                    // border, whatever days it spans.
                    borders = Border3DSide.All;
                }

                return borders;
            }
        }


        #endregion BorderSides

        #region AllDayEvent

        internal object AllDayEvent
        {
            get
            {
                return this.PrimaryContext;
            }
            set
            {
                this.PrimaryContext = value;
            }
        }

        #endregion AllDayNote

        #region ClipChildren

        /// <summary>
        /// If true, the non client area of the element will be clipped so that children will not be displayed 
        /// outside the non client boundaries. If false then the clipping will occur for client area children only.
        /// </summary>
        protected override bool ClipChildren
        {
            get
            {
                return true;
            }
        }
        #endregion ClipChildren

        #region InitAppearance

        /// <summary>
        /// Called before obtaining the UIElement's AppearanceData, this is an opportunity for the element to set some appearance properties
        /// which are initially set to their Default value and prior to merging other appearances.
        /// </summary>
        /// <param name="appearance">AppearanceData that should be overidden.</param>
        /// <param name="requestedProps">Flags that specify which property values are required for this element.</param>
        /// <remarks>
        /// <para class="body">This method was introduced in order to make it easier to override processing that can normally 
        /// be handled by obtaining and merging element appearances.Specifically, this method is intended to allow a UIElement 
        /// to set an undefault value for an appearance property before any appearances are merged. Deriving from UIElement 
        /// and overriding this method allows access to the actual appearance array which can then set the values of specific 
        /// appearance properties.</para>
        /// <para class="body">UIElement's implementation of InitAppearance() sets an appearance's <b>BackColor</b> to Transparent and 
        /// the BorderColor to Empty and it also sets the BackColorDisabled and BorderColorDisabled to the same values as the 
        /// BackColor and BorderColor respectively.</para>
        /// <para class="body">This method will always be invoked by the UIElements framework before determining the appearance data for 
        /// the element as well as anytime the appearance is invalidated (such as when DirtyAppearance() is called).</para>
        /// </remarks>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.DayView.ResolveAllDayEventAppearance(this.AllDayEvent, ref appearance, ref requestedProps);
        }


        #endregion InitAppearance

        #region OnDoubleClick

        /// <summary>
        /// Called when the UIElement is double clicked.
        /// </summary>
        /// <remarks>
        /// <para class="body">The default behavior of this method is to determine the day column in the parent ViewArea 
        /// that the coordinates of the double click are in, convert the time that the location maps to and call UltraCalendarInfo.DisplayAppointmentDialog(). 
        /// This action will only occur if the AutoAppointmentDialog property is set to true.</para>
        /// </remarks>
        protected override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick(adjustableArea);

            if (this.IsAppointment &&
                this.DayView.AutoAppointmentDialog)
            {
                this.DayView.InPlaceApptEditManager.EndCurrentEdit(true);

                UltraDayView dayView = this.Control as UltraDayView;

                dayView.CalendarInfo.DisplayAppointmentDialog((Appointment)this.AllDayEvent);
            }
        }


        #endregion OnDoubleClick

        #region PositionChildElements

        /// <summary>
        /// Called when the element's rectangle has changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">An elements position and size may change for a variety of reasons such as scrolling or a 
        /// resizing of the control. In situations where derived classes need to perform calculations or take other action 
        /// when the UIElement is resized, this method should be overridden.</para>
        /// </remarks>
        protected override void PositionChildElements()
        {
            // Fix height of all day events to 18
            //
            this.Rect = new Rectangle(this.Rect.Location, 
                                      new Size(this.Rect.Width, 18));

            Appointment appointment = null;

            if (this.IsAppointment)
            {
                // Create text/image elements.
                appointment = (Appointment)this.AllDayEvent;
            }
            else
            {
                // Only appointments get icon and text children. Other events are drawn with just
                // their background and border.
                this.ChildElements.Clear();
                return;
            }

            // Children are rebuilt from scratch on every layout pass, not reused.
            this.ChildElements.Clear();

            ImageList imageList = new ImageList();

            // Add the icons the appointment should display.
            Image calendarTypeImage = appointment.calendarTypeImage;
            Image calendarRecurringImage = appointment.calendarRecurringImage;
            Image calendarDetailsImage = appointment.calendarDetailsImage;
            Image calendarAlarmImage = appointment.calendarAlarmImage;
            Image calendarPrivateImage = appointment.calendarPrivateImage;

            // Image sizes are typically uniform, get the size of the first image to use for
            // every image element.

            int startYImage = calendarTypeImage.Height;
            // The size of the type image is used for every icon, on the assumption that all icons
            // share one size.
            int startXImage = calendarTypeImage.Width;

            // A private appointment shows only the private icon. Its type, recurring, details and
            // alarm icons are all left out.
            if (calendarPrivateImage != null)
            {
                imageList.Images.Add(calendarPrivateImage);
            }
            else
            {
                imageList.Images.Add(calendarTypeImage);
                if (calendarRecurringImage != null)
                    imageList.Images.Add(calendarRecurringImage);
                if (calendarDetailsImage != null)
                    imageList.Images.Add(calendarDetailsImage);
                if (calendarAlarmImage != null)
                    imageList.Images.Add(calendarAlarmImage);
            }

            int imagesLeft = this.RectInsideBorders.X + 2;
            int y = this.RectInsideBorders.Y;

            // To keep track of the image positions the text will need to start.
            int startXText = 2;

            int i;

            // Each icon sits 2 pixels after the previous one. With 16-pixel icons, icon 2 starts
            // at Left + 2 + 2 × 18 = Left + 38.
            for (i = 0; i <  imageList.Images.Count; i++)
            {
                // Create the image elements.

                // Determine the images display position.
                int x = imagesLeft + i * (startXImage + 2);

                ImageUIElement element = new ImageUIElement(this, imageList.Images[i]);

                element.Rect = new Rectangle(x, y, startXImage, startYImage);

                this.ChildElements.Add(element);

                // After n icons, the text offset is 2 + n × (icon width + 2). For example, two
                // 16-pixel icons give 38.
                startXText = startXText + startXImage + 2;
            }
            imageList.Dispose();

            // Create the text element.
            TextUIElement textElement = new TextUIElement(this, appointment.calendarDescription);
            // The text takes the rest of the width after the icons and the full inner height.
            textElement.Rect = new Rectangle(new Point(this.RectInsideBorders.Left + startXText, y),
                                             new Size(this.RectInsideBorders.Width - startXText, this.RectInsideBorders.Height));

            this.ChildElements.Add(textElement);
        }


        #endregion  PositionChildElements

        #region Properties

        #region Private/Internal Properties

        internal UltraDayView DayView
        {
            get
            {
                return (UltraDayView)this.Control;
            }
        }

        internal int StartDay
        {
            get
            {
                return this.startDay;
            }
            set
            {
                this.startDay = value;
            }
        }

        internal int EndDay
        {
            get
            {
                return this.endDay;
            }
            set
            {
                this.endDay = value;
            }
        }

        internal Rectangle InPlaceEditorBounds
        {
            get
            {
                Point loc = this.InPlaceEditorLocation;
                Size size = this.InPlaceEditorSize;

                return new Rectangle( loc.X, loc.Y, size.Width, size.Height );
            }
        }

        internal Point InPlaceEditorLocation
        {
            get
            {
                // The editor is inset 3 pixels from the left and 1 from the top. InPlaceEditorSize
                // shrinks by the same amounts, so the editor stays inside the border.
                return new Point(this.RectInsideBorders.Left + 3, this.RectInsideBorders.Y + 1);
            }
        }

        internal Size InPlaceEditorSize
        {
            get
            {
                return new Size(this.RectInsideBorders.Width - 3, this.RectInsideBorders.Height - 1);
            }
        }

        internal bool IsAppointment
        {
            get
            {
                // This uses "is", so types derived from Appointment also count. IsHoliday matches
                // the Holiday type exactly.
                return (this.AllDayEvent is Appointment);
            }
        }

        internal bool IsHoliday
        {
            get
            {
                return (this.AllDayEvent.GetType() == typeof(Holiday));
            }
        }


        #endregion Private/Internal Properties

        #endregion Properties
    }


    #endregion // AllDayEventUIElement Class

    #region AppointmentSelectedUIElement Class

    /// <summary>
    /// Class encapsulating the drawing and behavior for indicating that an <see cref="Appointment"/> is selected in <see cref="UltraDayView"/>.
    /// </summary>
    /// <remarks>
    /// The element hierarchy for the UltraDayView ... (* - optional element)
    /// <para>UltraDayViewUIElement</para>
    /// <para>--CalendarHeaderMonthYearUIElement*</para>
    /// <para>--ScrollableAreaUIElement*</para>
    /// <para>----CalendarHeaderUIElement*</para>
    /// <para>------CalendarHeaderVisibleDayUIElement*(repeated for all visible days)</para>
    /// <para>--VisibleDayAreaUIElement*</para>
    /// <para>----DayNumberDayUIElement*(repeated for all visible days)</para>
    /// <para>----AllDayEventAreaUIElement*</para>
    /// <para>------AllDayEventAreaDayUIElement(repeated for each day)</para>
    /// <para>--------AllDayEventUIElement*</para>
    /// <para>----TimeBlockAreaUIElement*</para>
    /// <para>------TimeRulerDayUIElement(repeated for each day)</para>
    /// <para>--------TimeRulerTimeUIElement*(repeated for each day)</para>
    /// <para>------DayUIElement*(repeated for each day)</para>
    /// <para>--------DayTimeBlockUIElement*(repeated for each day)</para>
    /// <para>----------TimeBlockUIElement</para>
    /// <para>--------DayAreaAppointmentUIElement*(repeated for each day)</para>
    /// <para>--------UDCellUIElement*(repeated for each day)</para>
    /// <para>--HScrollBarUIElement</para>
    /// <para>----ScrollArrowLeftUIElement</para>
    /// <para>----ScrollArrowRightUIElement</para>
    /// <para>----ScrollTrackButtonUIElement</para>
    /// <para>----ScrollThumbUIElement</para>
    /// </remarks>
    public class AppointmentSelectedUIElement : UIElement
    {
        #region Private/Internal Members


        private Appointment appointment;


        #endregion // Private/Internal Member

        #region Constructor

        /// <summary>
        /// Creates a new instance of AppointmentSelectedUIElement.
        /// </summary>
        /// <param name="parent">The UIElement that is the logical parent for this UIElement.</param>
        /// <param name="appointment">The appointment UIElement this is selecting.</param>
        public AppointmentSelectedUIElement(UIElement parent, Appointment appointment)
            : base(parent)
        {
            this.appointment = appointment;
        }
        #endregion Constructor

        #region DrawImageBackground

        /// <summary>
        /// Called to draw the background image of this element.
        /// </summary>
        /// <param name="drawParams">Parameter passed in DrawBackColor().  Contains immediately relevant data for drawing the UIElement.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // Do nothing
            //
        }


        #endregion DrawImageBackground
        #region BorderStyle

        /// <summary>
        /// Returns the border style.
        /// </summary>
        /// <remarks>
        /// <para class="body">The task performed by this method includes drawing any images, text and
        /// borders associated with this element.</para>
        /// </remarks>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
        }


        #endregion BorderStyle

        #region BorderSides

        /// <summary>
        /// Returns or sets the Border3DSide to determine which border sides will be affected by setting the BorderStyle.
        /// </summary>
        /// <remarks>
        /// <para class="body">This property is ignored unless the BorderStyle also is set to a value other than None.</para>
        /// </remarks>
        public override Border3DSide BorderSides
        {
            get
            {
                // The selection frame is always drawn on all four sides, unlike the event bars.
                return Border3DSide.All;
            }
        }


        #endregion BorderSides

        #region InitAppearance

        /// <summary>
        /// Called before obtaining the UIElement's AppearanceData, this is an opportunity for the element to set some appearance properties
        /// which are initially set to their Default value and prior to merging other appearances.
        /// </summary>
        /// <param name="appearance">AppearanceData that should be overidden.</param>
        /// <param name="requestedProps">Flags that specify which property values are required for this element.</param>
        /// <remarks>
        /// <para class="body">This method was introduced in order to make it easier to override processing that can normally 
        /// be handled by obtaining and merging element appearances.Specifically, this method is intended to allow a UIElement 
        /// to set an undefault value for an appearance property before any appearances are merged. Deriving from UIElement 
        /// and overriding this method allows access to the actual appearance array which can then set the values of specific 
        /// appearance properties.</para>
        /// <para class="body">UIElement's implementation of InitAppearance() sets an appearance's <b>BackColor</b> to Transparent and 
        /// the BorderColor to Empty and it also sets the BackColorDisabled and BorderColorDisabled to the same values as the 
        /// BackColor and BorderColor respectively.</para>
        /// <para class="body">This method will always be invoked by the UIElements framework before determining the appearance data for 
        /// the element as well as anytime the appearance is invalidated (such as when DirtyAppearance() is called).</para>
        /// </remarks>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Get the appointment's backcolor and store it in the AppearanceData.
            //
            appearance.BackColor = this.appointment.BarColor;
            // Clearing the flag keeps the bar color from being replaced while the rest of the
            // appointment appearance is resolved.
            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;

            // We are changing the Backcolor of the appointment therefore we need to call
            // the ResolveAppointmentAppearance() to resolve the rest of the appearance.
            //
            this.DayView.ResolveAppointmentAppearance(this.appointment, ref appearance, ref requestedProps);

            // Set the border color
            //
            if ( ((requestedProps & AppearancePropFlags.BorderColor) != AppearancePropFlags.Empty) &&
                 !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor)  )
            {
                // A WindowFrame border is used only when a border color was requested and the
                // appointment appearance did not set one.
                appearance.BorderColor = SystemColors.WindowFrame;
                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
            }
            
            // Now call the base method so we get the BackColorDisabled and BorderColorDisabled
            //
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region Properties

        #region Private/Internal Properties

        internal UltraDayView DayView
        {
            get
            {
                return (UltraDayView)this.Control;
            }
        }

        internal Appointment Appointment
        {
            get
            {
                return this.appointment;
            }
            set
            {
                this.appointment = value;
            }
        }


        #endregion Private/Internal Properties

        #endregion Properties
    }

    #endregion // AppointmentSelectedUIElement Class

}
