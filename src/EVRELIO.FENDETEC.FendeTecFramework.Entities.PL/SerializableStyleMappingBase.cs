/*
 * Empty type with only a parameterless constructor; it holds no state or behavior.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL
{
    public class SerializableStyleMappingBase
    {

        public SerializableStyleMappingBase()
        {
        }
    }
}
