// Stand-in for the UI framework the controls sit on, written from its callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region UIElementBorderStyle

	/// <summary>
	/// How an element draws its borders.
	/// </summary>
	public enum UIElementBorderStyle
	{
		/// <summary>No border.</summary>
		None = 0,
		/// <summary>A solid one pixel line.</summary>
		Solid = 1,
		/// <summary>A sunken 3D border.</summary>
		Inset = 2,
		/// <summary>A raised 3D border.</summary>
		Raised = 3,
		/// <summary>A dashed one pixel line.</summary>
		Dashed = 4,
		/// <summary>A dotted one pixel line.</summary>
		Dotted = 5,
	}

	#endregion // UIElementBorderStyle

	#region UIElementDrawParams

	/// <summary>
	/// What an element needs while it draws: the graphics, its resolved appearance and the pen cache.
	/// </summary>
	public struct UIElementDrawParams
	{
		#region Member Variables

		private Graphics graphics;
		private AppearanceData appearanceData;
		private DrawCache drawCache;
		private Rectangle invalidRect;

		#endregion // Member Variables

		#region Constructor

		internal UIElementDrawParams( Graphics graphics, AppearanceData appearanceData, DrawCache drawCache, Rectangle invalidRect )
		{
			this.graphics = graphics;
			this.appearanceData = appearanceData;
			this.drawCache = drawCache;
			this.invalidRect = invalidRect;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The graphics to draw on.
		/// </summary>
		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		/// <summary>
		/// The element's resolved appearance.
		/// </summary>
		public AppearanceData AppearanceData
		{
			get { return this.appearanceData; }
		}

		/// <summary>
		/// The part of the control being painted.
		/// </summary>
		internal Rectangle InvalidRect
		{
			get { return this.invalidRect; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns a cached pen of the given kind and colour. The pen belongs to the cache: do not dispose it.
		/// </summary>
		public Pen GetPen( DrawCache.PenType penType, Color color )
		{
			return this.drawCache.GetPen( penType, color );
		}

		/// <summary>
		/// Creates a brush of the given colour. The caller disposes it.
		/// </summary>
		public SolidBrush CreateSolidBrush( Color color )
		{
			return new SolidBrush( color );
		}

		#endregion // Methods
	}

	#endregion // UIElementDrawParams

	#region DrawCache

	/// <summary>
	/// Pens shared by the elements during one paint; disposed when the paint ends.
	/// </summary>
	public class DrawCache
	{
		#region PenType

		/// <summary>
		/// The kinds of pens the cache hands out.
		/// </summary>
		public enum PenType
		{
			/// <summary>A solid one pixel pen.</summary>
			Solid = 0,
			/// <summary>A thin pen.</summary>
			Thin = 1,
			/// <summary>A pen for borders.</summary>
			Border = 2,
			/// <summary>A pen for gray lines.</summary>
			Gray = 3,
			/// <summary>A pen for dark gray lines.</summary>
			DarkGray = 4,
		}

		#endregion // PenType

		#region Member Variables

		private Dictionary<long, Pen> pens = new Dictionary<long, Pen>();

		#endregion // Member Variables

		#region Constructor

		internal DrawCache()
		{
		}

		#endregion // Constructor

		#region GetPen

		internal Pen GetPen( PenType penType, Color color )
		{
			long key = ( (long)penType << 32 ) | (uint)color.ToArgb();

			Pen pen;
			if ( !this.pens.TryGetValue( key, out pen ) )
			{
				// every kind is a one pixel line; the kind keeps pens of the same colour apart
				pen = new Pen( color, 1f );
				this.pens[key] = pen;
			}

			return pen;
		}

		#endregion // GetPen

		#region Dispose

		internal void Dispose()
		{
			foreach ( Pen pen in this.pens.Values )
				pen.Dispose();

			this.pens.Clear();
		}

		#endregion // Dispose
	}

	#endregion // DrawCache

	#region DrawUtility

	/// <summary>
	/// Drawing helpers.
	/// </summary>
	public static class DrawUtility
	{
		private static Bitmap referenceBitmap;

		/// <summary>
		/// Returns a graphics to measure text with: the control's when it has a window, else one on a
		/// small bitmap. The caller disposes it.
		/// </summary>
		public static Graphics CreateReferenceGraphics( Control control )
		{
			if ( control != null && control.IsHandleCreated )
				return control.CreateGraphics();

			if ( referenceBitmap == null )
				referenceBitmap = new Bitmap( 1, 1 );

			return Graphics.FromImage( referenceBitmap );
		}
	}

	#endregion // DrawUtility
}
