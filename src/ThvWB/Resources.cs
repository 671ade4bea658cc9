/*
 * Each property returns a fixed string of the collector state rows, written into the code rather
 * than looked up.
 */
namespace ThvWB.Properties
{
    /// <summary>
    /// Values of the collector state rows.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// These two flags are the text digits "1" and "0", so callers compare and store them as
        /// strings, not numbers.
        /// </summary>
        internal static string thvNotifyNewState { get { return "1"; } }
        internal static string thvConditionalZeroed { get { return "0"; } }
        internal static string thvState { get { return "State"; } }
        internal static string thvRunning { get { return "Running"; } }
    }
}
