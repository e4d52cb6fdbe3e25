using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle 
{
	/// <summary>
	/// Day-cell element that shows one holiday: an optional image and the holiday name, with
	/// colours and fonts resolved through the owning month view.
	/// </summary>
	public class SingleDayHolidayUIElement : UIElement
	{
		#region Constructor

		public SingleDayHolidayUIElement( UIElement parent, Holiday holiday ) : base( parent )
		{
			// The holiday is stored only as the primary context, so the Holiday and SelectableItem
			// properties cast it back and depend on this assignment.
			this.PrimaryContext = holiday;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// returns the holiday that this element is bound to
		/// </summary>
		public Holiday Holiday
		{
			get 
			{
				return (Holiday)this.PrimaryContext;
			}
		}
		#endregion //Public Properties

		#region Base Class Overrides

		#region SelectableItem

		/// <summary>
		/// returns the holiday as the ISelectableItem for this element
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				return this.Holiday;
			}
		}
		#endregion SelectableItem

		#region BorderStyle

		/// <summary>
		/// returns the border style for the element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.Solid;
			}
		}
		#endregion BorderStyle

		#region ClipChildren

		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		#endregion ClipChildren

		#region PositionChildElements

		/// <summary>
		/// Children are rebuilt from scratch on every layout instead of being reused, so the image
		/// and text always match the holiday's current appearance.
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

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraMonthViewSingleBase month = (UltraMonthViewSingleBase)this.Control;
			month.ResolveHolidayAppearance(this.Holiday, ref appearance, ref requestedProps);
		}

		#endregion InitAppearance

		#endregion Base Class Overrides

		#region Methods

		private void AddChildUIElements()
		{
			UltraMonthViewSingleBase month = (UltraMonthViewSingleBase)this.Control;

			// first get the appearance for the holiday
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = (AppearancePropFlags)0;

			// Every appearance property is requested at once so the image, alignments and font
			// data below all come from a single resolve.
			flags = (AppearancePropFlags)0x3FFFFFFFFL;

			month.ResolveHolidayAppearance(this.Holiday, ref appData, ref flags);

			ImageUIElement imageElement = null;

			// if there's an image, set it up
			if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				Image image = (Image)appData.Image;

				if ( image != null )
				{
					imageElement = new ImageUIElement( this,  image );

					// add image element to collection
					this.ChildElements.Add( imageElement );

					// align the image
					month.AlignImageUIElement(imageElement, month.ConvertHAlignVAlignToContentAlignment(appData.ImageHAlign, appData.ImageVAlign));
				}
			}

			// The control font is the base; appearance font data only overrides what it sets. A
			// font created here is disposed once the text element has been added.
			Font font = ((Control)month).Font;

			Font aFont = null;

			if ( appData.HasFontData )
			{
				aFont = appData.CreateFont( font );
				if ( aFont != null )
				{
					font = aFont;
				}
			}

			// draw the holiday name
			string text = this.Holiday.Name;
			TextUIElement textElement = new TextUIElement(this, month.GetFirstLineOfString(text));
			// When the full name is at least as wide as the cell minus padding on both sides, the
			// text is forced left so its start stays visible. For example, with a 60 pixel cell
			// and padding 3, any name 54 pixels or wider is left aligned.
			if(month.MeasureString(this.Holiday.Name, this.Holiday).Width >= this.Rect.Width - (month.GetHolidayPaddingConst())*2)
				appData.TextHAlign = HAlign.Left;
				
			// Without an image the text is aligned in the whole inner rectangle, in the font
			// resolved above. Otherwise the image width is taken away from the side the image is
			// aligned to, and centred images leave the text rectangle unchanged.
			if (imageElement == null)
				month.AlignTextUIElement(textElement, font, month.ConvertHAlignVAlignToContentAlignment(appData.TextHAlign, appData.TextVAlign));
			else
			{
				Rectangle rect = this.RectInsideBorders;
				int left = rect.Left;
				int top = rect.Top;
				int width = rect.Width;
				int height = rect.Height;
				
				if (appData.ImageHAlign == HAlign.Left)
				{
					left = left + imageElement.Rect.Width;
					width = width - imageElement.Rect.Width;
				}
				else if (appData.ImageHAlign == HAlign.Right)
				{
					width = width - imageElement.Rect.Width;
				}

				// SingleDayHolidayUIElement takes up the entire size of the 
				// SingleDayCellUIElement's RectInsideBorders, but the 
				// text space should be less if image will take up space.
				//
				textElement.Rect = new Rectangle(left, top, width, height);
			}

			this.ChildElements.Add( textElement );

			if ( aFont != null )
			{
				aFont.Dispose( );
			}		
		}

		#endregion Methods
	}
}
