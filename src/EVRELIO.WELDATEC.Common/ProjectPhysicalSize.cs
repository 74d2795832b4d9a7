namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Unit or reference a project's physical size is given in. Callers convert Mm (also named
    /// Centimeters) to inches with the same 0.0393701 factor. The designer's grid reads Inches as
    /// WorkPlacementImage (quarter-inch cells) and has a cell size of its own for Monitor, a reference apart
    /// from the units.
    /// </summary>
    public enum ProjectPhysicalSize
    {
        Inches,
        Mm,
        WorkPlacementImage = Inches,
        Centimeters = Mm,
        Value1 = Inches,
        Value2 = Mm,
        Monitor = 2
    }
}
