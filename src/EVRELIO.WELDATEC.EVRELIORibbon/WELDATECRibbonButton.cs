/*
 * Ribbon button tagged with its function name, taking font size and family from resources.
 */
namespace EVRELIO.WELDATEC.EVRELIORibbon
{    
    using Divelements.SandRibbon;

    public class WELDATECRibbonButton : Button
    {
        public WELDATECRibbonButton()
            : base()
        {
            // FindResource throws for a missing key, and the casts fail unless the resources hold
            // a double and a FontFamily.
            this.FontSize = (double)FindResource(BinaryStreamHelper.bd(-347652360));
            this.FontFamily = (System.Windows.Media.FontFamily)FindResource(BinaryStreamHelper.bd(-347652462));
        }

        public string FunctionName { get; set; }
    }
}
