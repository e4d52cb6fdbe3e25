using System.Collections.Generic;
using System.Linq;
using Infragistics.Win;

namespace UltraWinSchedule.Tests
{
	/// <summary>
	/// Walks a control's element tree, as laid out now.
	/// </summary>
	internal static class ElementTree
	{
		/// <summary>Every element of the given type under the root, after the root has positioned them.</summary>
		public static List<T> All<T>(ControlUIElementBase root) where T : UIElement
		{
			root.VerifyChildElements();
			return Descendants(root).OfType<T>().ToList();
		}

		/// <summary>Every element under the element, depth first.</summary>
		public static IEnumerable<UIElement> Descendants(UIElement element)
		{
			foreach ( UIElement child in element.ChildElements )
			{
				if ( child == null )
					continue;

				yield return child;
				foreach ( UIElement inner in Descendants(child) )
					yield return inner;
			}
		}
	}
}
