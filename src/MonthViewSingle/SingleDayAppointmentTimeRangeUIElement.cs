using System;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The SingleDayAppointmentTimeRange displays the time range for the appointment or the clock UIElements
	/// </summary>
	public class SingleDayAppointmentTimeRangeUIElement : UIElement
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">the UIElement that contains this element</param>
		public SingleDayAppointmentTimeRangeUIElement( UIElement parent ) : base( parent ) 
		{
			// The element sizes itself from the parent appointment. In text mode the width is the
			// measured time string. In clock mode, with the end time visible and the appointment
			// wider than four clocks, the width holds two clocks plus half the padding; otherwise
			// it holds one clock plus half the padding. With a clock size of 16 and padding of 4,
			// that is 34 when the appointment is wider than 64, and 18 otherwise.
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
			int imageSize = control.GetClockImageSizeConst();
			int padding = control.GetAppointmentPaddingConst();
			SingleDayAppointmentUIElement appt = (SingleDayAppointmentUIElement)this.Parent;
			int newW = 0;

			if ( control.TimeDisplayStyle != TimeDisplayStyleEnum.Clock )
			{
				Size textSize = control.MeasureString(appt.GetTimeRangeDisplayString(false), this.Parent);
				newW = textSize.Width;
			}
			else
			{
				Rectangle timeRange = appt.RectInsideBorders;
				if ( control.AppointmentEndTimeVisible )
				{
					if ( timeRange.Width > (imageSize * 4) )
					{
						newW = (imageSize * 2) + (padding / 2);
					}
					else
					{
						newW = imageSize + (padding / 2);
					}

				}
				else
				{
					newW = imageSize + (padding / 2);
				}
			}
			Rect = new Rectangle( appt.RectInsideBorders.Left, appt.RectInsideBorders.Top, newW, appt.RectInsideBorders.Height );
		}

		#endregion //Constructors

		#region Base Class Overrides

		/// <summary>
		/// Resolves the parent appointment's appearance, so the text takes it (selected or not).
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
			control.ResolveAppointmentAppearance( ( (SingleDayAppointmentUIElement)this.Parent ).Appointment, ref appearance, ref requestedProps );
		}

		protected override void DrawBackColor( ref UIElementDrawParams drawParams ) 
		{
			// Do nothing because this element is transparent.
		}  

		// doesn't support selectable item.
		//
		// The parent appointment is responsible for maintaining the border style
		//
		public override UIElementBorderStyle BorderStyle	
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}


		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}


		protected override void PositionChildElements()
		{
			// Clear the existing child collection.
			// Note: Do not call the ClearChildElements() method because that
			// will cause the child elements to be put back in the cache
			// and we want to reuse the child elements the next time this
			// method is called. That is, we want to reposition, not recreate.
			//
			if ( null != this.childElementsCollection )
				this.childElementsCollection.Clear();

			// Add the items to our ChildElements collection.
			//
			this.AddChildUIElements();
		}

		/// <summary>
		/// Returns the SizeAll cursor if there is no cursor in the resolved appointment appearance.
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
				SingleDayAppointmentUIElement appt = (SingleDayAppointmentUIElement)this.Parent;
					
				// get the appearance
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.Cursor;
				control.ResolveAppointmentAppearance( appt.Appointment, ref appData, ref flags );

				if ( null != appData.Cursor )
					return appData.Cursor;

				// SizeAll is used only when the resolved appointment appearance gives no cursor.
				return System.Windows.Forms.Cursors.SizeAll;
			}
		}

		#endregion  Base Class Overrides

		private void AddChildUIElements()
		{
			// Get the control.
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

			SingleDayAppointmentUIElement parent = (SingleDayAppointmentUIElement)this.Parent;

			// get the appearance
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = (AppearancePropFlags)0;
			flags = AppearancePropFlags.AllRender;
			control.ResolveAppointmentAppearance(parent.Appointment, ref appData, ref flags);

			// create a font
			Font font = control.Font;
			Font toDispose = null;
			if (appData.HasFontData)
			{
				toDispose = appData.CreateFont(font);
				if (toDispose != null)
					font = toDispose;
			}

			// The text is measured and aligned with the font resolved from the appointment
			// appearance.
			if ( control.TimeDisplayStyle != TimeDisplayStyleEnum.Clock )
			{
				TextUIElement startTimeElement = new TextUIElement( this, parent.GetTimeRangeDisplayString( false ) );
				this.ChildElements.Add(startTimeElement);

				Size textSize = control.MeasureString(parent.GetTimeRangeDisplayString( false ), this.Parent);
				control.AlignTextUIElement(startTimeElement, font, control.ConvertHAlignVAlignToContentAlignment(appData.TextHAlign, appData.TextVAlign));
			}
			else
			{
				int imageSize = control.GetClockImageSizeConst();
			
				SingleDayAppointmentUIElement appt = (SingleDayAppointmentUIElement)this.Parent;
				Appointment item = appt.Appointment;

				AppearanceData data = appData;
				// Clock images get the window colour as background when the appearance is
				// transparent and the appointment is not selected.
				if ( appData.BackColor == Color.Transparent && !((SingleDayAppointmentUIElement)this.Parent).Appointment.Selected )
				{
					data.BackColor = SystemColors.Window;
				}

				ImageUIElement startTimeImage = new ImageUIElement( this, Clock.GetClockImage( item.StartDateTime, data ));
				this.ChildElements.Add(startTimeImage);

				ImageUIElement endTimeImage = null;
				if ( control.AppointmentEndTimeVisible )
				{
					// This width test matches the one in the constructor, so an end clock is only
					// created when the element was sized for two clocks.
					if ( appt.RectInsideBorders.Width > ( imageSize*4 ) )
					{
						if ( appData.BackColor == Color.Transparent && !((SingleDayAppointmentUIElement)this.Parent).Appointment.Selected )
						{
							data.BackColor = SystemColors.Window;
						}
						endTimeImage = new ImageUIElement( this, Clock.GetClockImage( item.EndDateTime, data ));
						this.ChildElements.Add(endTimeImage);
					}
				}

				int startLeft = ( RectInsideBorders.Left ) + control.GetAppointmentPaddingConst()/2;

				// Centres the clock vertically, one pixel lower. An inner height of 20 and a clock
				// size of 16 give the inner top plus 3.
				int startTop = RectInsideBorders.Top + (Convert.ToInt32(Math.Ceiling( (double)(RectInsideBorders.Height/2)) - Math.Ceiling( (double)(imageSize/2)) )) + 1;

				startTimeImage.Rect = new Rectangle(startLeft, startTop, imageSize, imageSize);

				if ( null != endTimeImage )
					endTimeImage.Rect = new Rectangle(startTimeImage.Rect.Right + 1, startTop, imageSize, imageSize);
				
			}

			// cleanup
			if ( null != toDispose )
				toDispose.Dispose();
		}

	}
}
