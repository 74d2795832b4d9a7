/*
 * Declares enums for this layer, most of them stored as byte. Three of them use
 * LocalizedEnumConverter as their type converter.
 */
using System.ComponentModel;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL
{
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum PaperSizes : byte
	{
		A0,
		A1,
		A2,
		A3,
		A4,
		A5,
		B4,
		B5,
		Letter,
		Legal
	}
	
	public enum ApplicationMode : byte
	{
		Configuration,
		Simulation,
		Run
	}
	
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum AlarmSeverity : byte
	{
		Information,
		Warning,
		Critical,
		Fatal
	}
	
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum ImportExport
	{
		Exported,
		Imported,
		NotImported,
		NotExported
	}

	/// <summary>
	/// The explicit values make each member's number equal to its bit count; for example, ThirtyTwo
	/// casts to 32.
	/// </summary>
	public enum DataBitType : byte
	{
		Eight = 8, Sixteen = 16, ThirtyTwo = 32
	}
}
