/*
 * Models one numbered date variable whose number and user label are stored as XML attributes,
 * while its text value is kept in memory only. The setters share a helper that raises
 * PropertyChanged only when the new value differs.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Variables
{
	[XmlRoot("DateVariable")]
	public class DateVariable : INotifyPropertyChanged
	{
		private int genericName;
		private string userDefinedName=string.Empty;
		/// <summary>
		/// Starts null and stays null after loading from XML, because the serializer ignores Value.
		/// </summary>
		private string value;
		
		[XmlAttribute("GenericName")]
		public int GenericName
		{
			get
			{
				return this.genericName;
			}
			set
			{
				RaisePropertyChangedOnEquality(ref this.genericName, value, "GenericName");
			}
		}

		[XmlAttribute("UserDefinedName")]
		public string UserDefinedName
		{
			get
			{
				return this.userDefinedName;
			}
			set
			{
				RaisePropertyChangedOnEquality(ref this.userDefinedName, value, "UserDefinedName");
			}
		}
		
		[XmlIgnore]
		public string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				RaisePropertyChangedOnEquality(ref this.value, value, "Value");
			}
		}	
	#region Property Changed section

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Strings are compared by content, so assigning an equal string raises nothing.
		/// </summary>
		private void RaisePropertyChangedOnEquality<T>(ref T propertyleft, T propertyright, string nameOfProperty)
		{
			if (!object.Equals(propertyleft, propertyright))
            {
                propertyleft = propertyright;

                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameOfProperty));
                }
            }
		}

#endregion
	}
}
