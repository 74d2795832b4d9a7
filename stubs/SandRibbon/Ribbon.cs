// Stand-in for the commercial Divelements SandRibbon library: the ribbon is a WPF TabControl (one tab a
// category, holding RibbonGroups), its application menu a ContextMenu. Colour schemes are kept as an
// inherited value only; the stand-in draws with the plain WPF look.
using System.Windows;
using System.Windows.Controls;

namespace Divelements.SandRibbon
{
    public enum RibbonAppearance
    {
        Blue,
        Professional
    }

    public class Ribbon : TabControl
    {
        public static readonly DependencyProperty ColorSchemeProperty =
            DependencyProperty.RegisterAttached("ColorScheme", typeof(RibbonAppearance), typeof(Ribbon),
                new FrameworkPropertyMetadata(RibbonAppearance.Blue, FrameworkPropertyMetadataOptions.Inherits));

        public Ribbon()
        {
            LanguageStrings = new RibbonLanguageStrings();
            ApplicationPopup = new ApplicationPopup();
            ContextMenu = ApplicationPopup;
        }

        public RibbonLanguageStrings LanguageStrings { get; private set; }

        public ApplicationPopup ApplicationPopup { get; private set; }

        public static void SetColorScheme(DependencyObject element, RibbonAppearance value)
        {
            element.SetValue(ColorSchemeProperty, value);
        }
    }

    /// <summary>Stand-in: texts of the ribbon's own captions and tool tips.</summary>
    public class RibbonLanguageStrings
    {
        public string AddToQuickAccessToolBar { get; set; }
        public string CloseToolTip { get; set; }
        public string CustomizeQuickAccessToolBar { get; set; }
        public string ExpandTheRibbonToolTip { get; set; }
        public string MaximizeToolTip { get; set; }
        public string MinimizeTheRibbon { get; set; }
        public string MinimizeTheRibbonToolTip { get; set; }
        public string MinimizeToolTip { get; set; }
        public string RemoveFromQuickAccessToolBar { get; set; }
        public string RestoreToolTip { get; set; }
        public string ShowAboveTheRibbon { get; set; }
        public string ShowBelowTheRibbon { get; set; }
        public string ShowQuickAccessToolBarAboveTheRibbon { get; set; }
        public string ShowQuickAccessToolBarBelowTheRibbon { get; set; }
    }

    /// <summary>Stand-in: the ribbon's application menu; its items are MenuItems.</summary>
    public class ApplicationPopup : ContextMenu
    {
        public string ExitText { get; set; }
        public string RecentDocumentsText { get; set; }
        public bool ShowExitButton { get; set; }
    }

    /// <summary>Stand-in: a captioned group of ribbon buttons.</summary>
    public class RibbonGroup : HeaderedItemsControl
    {
    }
}
