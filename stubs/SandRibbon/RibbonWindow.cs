// Stand-in for the commercial Divelements SandRibbon library: a WPF Window that shows its ribbon above
// its content. The office-style title bar of the real window is not drawn; Windows draws the frame.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Divelements.SandRibbon
{
    public class RibbonWindow : Window
    {
        public static readonly DependencyProperty RibbonProperty =
            DependencyProperty.Register("Ribbon", typeof(Ribbon), typeof(RibbonWindow));

        public RibbonWindow()
        {
            // Border > AdornerDecorator > DockPanel: the ribbon docked at the top, the content filling the rest.
            var ribbon = new FrameworkElementFactory(typeof(ContentPresenter));
            ribbon.SetValue(DockPanel.DockProperty, Dock.Top);
            ribbon.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(RibbonProperty));
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ContentProperty));
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(ribbon);
            panel.AppendChild(content);
            var adorner = new FrameworkElementFactory(typeof(AdornerDecorator));
            adorner.AppendChild(panel);
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(adorner);
            Template = new ControlTemplate(typeof(RibbonWindow)) { VisualTree = border };
        }

        public Ribbon Ribbon
        {
            get { return (Ribbon)GetValue(RibbonProperty); }
            set { SetValue(RibbonProperty, value); }
        }
    }
}

namespace Divelements.SandRibbon.Primitives
{
    /// <summary>Stand-in: the title text part of a ribbon window.</summary>
    public class WindowTitle : ContentControl
    {
    }
}
