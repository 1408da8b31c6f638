using System.Linq;

namespace Flobbster.Windows.Forms
{
	/// <summary>
	/// Used to indicated an object can present information about its properties.
	/// </summary>
	public interface IInspectable
    {
		/// <summary>
		/// The properties exposed by this object for viewing and editing.
		/// </summary>
		PropertyBag Properties
		{
			// Implementations return the PropertyBag that a property grid host lists and edits for
			// this object.
			get;
		}
    }

    /// <summary>
    /// The handler for events related to individual properties.  This
    /// is broken out separately from PropertyBag for convenience when
    /// communicating with control host (e.g. PropertyGrid).
    /// </summary>
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
