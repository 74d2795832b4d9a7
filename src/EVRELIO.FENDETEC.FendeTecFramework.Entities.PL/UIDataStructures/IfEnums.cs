/*
 * Layout enumerations with the member names of WPF's GridUnitType, HorizontalAlignment and
 * VerticalAlignment. Their values start at 1 instead.
 */
using EVRELIO.WELDATEC.Localization;
using System.Windows;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures
{
    public enum IfGridUnitType
    {
        Auto = 1,
        Pixel = 2,
        Star = 3
    }

    public enum IfHorizontalAlignment
    {
        Left = 1,
        Center = 2,
        Right = 3,
        Stretch = 4
    }

    public enum IfVerticalAlignment
    {
        Top = 1,
        Center = 2,
        Bottom = 3,
        Stretch = 4
    }
}
