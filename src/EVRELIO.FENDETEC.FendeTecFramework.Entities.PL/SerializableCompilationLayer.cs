/*
 * Builds an ordered list of display sequence nodes, one per galnera passed to Add, kept in call
 * order. Each node snapshots its galnera and, for containers, the nested children. The list is
 * what gets written to JSON for the layer.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System.Collections.Generic;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL
{
    [JsonObject]
    public class SerializableCompilationLayer 
    {
        private List<SerializableDisplaySeqEntity> controlsDisplaySequence;

        public SerializableCompilationLayer()
        {
            this.ControlsDisplaySequence = new List<SerializableDisplaySeqEntity>();
        }

        public List<SerializableDisplaySeqEntity> ControlsDisplaySequence
        {
            get { return controlsDisplaySequence; }
            set { controlsDisplaySequence = value; }
        }

        public void Add(IEditGalnera galnera)
        {
            SerializableDisplaySeqEntity displaySeqEntity = new SerializableDisplaySeqEntity();
            // The node copies the galnera's data at this moment, so later edits to the galnera do
            // not show in the list.
            displaySeqEntity.CopyGalneraInfo(galnera);
            ControlsDisplaySequence.Add(displaySeqEntity);
        }

        public void Clear()
        {
            // Each node is cleared first so nested Contents lists are emptied and nulled before
            // the top list is emptied.
            foreach (SerializableDisplaySeqEntity displaySeqEntity in ControlsDisplaySequence)
            {
                displaySeqEntity.Clear();
            }
            ControlsDisplaySequence.Clear();
        }
    }
}
