using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The NoteUIElement draws the notes in a <see cref="Infragistics.Win.UltraWinSchedule.MonthView.MonthGridElement.DayUIElement"/>.
	/// Note the Locked and Selected attributes are not explicitly drawn.
	/// </summary>
	public class NoteUIElement : UIElement
	{
		#region Constructor
		public NoteUIElement( UIElement parent )
			: base( parent )
		{
		}

		public NoteUIElement( UIElement parent, Note note )
			: base( parent )
		{
			// This is needed in all classes that derive directly from UIElement
			// This context is used by the FindPrimaryContext
			// method: do not delete.
			this.PrimaryContext = note;
		}
		#endregion //Constructor

		#region Base class overrides

		public override Infragistics.Shared.ISelectableItem SelectableItem   
		{
			get
			{
				return this.Note;
			}
		}

		public override UIElementBorderStyle BorderStyle	
		{
			get
			{
				return  UIElementBorderStyle.None;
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
			// Tooltips are suppressed while editing, while the parent form is not the active form,
			// during an activity drag, or when note tooltips are turned off; the base handler
			// still runs in every case.
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

			// Don't ever show the tool tip if we are editing
			Form parentForm = control.FindForm();
			if (control.IsInEditMode || (parentForm != null && Form.ActiveForm != parentForm) ||
				control.isDraggingActivity || false == control.ShouldDisplayNoteTooltips)
			{
				base.OnMouseEnter();
				return;
			}

			// The tooltip text is limited to 1024 characters so the tooltip
			// won't  be shown for any text with more characters. Truncate
			// the description to only display the first 1024 chars.
			//
			string toolTipText = "";
			// Longer text is cut to 1024 characters plus "...", so a 1500 character description
			// shows as 1027 characters.
			if (Note.Description.Length > 1024)
			{
				// Add addition ... to make it clear that more text follows
				//
				toolTipText = Note.Description.Substring(0, 1024) + "...";
			}
			else
			{
				toolTipText = Note.Description;
			}

			control.toolTip.ToolTipText = toolTipText;
			// Show takes a screen rectangle, so the element's client top-left is converted to
			// screen coordinates. The width is fixed at 152 pixels and the height stays the
			// element's height.
			Point toolTipLocation = control.PointToScreen(new Point(Rect.X, Rect.Y ));
			Rectangle ttRect = Rect;
			ttRect.Width = 152;
			ttRect.X = toolTipLocation.X;
			ttRect.Y = toolTipLocation.Y;
			control.toolTip.Show(ttRect);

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

		#endregion  Base class overrides

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)Control;
			control.ResolveNoteAppearance( Note, ref appearance, ref requestedProps );
		}


		/// <summary>
		/// Returns a Rectangle in which the edit control can be drawn.
		/// </summary>
		internal Rectangle GetEditControlRect()
		{
			// The edit area is at least 200 wide and at least 100 high. Its height runs from this
			// element's inner top to the parent's inner bottom, minus 1. For example, a top of 40
			// and a parent bottom of 60 give 19, which is raised to 100.
			int left, top, width, height;
			Rectangle inner = RectInsideBorders;

			left = inner.Left; 
			top = inner.Top;

			Rectangle textAreaBounds = inner;
			width = Math.Max(textAreaBounds.Width, 200);
			height = Parent.RectInsideBorders.Bottom - RectInsideBorders.Top - 1;
			height = Math.Max(height, 100);
			return new Rectangle(left, top, width, height);
		}

		/// <summary>
		/// Returns the note this element displays.
		/// </summary>
		public Note Note
		{
			get
			{
				return (Note)this.PrimaryContext;
			}
		}

		/// <summary>
		/// Children are rebuilt in order: the image first if the appearance sets one, then the
		/// first line of the description.
		/// </summary>
		private void AddChildUIElements()
		{
			// get the control
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)Control;

			// get the appearance
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = (AppearancePropFlags)0;
			flags = AppearancePropFlags.AllRender;
			control.ResolveNoteAppearance( Note, ref appData, ref flags );

			// add the image
			//
			ImageUIElement imageElement = null;
			Image img = null;
			if (appData.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.Image) )
			{
				img = (Image) appData.Image;
				if (img != null)
				{
					imageElement = new ImageUIElement( this, img );

					this.ChildElements.Add(imageElement);
					control.AlignImageUIElement(imageElement, control.ConvertHAlignVAlignToContentAlignment(appData.ImageHAlign, appData.ImageVAlign));
				}
			}
			
			// create a font
			Font font = control.Font;
			// A font created from the appearance is owned by this method and is disposed once the
			// children have been added.
			Font toDispose = null;
			if ( appData.HasFontData )
			{
				toDispose = appData.CreateFont( font );
				if ( toDispose != null )
					font = toDispose;
			}

			// add the text
			//
			string noteText = this.Note.Description;
			noteText = control.GetFirstLineOfString( noteText );
			TextUIElement textElement = new TextUIElement( this, noteText );

			if (null == imageElement)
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
					// A left-aligned image pushes the text right by the image width. A
					// right-aligned image only narrows the text. A centred image leaves the text
					// over the full inner rectangle.
					left += imageElement.Rect.Width;
					width -= imageElement.Rect.Width;
				}
				else if ( appData.ImageHAlign == HAlign.Right )
				{
					width -= imageElement.Rect.Width;
				}

				textElement.Rect = new Rectangle(	left,
													top, 
													width, 
													height );
			}

			this.ChildElements.Add(textElement);

			// cleanup
			if ( null != toDispose )
				toDispose.Dispose();
		}
	}
}
