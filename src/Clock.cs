using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Draws the small clock faces the views show in place of a time.
	/// </summary>
	public static class Clock
	{
		/// <summary>
		/// The width and height of a clock image.
		/// </summary>
		private const int ImageSize = 16;

		private static Dictionary<string, Image> images = new Dictionary<string, Image>();

		/// <summary>
		/// Returns a clock face (16 by 16 pixels) whose hands show the time (hours and minutes):
		/// the face in the appearance's back colour, the rim in its border colour and the hands in
		/// its fore colour (window, window text when they are not set). The images are shared:
		/// do not dispose them.
		/// </summary>
		/// <param name="time">The time to show.</param>
		/// <param name="appearance">The colours of the clock.</param>
		public static Image GetClockImage(DateTime time, AppearanceData appearance)
		{
			Color face = GetColor(appearance, AppearancePropFlags.BackColor, appearance.BackColor, SystemColors.Window);
			Color hands = GetColor(appearance, AppearancePropFlags.ForeColor, appearance.ForeColor, SystemColors.WindowText);
			Color rim = GetColor(appearance, AppearancePropFlags.BorderColor, appearance.BorderColor, hands);

			string key = time.Hour + ":" + time.Minute + ":" + face.ToArgb() + ":" + hands.ToArgb() + ":" + rim.ToArgb();
			lock (images)
			{
				Image image;
				if (!images.TryGetValue(key, out image))
				{
					image = DrawClock(time.Hour, time.Minute, face, hands, rim);
					images.Add(key, image);
				}

				return image;
			}
		}

		private static Color GetColor(AppearanceData appearance, AppearancePropFlags flag, Color value, Color defaultColor)
		{
			if (!appearance.HasPropertyBeenSet(flag) || value.IsEmpty || value.A == 0)
				return defaultColor;

			return value;
		}

		private static Image DrawClock(int hour, int minute, Color face, Color hands, Color rim)
		{
			Bitmap bitmap = new Bitmap(ImageSize, ImageSize);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Transparent);
				g.SmoothingMode = SmoothingMode.AntiAlias;

				RectangleF dial = new RectangleF(0.5f, 0.5f, ImageSize - 2, ImageSize - 2);
				PointF center = new PointF(dial.X + dial.Width / 2f, dial.Y + dial.Height / 2f);
				float radius = dial.Width / 2f;

				using (Brush brush = new SolidBrush(face))
					g.FillEllipse(brush, dial);

				using (Pen pen = new Pen(rim))
				{
					g.DrawEllipse(pen, dial);

					// Marks at 12, 3, 6 and 9.
					for (int i = 0; i < 4; i++)
						g.DrawLine(pen, PointAt(center, radius - 1.5f, i * 90f), PointAt(center, radius - 0.5f, i * 90f));
				}

				using (Pen pen = new Pen(hands, 1.5f))
				{
					float minuteAngle = minute * 6f;
					float hourAngle = ((hour % 12) + minute / 60f) * 30f;

					g.DrawLine(pen, center, PointAt(center, radius * 0.5f, hourAngle));
					g.DrawLine(pen, center, PointAt(center, radius * 0.8f, minuteAngle));
				}
			}

			return bitmap;
		}

		/// <summary>
		/// The point at the distance from the centre, the angle in degrees clockwise from 12.
		/// </summary>
		private static PointF PointAt(PointF center, float distance, float angle)
		{
			double radians = angle * Math.PI / 180.0;
			return new PointF(
				center.X + (float)(distance * Math.Sin(radians)),
				center.Y - (float)(distance * Math.Cos(radians)));
		}
	}
}
