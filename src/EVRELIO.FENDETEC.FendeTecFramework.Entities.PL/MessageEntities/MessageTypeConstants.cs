namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities
{
    /// <summary>
    /// Kinds of the messages a project defines (MessageEntity.MessageType).
    /// </summary>
    public static class MessageTypeConstants
    {
        public const string WarningMessage = "WarningMessage";
        public const string ConfirmAlarmMessage = "ConfirmAlarmMessage";
    }
}
