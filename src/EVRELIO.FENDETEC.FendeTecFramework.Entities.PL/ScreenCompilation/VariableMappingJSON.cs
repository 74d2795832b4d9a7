/*
 * Collects each galnera's compiled variable mapping string, keyed by screen element ID and written
 * to JSON under the name varMapping.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System.Collections.Generic;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.ScreenCompilation
{
    [JsonObject]
   public class VariableMappingJSON
        {
        private Dictionary<long, string> variableMappingCollection;

        [JsonProperty("varMapping")]
        public Dictionary<long, string> VariableMappingCollection
        {
            get { return variableMappingCollection; }
        }
        public VariableMappingJSON()
        {
            variableMappingCollection = new Dictionary<long, string>();
        }

        public void AddVariableMapping(IEditGalnera galnera, string galneraVariableMapping)
        {
            long screenElementID = galnera.GetScreenElementID();            
            // Dictionary.Add throws ArgumentException on a screen element ID already present, so
            // each galnera can be added once between ClearVariableMapping calls.
            variableMappingCollection.Add(screenElementID, galneraVariableMapping);
        }

        public void ClearVariableMapping()
        {
            variableMappingCollection.Clear();
        }
        }
}
