using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinSchedule
{
	//creating an editor kind of thing to be able to instantiate the subobjectarray
	//during design-time.  had to make it no design so that we won't actually display anything
	//for every item we put in it.
    /// <summary>
    /// The no-edit UI for a SubObjectArray object type in the PropertyGrid.
    /// </summary>
    [DesignTimeVisible(true)]
    public class SubObjectArrayEditorNone : UITypeEditor
	{
	
		/// <summary>
		/// Returns the UITypeEditorEditStyle value indicating the style of the editor UI.
		/// </summary>
		/// <param name="context">A type descriptor context.</param>
		/// <returns>The UITypeEditorEditStyle.None value since there is no UI.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Returning None shows no dropdown or dialog button.
			return UITypeEditorEditStyle.None;
		}

	}
}
