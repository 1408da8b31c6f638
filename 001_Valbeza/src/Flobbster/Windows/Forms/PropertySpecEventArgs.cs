using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Flobbster.Windows.Forms
{
	/// <summary>
	/// The set of arguments that are associated with PropertySpec-related events
	/// </summary>
	[Serializable]
	public class PropertySpecEventArgs : EventArgs
	{
		#region Fields

		/// <summary>
		/// The constructors guarantee a non-null value, but the Property setter accepts null.
		/// </summary>
		private PropertySpec _property;

		#endregion


		#region Constructors

		/// <summary>
		/// Creates an instance of the PropertySpecEventArgs class using the specified PropertySpec.
		/// </summary>
		/// <param name="property">A PropertySpec that provides data for the event.</param>
		public PropertySpecEventArgs(PropertySpec property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			_property = property;		
		}

		/// <summary>
		/// Creates an instance of the PropertySpecEventArgs class using the specified PropertySpec and value.
		/// </summary>
		/// <param name="property">A PropertySpec that provides data for the event.</param>
        /// <param name="newValue">The new value of the property.</param>
        public PropertySpecEventArgs(PropertySpec property, object newValue)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			_property = property;
            // Validity stays null, meaning unknown, which GetPropertyValue treats as valid.
            _newValue = newValue;
		}

        /// <summary>
        /// Only this constructor sets validity up front. Passing false makes GetPropertyValue
        /// return null.
        /// </summary>
        public PropertySpecEventArgs(PropertySpec property, object newValue, bool isValidValue)
        {
            if (property == null)
                throw new ArgumentNullException("property");
            _property = property;
            _newValue = newValue;
            _isValidNewValue = isValidValue;
        }
	
		#endregion


		#region Properties
		/// <summary>
		/// Gets or sets the PropertySpec that provides data for the event.
		/// </summary>
		public PropertySpec Property
		{
			get { return _property; }
			set { _property = value; }
		}

		/// <summary>
		/// Gets the new value converted to the given type.
		/// </summary>
		/// <param name="type">Type of the property.</param>
		/// <param name="obj">Object owning the property.</param>
		/// <returns>The converted value, or null if it is invalid or missing.</returns>
		public object GetPropertyValue(Type type, object obj)
		{
            // A value explicitly marked as invalid is not returned; an unknown validity
            // is treated as valid to keep the behavior for unsupported user data types.
		    if (this.IsValidNewValue.HasValue && (this.IsValidNewValue.Value == false))
		        return null;

			// Strings are converted to the target type. Other non-null values pass through only
			// when the spec does not use string values; everything else gives null.
			if (this._newValue is string)
				return StringToObject(type, (string)this._newValue, obj);
			if (!this._property.UseStringValue && this._newValue != null)
				return this._newValue;
			return null;
		}

		/// <summary>
		/// Gets or sets the property value, expresed as a Object
		/// </summary>
		public object NewValue
		{
			get { return this._newValue; }
			set { this._newValue = value; }
		}

		#endregion


		#region Methods
		/// <summary>
		/// A string target returns the input unchanged without using a converter.
		/// </summary>
		private object StringToObject(Type type, string s, object obj)
		{
			//If our default type is string, just return our value.
			if (type.Equals(typeof(System.String)))
				return s;
			
			//Otherwise, get the class type converter and convert it from string to the object type.
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			// The spec's own converter is used only when both Editor and TypeEditorConverter are
			// set.
			try
			{
				// if our PropertySpec has an editor and have return TypeConvertedItem other perform normaly
				if (_property.Editor != null && _property.TypeEditorConverter != null)
					return _property.TypeEditorConverter.ConvertFromString(s);
				else
					return converter.ConvertFromString(s);
			}
			catch
			{
                // Invalid input from the user yields null.
                _isValidNewValue = false;
                // The failure is also recorded in IsValidNewValue, so later GetPropertyValue calls
                // return null without converting again.
                return null;
			}
		}

        /// <summary>
        /// null means validity is not known.
        /// </summary>
        private bool? _isValidNewValue;
        /// <summary>
        ///     Get or set an internal property that can signal that the use has either
        ///     accepted or cancelled out of UI for this property.
        /// 
        /// [optional]
        /// </summary>
        public bool? IsValidNewValue
        {
            get { return this._isValidNewValue; }
            set { this._isValidNewValue = value; }
        }
		
		#endregion

		private object _newValue;

        
	}
}
