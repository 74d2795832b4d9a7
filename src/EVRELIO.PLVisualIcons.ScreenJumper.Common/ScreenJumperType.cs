using System;

namespace EVRELIO.PLVisualIcons.ScreenJumper.Common
{
    /// <summary>
    /// Enum for screen jumper based on screen name or screen index
    /// </summary>
    public enum ScreenJumperType
    {
        /// <summary>
        /// Jump to screen name
        /// </summary>
        ScreenName,
        /// <summary>
        /// Jump to screen index
        /// </summary>
        ScreenIndex
    }
}
