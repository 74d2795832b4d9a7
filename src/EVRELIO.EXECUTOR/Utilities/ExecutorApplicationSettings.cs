namespace EVRELIO.EXECUTOR.Utilities
{
    /// <summary>
    /// Run settings of the executor. ExecutionMode is STANDALONE when no controller is attached:
    /// values written from the screens are then stored directly instead of being sent.
    /// </summary>
    public class ExecutorApplicationSettings
    {
        private static readonly ExecutorApplicationSettings _instance = new ExecutorApplicationSettings();

        public static ExecutorApplicationSettings Instance
        {
            get { return _instance; }
        }

        public string ExecutionMode { get; set; }
    }

    /// <summary>
    /// Values of ExecutorApplicationSettings.ExecutionMode.
    /// </summary>
    public static class ExecutionMode
    {
        public const string STANDALONE = "STANDALONE";
    }
}
