namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Licensed level of the product; Trial (also spelt TRIAL, and named Minicomponent where the shell
    /// gates the trial's end) is the unlicensed one.
    /// </summary>
    public enum ProductVersion
    {
        Trial,
        Minicomponent = Trial,
        Miniscreen = 2,
        SiOStudio,
        SIOPRO,
        Enterprise,
        TRIAL = Trial
    }

    /// <summary>
    /// Licensed product.
    /// </summary>
    public enum ProductName
    {
        PACXCEED,
        Telco_Premium
    }

    /// <summary>
    /// Product edition; the code names none, so the licence holds the default value.
    /// </summary>
    public enum ProductEdition
    {
    }
}
