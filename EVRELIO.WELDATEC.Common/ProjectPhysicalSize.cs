namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Unit or reference a project's physical size is given in. Callers convert Mm (also named
    /// Centimeters) to inches with the same 0.0393701 factor.
    /// </summary>
    public enum ProjectPhysicalSize
    {
        Inches,
        Mm,
        Monitor,
        WorkPlacementImage,
        Centimeters = Mm,
        Value1 = Inches,
        Value2 = Mm
    }
}
