using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle 
{
	/// <summary>
	/// Summary description for WeekNumberUIElement.
	/// </summary>
	public class WeekNumberUIElement : UIElement
	{

        #region Private variables
        /// <summary>
        /// Used to resolve the week header appearance and to pick the year when the selectable Week
        /// is looked up.
        /// </summary>
        private DateTime firstVisibleDayInWeek;
        /// <summary>
        /// Both default to -1 when the parent-only constructor is used.
        /// </summary>
        private int weekNumber = -1;
        private int visiblePosition = -1;
        #endregion //Private variables

        #region construction\destruction

		/// <summary>
		/// Constructor
		/// </summary>
		public WeekNumberUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public WeekNumberUIElement( UIElement parent, int weekNumber, DateTime firstVisibleDayInWeek, int visiblePosition ) : base( parent )
		{
			this.weekNumber = weekNumber;
			this.firstVisibleDayInWeek = firstVisibleDayInWeek;
			this.visiblePosition = visiblePosition;
		}
		
		#endregion construction\destruction

        #region UIElement overrides

        #region BorderSides

		/// <summary>
		/// returns which borders to draw
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
                // When the week number border style is None, no sides are drawn and the merge
                // logic is skipped.
                if (this.BorderStyle == UIElementBorderStyle.None)
                    return 0;

                return this.GetBorderSides();
			}
		}
        #endregion BorderSides

        #region BorderStyle

        /// <summary>
        /// returns the border style for the element
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
				UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

				return control.GetResolvedBorderStyleWeekNumber();
            }
        }
        #endregion BorderStyle

        #region PositionChildElements

		/// <summary>
		/// position child element
		/// </summary>
		protected override void PositionChildElements()
		{
			if ( null != childElementsCollection )
			{
				childElementsCollection.Clear();
			}

			this.AddChildUIElements();
		}
        #endregion PositionChildElements

        #region InitAppearance

		/// <summary>
		/// initializes the appearance data
		/// </summary>
		/// <param name="appearance">appearance data</param>
		/// <param name="requestedProps">flags specifying required props</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
			control.ResolveWeekHeaderAppearance(this.firstVisibleDayInWeek, ref appearance, ref requestedProps);
		}
		#endregion InitAppearance

		#endregion //UIElement overrides 

		#region Public properties

		/// <summary>
		/// returns the week number shown by this element
		/// </summary>
		public int WeekNumber
		{
			get
			{
				return this.weekNumber;
			}
		}

        #endregion //Public properties

        #region Internal properties

        internal DateTime FirstVisibleDayInWeek
		{
			get
			{
				return this.firstVisibleDayInWeek;
			}
		}
		#endregion //Internal properties

		#region Private methods

        #region AddChildUIElements

		private void AddChildUIElements()
		{
			UltraMonthViewSingle ctl = (UltraMonthViewSingle)this.Control;

			// first get the appearance for the week header
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = (AppearancePropFlags)0;

			// Requests all appearance properties so the image, alignment and font can be taken
			// from one resolve.
			flags = (AppearancePropFlags)0x3FFFFFFFFL;

			ctl.ResolveWeekHeaderAppearance(this.firstVisibleDayInWeek.Date, ref appData, ref flags);

			// if there's an image, set it up
			if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				ImageUIElement imageElement = null;

				Image image = (Image)appData.Image;

				if ( image != null )
				{
					imageElement = new ImageUIElement( this,  image );

					// add image element to collection
					this.ChildElements.Add( imageElement );

					// align the image
					ctl.AlignImageUIElement(imageElement, 
						ctl.ConvertHAlignVAlignToContentAlignment(appData.ImageHAlign, appData.ImageVAlign));
				}
			}

			// get the week number as a string
			string text = this.weekNumber.ToString( );

			// create the text element
			TextUIElement textElement = new TextUIElement( this, text );

			// A font built from the appearance font data overrides the control font for alignment
			// only, and it is disposed after use.
			Font font = ((Control)ctl).Font;

			Font aFont = null;

			if ( appData.HasFontData )
			{
				aFont = appData.CreateFont( font );
				if ( aFont != null )
				{
					font = aFont;
				}
			}
			// now align the text within the text area
			ctl.AlignTextUIElement( textElement, font, ctl.ConvertHAlignVAlignToContentAlignment(appData.TextHAlign, appData.TextVAlign ) );

			// add the text element to the ui element collection
			this.ChildElements.Add( textElement );

			if ( aFont != null )
			{
				aFont.Dispose( );
			}		
		}
		#endregion AddChildUIElements
   
		#region GetBorderSides
		/// <summary>
		/// returns the sides that this element should show a border on
		/// </summary>
		private Border3DSide GetBorderSides( )
		{
			// When merging is allowed, sides that a neighbour or the control border already draws
			// are dropped so lines are not doubled. The top of the first week is left to the
			// header above, and the left to the control border. The bottom is kept only for the
			// last visible week when the control has no border.
			Border3DSide sides = Border3DSide.All;
            
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			PreWeekAreaUIElement weekNumberArea = (PreWeekAreaUIElement) this.Parent;

			if ( !weekNumberArea.CanMergeAdjacentBorders() )
				return sides;

			if ( this.visiblePosition == 0 )
				sides &= ~Border3DSide.Top;

			if ( control.BorderStyle != UIElementBorderStyle.None )
				sides &= ~Border3DSide.Left;
				
			if ( this.visiblePosition != control.VisibleWeeks - 1 || control.BorderStyle != UIElementBorderStyle.None)
				sides &= ~Border3DSide.Bottom;

			return sides;
		} 
		#endregion GetBorderSides

        #endregion // private methods

		#region SelectableItem
		/// <summary>
		/// returns the SelectableItem
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;

				// week numbers should be consistent across months, so only use
				// the firstVisibleDayInWeek to determine the year
				Week week = monthView.CalendarInfo.GetWeek( this.weekNumber, firstVisibleDayInWeek.Year );

				return week;
			}
		}
		#endregion SelectableItem
	}
}
