/*
 * Property names the alarm entity passes to PropertyChanged. Bound views match them as text
 * against their binding paths, so each must stay equal to the name of the property it reports.
 */
namespace EVRELIO.WELDATEC.BririRio.Entities.PL
{
    /// <summary>
    /// Names of the alarm properties, raised in PropertyChanged.
    /// </summary>
    internal static class BririRioResource
    {
        internal const string OPCDataTableRowAlarmId = "Id";
        internal const string OPCDataTableRowAlarmName = "Name";
        internal const string OPCDataTableRowAlarmSeverity = "Severity";
        internal const string OPCDataTableRowAlarmDescription = "Description";
        internal const string OPCDataTableRowAlarmMessage = "Message";
        internal const string OPCDataTableRowAlarmIsConfigurable = "IsConfigurable";
    }
}
