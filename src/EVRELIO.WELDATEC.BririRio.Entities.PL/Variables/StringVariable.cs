/*
 * Models one numbered string variable for XML storage and data binding. The number, user label and
 * Size are saved as attributes, while the text value and both lock flags stay in memory only. Each
 * setter hands its field to one helper, which updates it and raises PropertyChanged only on a real
 * change.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Variables
{
	[XmlRoot("StringVariable")]
	public class StringVariable : INotifyPropertyChanged
	{
		private int genericName;
		private string userDefinedName= string.Empty;
		private int size;
		
		private string value;
		private bool isGlobalStringLocked;
		private bool isHDDStringLocked;
		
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
		
		/// <summary>
		/// Size is saved to XML, but nothing here compares it with the length of Value, so a longer
		/// or shorter Value is stored as given.
		/// </summary>
		[XmlAttribute("Size")]
		public int Size
		{
			get
			{
				return this.size;
			}
			set
			{
				RaisePropertyChangedOnEquality(ref this.size, value, "Size");
			}
		}
		
		/// <summary>
		/// Not written to XML, so after loading Value is null.
		/// </summary>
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
		
		/// <summary>
		/// The two lock flags are independent, and setting one raises a notification only for its
		/// own name.
		/// </summary>
		[XmlIgnore]
		public bool IsGlobalStringLocked
		{
			get
			{
				return this.isGlobalStringLocked;
			}
			set
			{
				RaisePropertyChangedOnEquality(ref this.isGlobalStringLocked, value, "IsGlobalStringLocked");
			}
		}	
		
		[XmlIgnore]
		public bool IsHDDStringLocked
		{
			get
			{
				return this.isHDDStringLocked;
			}
			set
			{
				RaisePropertyChangedOnEquality(ref this.isHDDStringLocked, value, "IsHDDStringLocked");
			}
		}	

#region Property Changed section

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Strings are compared by content, so assigning equal text raises nothing.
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
