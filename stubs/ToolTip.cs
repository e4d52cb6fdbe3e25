// Stand-in for the UI framework the controls sit on, written from its callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region ToolTipBorderStyle

	/// <summary>
	/// The border of a <see cref="ToolTip"/>.
	/// </summary>
	public enum ToolTipBorderStyle
	{
		/// <summary>A single line in the fore colour.</summary>
		FixedSingle = 0,
	}

	#endregion // ToolTipBorderStyle

	#region ToolTip

	/// <summary>
	/// A small borderless popup that shows <see cref="ToolTipText"/> under a screen rectangle after
	/// <see cref="InitialDelay"/>, and hides after <see cref="AutoPopDelay"/> (never when 0) or
	/// <see cref="Hide"/>.
	/// </summary>
	public class ToolTip : IDisposable
	{
		#region Constants

		private const int TextPadding = 3;
		private const int MinimumWrapWidth = 150;

		#endregion // Constants

		#region Member Variables

		private string toolTipText = string.Empty;
		private Color backColor = SystemColors.Info;
		private Color foreColor = SystemColors.InfoText;
		private int initialDelay = 500;
		private int autoPopDelay = 5000;
		private ToolTipBorderStyle borderStyle = ToolTipBorderStyle.FixedSingle;
		private Form owner;
		private Font font;

		private ToolTipForm form;
		private Timer showTimer;
		private Timer hideTimer;
		private Rectangle screenRect;
		private bool disposed;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The text shown.
		/// </summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value != null ? value : string.Empty; }
		}

		/// <summary>
		/// The background colour.
		/// </summary>
		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; }
		}

		/// <summary>
		/// The text and border colour.
		/// </summary>
		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; }
		}

		/// <summary>
		/// Milliseconds between <see cref="Show"/> and the popup appearing.
		/// </summary>
		public int InitialDelay
		{
			get { return this.initialDelay; }
			set { this.initialDelay = Math.Max( 0, value ); }
		}

		/// <summary>
		/// Milliseconds the popup stays; 0 keeps it until <see cref="Hide"/>.
		/// </summary>
		public int AutoPopDelay
		{
			get { return this.autoPopDelay; }
			set { this.autoPopDelay = Math.Max( 0, value ); }
		}

		/// <summary>
		/// The border drawn around the text.
		/// </summary>
		public ToolTipBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; }
		}

		/// <summary>
		/// The form the popup stays above.
		/// </summary>
		public Form Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		/// <summary>
		/// The text font. The tooltip keeps its own copy, so the font set may be disposed.
		/// </summary>
		public Font Font
		{
			get { return this.font; }
			set
			{
				if ( this.font != null )
					this.font.Dispose();

				this.font = value != null ? (Font)value.Clone() : null;
			}
		}

		#endregion // Properties

		#region Show

		/// <summary>
		/// Shows the text under <paramref name="screenRect"/> (above it when it does not fit below and there is more room above), cut to fit,
		/// after <see cref="InitialDelay"/>, wrapped to the rectangle's width (at least 150 pixels).
		/// </summary>
		public void Show( Rectangle screenRect )
		{
			if ( this.disposed )
				return;

			this.StopTimers();
			this.screenRect = screenRect;

			if ( this.toolTipText.Length == 0 )
			{
				this.HideForm();
				return;
			}

			if ( this.initialDelay == 0 )
			{
				this.ShowNow();
				return;
			}

			if ( this.showTimer == null )
			{
				this.showTimer = new Timer();
				this.showTimer.Tick += new EventHandler( this.OnShowTimerTick );
			}

			this.showTimer.Interval = this.initialDelay;
			this.showTimer.Start();
		}

		private void OnShowTimerTick( object sender, EventArgs e )
		{
			this.showTimer.Stop();
			this.ShowNow();
		}

		private void ShowNow()
		{
			if ( this.disposed )
				return;

			if ( this.form == null || this.form.IsDisposed )
				this.form = new ToolTipForm( this );

			Font font = this.font != null ? this.font : Control.DefaultFont;
			int wrapWidth = Math.Max( MinimumWrapWidth, this.screenRect.Width ) - 2 * TextPadding;

			Size textSize;
			using ( Graphics graphics = DrawUtility.CreateReferenceGraphics( null ) )
			{
				textSize = Size.Ceiling( graphics.MeasureString( this.toolTipText, font, wrapWidth ) );
			}

			Size size = new Size( textSize.Width + 2 * TextPadding + 1, textSize.Height + 2 * TextPadding );

			Rectangle workingArea = Screen.FromRectangle( this.screenRect ).WorkingArea;
			Point location = new Point( this.screenRect.Left, this.screenRect.Bottom + 1 );

			if ( location.Y + size.Height > workingArea.Bottom && this.screenRect.Top - workingArea.Top > workingArea.Bottom - this.screenRect.Bottom )
				location.Y = this.screenRect.Top - size.Height - 1;

			if ( location.X + size.Width > workingArea.Right )
				location.X = workingArea.Right - size.Width;

			location.X = Math.Max( workingArea.Left, location.X );
			location.Y = Math.Max( workingArea.Top, location.Y );

			// Above: cut to the room there, so the popup does not cover the rectangle (and the pointer); below: cut to the screen.
			if ( location.Y < this.screenRect.Top )
				size.Height = this.screenRect.Top - 1 - location.Y;
			else
				size.Height = Math.Min( size.Height, workingArea.Bottom - location.Y );

			this.form.BackColor = this.backColor;
			this.form.Bounds = new Rectangle( location, size );

			if ( this.owner != null && !this.owner.IsDisposed && this.form.Owner != this.owner )
				this.form.Owner = this.owner;

			if ( !this.form.Visible )
				this.form.Show();

			this.form.Invalidate();

			if ( this.autoPopDelay > 0 )
			{
				if ( this.hideTimer == null )
				{
					this.hideTimer = new Timer();
					this.hideTimer.Tick += new EventHandler( this.OnHideTimerTick );
				}

				this.hideTimer.Interval = this.autoPopDelay;
				this.hideTimer.Start();
			}
		}

		private void OnHideTimerTick( object sender, EventArgs e )
		{
			this.hideTimer.Stop();
			this.HideForm();
		}

		#endregion // Show

		#region Hide

		/// <summary>
		/// Hides the popup (and cancels one still waiting to show).
		/// </summary>
		public void Hide()
		{
			this.StopTimers();
			this.HideForm();
		}

		private void HideForm()
		{
			if ( this.form != null && !this.form.IsDisposed && this.form.Visible )
				this.form.Hide();
		}

		private void StopTimers()
		{
			if ( this.showTimer != null )
				this.showTimer.Stop();

			if ( this.hideTimer != null )
				this.hideTimer.Stop();
		}

		#endregion // Hide

		#region Dispose

		/// <summary>
		/// Hides the popup and frees its window, timers and font.
		/// </summary>
		public void Dispose()
		{
			if ( this.disposed )
				return;

			this.disposed = true;
			this.StopTimers();

			if ( this.showTimer != null )
				this.showTimer.Dispose();

			if ( this.hideTimer != null )
				this.hideTimer.Dispose();

			if ( this.form != null )
				this.form.Dispose();

			if ( this.font != null )
				this.font.Dispose();

			this.showTimer = null;
			this.hideTimer = null;
			this.form = null;
			this.font = null;
		}

		#endregion // Dispose

		#region ToolTipForm

		/// <summary>
		/// The popup window: no border, no taskbar button, not activated when shown.
		/// </summary>
		private class ToolTipForm : Form
		{
			private ToolTip toolTip;

			internal ToolTipForm( ToolTip toolTip )
			{
				this.toolTip = toolTip;
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.ControlBox = false;
				this.TopMost = true;
				// Mono focuses a form shown even when ShowWithoutActivation is true, unless it cannot take focus.
				this.Enabled = false;
				this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true );
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}

			protected override void OnPaint( PaintEventArgs e )
			{
				Rectangle rect = this.ClientRectangle;
				Font font = this.toolTip.font != null ? this.toolTip.font : Control.DefaultFont;

				using ( SolidBrush brush = new SolidBrush( this.toolTip.foreColor ) )
				{
					Rectangle textRect = Rectangle.Inflate( rect, -TextPadding, -TextPadding );
					e.Graphics.DrawString( this.toolTip.toolTipText, font, brush, textRect );
				}

				if ( this.toolTip.borderStyle == ToolTipBorderStyle.FixedSingle )
				{
					using ( Pen pen = new Pen( this.toolTip.foreColor ) )
					{
						e.Graphics.DrawRectangle( pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1 );
					}
				}
			}
		}

		#endregion // ToolTipForm
	}

	#endregion // ToolTip
}
