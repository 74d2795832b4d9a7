/*
 * Collects each compiled galnera's style mapping string, keyed by screen element ID, together with
 * one project height and width, for JSON serialization with Newtonsoft.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System.Collections.Generic;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.ScreenCompilation
{
   public class StyleMappingJSON
    {
        private double projectHeight;
        private double projectWidth;

        [JsonProperty("projectHeight")]
        public double ProjectHeight
        {
            get { return projectHeight; }
            set { projectHeight = value; }
        }
        [JsonProperty("projectWidth")]
        public double ProjectWidth
        {
            get { return projectWidth; }
            set { projectWidth = value; }
        }

        private Dictionary<long, string> styleMappingCollection;

        [JsonProperty]
        public Dictionary<long, string> StyleMappingCollection
        {
            get { return styleMappingCollection; }
            
        }

        public StyleMappingJSON()
        {
            styleMappingCollection = new Dictionary<long, string>();
        }

        /// <summary>
        /// Only the entries are removed; ProjectHeight and ProjectWidth keep their last values.
        /// </summary>
        public void Clear()
        {
            styleMappingCollection.Clear();
        }

        public void AddStyleMapping(IEditGalnera galnera, string galneraStyleMapping)
        {
            long screenElementID = galnera.GetScreenElementID();
            // The indexer overwrites, so a repeated screen element ID replaces the earlier string
            // instead of throwing.
            styleMappingCollection[screenElementID] = galneraStyleMapping;
            // The project size is copied on each add, so galneras reporting heights 600 then 800
            // leave ProjectHeight at 800.
            this.ProjectHeight = galnera.GetProjectHeight();
            this.ProjectWidth = galnera.GetProjectWidth();
 
        }
    }
}
