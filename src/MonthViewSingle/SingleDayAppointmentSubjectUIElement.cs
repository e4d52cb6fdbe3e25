using Infragistics.Shared;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win;


namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The SingleDayAppointmentSubjectUIElement displays the Subject of the parent appointment.
	/// </summary>
	public class SingleDayAppointmentSubjectUIElement : UIElement
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">the UIElement that contains this element</param>
		public SingleDayAppointmentSubjectUIElement( UIElement parent ) : base( parent ) 
		{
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
		/// Called when the mouse enters the element.
		/// </summary>
		protected override void OnMouseEnter()
		{
			// get the parent 
			SingleDayAppointmentUIElement parent = (SingleDayAppointmentUIElement)this.Parent;

			// if it's an all-day event don't show the tool tip
			if ( parent.Appointment.AllDayEvent )
			{
				base.OnMouseEnter();
				return;
			}

			// An all-day appointment never gets a tooltip. For others the same suppression rules
			// as notes apply, checked against the appointment tooltip setting.
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

			// Don't ever show the tool tip if we are editing
			Form parentForm = control.FindForm();
			if ( control.IsInEditMode || ( null != parentForm && Form.ActiveForm != parentForm )  ||
				control.isDraggingActivity || false == control.ShouldDisplayAppointmentTooltips )
			{
				base.OnMouseEnter();
				return;
			}

			control.toolTip.ToolTipText = UltraScheduleControlBase.GetAppointmentToolTipText(parent.Appointment );
			// The tooltip is anchored to the parent appointment's rectangle, not to this subject
			// element, and gets the same fixed width of 152.
			Point toolTipLocation = control.PointToScreen( new Point( this.Parent.Rect.X, this.Parent.Rect.Y ) );
			Rectangle ttRect = this.Parent.Rect;
			ttRect.Width = 152;
			ttRect.X = toolTipLocation.X;
			ttRect.Y = toolTipLocation.Y;
			control.toolTip.Show( ttRect );

			base.OnMouseEnter();
		}

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected override void OnMouseLeave()
		{
			// Always turn off the tool tip.
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
			control.toolTip.Hide();

			base.OnMouseLeave();
		}

		#endregion  Base Class Overrides

		/// <summary>
		/// The display text is the first line of the subject, followed by the first line of the
		/// location in parentheses when the location is not empty. For example, "Lunch" with
		/// location "Room 4\nFloor 2" becomes "Lunch (Room 4)".
		/// </summary>
		private void AddChildUIElements()
		{
			// Get the control.
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

			SingleDayAppointmentUIElement parent = (SingleDayAppointmentUIElement)this.Parent;

			// Combine subject and location into one string.
			string text = "";
			if ( parent.Appointment.Location.Length > 0 )
				text = " (" + control.GetFirstLineOfString(parent.Appointment.Location) + ")";

			string displayText = control.GetFirstLineOfString(parent.Appointment.Subject) + text;

			// get the appearance
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = (AppearancePropFlags)0;
			flags = AppearancePropFlags.AllRender;
			// The image and text layout below follows the same rules as the note element.
			control.ResolveAppointmentAppearance(parent.Appointment, ref appData, ref flags);

			// add the image
			//
			ImageUIElement imageElement = null;
			Image img = null;
			if (appData.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.Image) )
			{
				img = (Image)appData.Image;
				if (img != null)
				{
					imageElement = new ImageUIElement( this, img );

					this.ChildElements.Add(imageElement);
					control.AlignImageUIElement(imageElement, control.ConvertHAlignVAlignToContentAlignment(appData.ImageHAlign, appData.ImageVAlign));
				}
			}
			
			// create a font
			Font font = control.Font;
			Font toDispose = null;
			if (appData.HasFontData)
			{
				toDispose = appData.CreateFont(font);
				if (toDispose != null)
					font = toDispose;
			}

			TextUIElement textElement = new TextUIElement( this, displayText );

			// Although there is padding around the activity we need
			// to start drawing the subject element immediately following
			// that padding
			//
			if ( null == imageElement )
				textElement.Rect = this.RectInsideBorders;
			else
			{
				int left = RectInsideBorders.Left, 
					top = RectInsideBorders.Top, 
					width = RectInsideBorders.Width, 
					height = RectInsideBorders.Height;

				// we need to deal with centered images
				if ( appData.ImageHAlign == HAlign.Left )
				{
					left += imageElement.Rect.Width;
					width -= imageElement.Rect.Width;
				}
				else if ( appData.ImageHAlign == HAlign.Right )
				{
					width -= imageElement.Rect.Width;
				}

				textElement.Rect = new Rectangle(left, top, width, height );
			}
		
			this.ChildElements.Add( textElement );

			// When a reminder is shown, its image is centred vertically in the inner area and the
			// text is moved right and narrowed by the image width. For example, an inner height of
			// 20 and an image 16 high place the image 2 pixels below the inner top.
			if ( control.ShowReminder( parent.Appointment ) )
			{
				Size imageSize = control.GetAppointmentReminderSize(parent.Appointment);
				AppointmentReminderUIElement imageUIElement = new AppointmentReminderUIElement( this, parent.Appointment );
				int top = textElement.Rect.Left;
				int left = RectInsideBorders.Top + RectInsideBorders.Height /2 - imageSize.Height/2;
				imageUIElement.Rect = new Rectangle(top, left, imageSize.Width, imageSize.Height );
				this.ChildElements.Add( imageUIElement );
				textElement.Rect = new Rectangle(textElement.Rect.Left + imageSize.Width, textElement.Rect.Top, textElement.Rect.Width - imageSize.Width, textElement.Rect.Height);
			}


			// cleanup
			if ( null != toDispose )
				toDispose.Dispose();

		}
		
	}
}
