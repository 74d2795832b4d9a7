using System.Collections.Generic;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.DataStructures
{
    /// <summary>
    /// Four values kept together: for a variable update, class type, index, value and a flag.
    /// </summary>
    public class Quadruple<T1, T2, T3, T4>
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
        public T3 Item3 { get; set; }
        public T4 Item4 { get; set; }
    }

    /// <summary>
    /// Variable values of several classes held back for child galneras (class type, index, value, flag).
    /// </summary>
    public class MultiClassVariableValueRepository
    {
        private readonly List<Quadruple<string, int, string, bool>> updatedVariables = new List<Quadruple<string, int, string, bool>>();

        public List<Quadruple<string, int, string, bool>> GetAllUpdatedVariable()
        {
            return updatedVariables;
        }
    }
}
