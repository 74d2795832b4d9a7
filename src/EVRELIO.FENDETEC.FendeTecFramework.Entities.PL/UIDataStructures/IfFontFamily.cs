/*
 * Mutable holder for a font family name string, with a copy constructor.
 */
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.BririRio.Entities.PL;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures
{
    public class IfFontFamily
    {
        private string lFamilyName;

        public IfFontFamily()
        { }

        /// <summary>
        /// Reads the argument's FamilyName, so a null argument throws NullReferenceException.
        /// </summary>
        public IfFontFamily(IfFontFamily ifFontFamily)
        {
            this.FamilyName = ifFontFamily.FamilyName;
        }

        public string FamilyName
        {
            get
            {
                return this.lFamilyName;
            }

            set
            {
                this.lFamilyName = value;
            }
        }
    }
}
