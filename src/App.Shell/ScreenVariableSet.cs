/*
 * Groups two integer variable sets and one string set as public fields.
 */
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;

public sealed class ScreenVariableSet
{
    public IntegerVariables PrimaryIntegers;

    public IntegerVariables SecondaryIntegers;

    public StringVariables StringValues;
}
