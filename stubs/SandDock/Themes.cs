// Stand-in for the commercial Divelements SandDock library: the Office 2007 renderer is not rebuilt;
// the stand-in keeps the plain WPF look whatever scheme is chosen.
namespace Divelements.SandDock.Rendering.Office2007
{
    public enum Office2007ColorScheme
    {
        Blue
    }
}

namespace Divelements.SandDock.Rendering
{
    using Divelements.SandDock.Rendering.Office2007;

    public static class Themes
    {
        public static void SetOffice2007Theme(Office2007ColorScheme colorScheme)
        {
        }
    }
}
