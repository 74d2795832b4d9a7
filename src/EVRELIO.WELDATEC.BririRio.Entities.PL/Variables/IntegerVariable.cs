/*
 * Models one numbered integer variable. Its number and user label are stored as XML attributes,
 * while its current value and lock flag live in memory only. All setters share a helper that
 * stores the new value and raises PropertyChanged only when it differs.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Variables
{
	[XmlRoot("IntegerVariable")]
	public class IntegerVariable : INotifyPropertyChanged
	{
		private int genericName;
		private string userDefinedName=string.Empty;
		private int value;
		private bool isLocked;
		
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
		/// Ignored by the serializer, so after loading Value is 0 and IsLocked is false until they
		/// are set.
		/// </summary>
		[XmlIgnore]
		public int Value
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
		
		[XmlIgnore]
		public bool IsLocked
		{
			get
			{
				return this.isLocked;
			}
			set
			{
				RaisePropertyChangedOnEquality(ref this.isLocked, value, "IsLocked");
			}
		}		
#region Property Changed section

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Example: with Value at 5, setting 5 raises nothing; setting 7 stores 7 and then notifies
		/// with "Value".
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
