/*
 * One node of the serialized display tree. A node snapshots a galnera's screen element ID as a
 * string, its name and its code. For container galneras it builds child nodes from the content
 * list, recursing to any depth. The JSON names are type, code, controlID and contents. Contents is
 * omitted when null and code when it is 0.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System.Collections.Generic;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL
{
    public class SerializableDisplaySeqEntity
    {
        string galneraName;
        string screenElementID;
        List<SerializableDisplaySeqEntity> contents;

        [JsonProperty("type")]
        public string GalneraName
        {
            get { return galneraName; }
            set { galneraName = value; }
        }

        /// <summary>
        /// The galnera's kind, by which run mode creates the galnera.
        /// </summary>
        [JsonProperty("code", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int GalneraCode { get; set; }

        [JsonProperty("controlID")]
        public string ScreenElementID
        {
            get { return screenElementID; }
            set { screenElementID = value; }
        }

        [JsonProperty("contents", NullValueHandling=NullValueHandling.Ignore)]
        public List<SerializableDisplaySeqEntity> Contents
        {
            get { return contents; }
            set { contents = value; }
        }

    

        public void CopyGalneraInfo(IEditGalnera galnera)
        {
            // The long ID is stored as its decimal string, so 42 becomes "42".
            this.ScreenElementID = galnera.GetScreenElementID().ToString();
            this.GalneraName = galnera.GetGalneraName();
            this.GalneraCode = galnera.GetGalneraCode();
            // Only IContainerGalnera instances get a list. An empty container writes contents as
            // an empty array, while a leaf sets null so the key is left out.
            if (galnera is IContainerGalnera)
            {
                this.Contents = new List<SerializableDisplaySeqEntity>();

                // The foreach casts each child to IEditGalnera, so a child of another kind throws
                // InvalidCastException.
                foreach (IEditGalnera child in galnera.GetContentViscons())
                {
                    SerializableDisplaySeqEntity entity = new SerializableDisplaySeqEntity();
                    entity.CopyGalneraInfo(child);
                    this.Contents.Add(entity);
                }
            }
            else
            {
                this.Contents = null;
            }
        }

        /// <summary>
        /// Recurses into children before clearing and nulling Contents; ID, name and code keep
        /// their values, and a leaf node is left unchanged.
        /// </summary>
        public void Clear()
        {
            if (this.Contents != null)
            {
                foreach (SerializableDisplaySeqEntity displaySeqEntity in Contents)
                {
                    displaySeqEntity.Clear();
                }
                this.Contents.Clear();
                this.Contents = null;
            }
        }

    }
}
