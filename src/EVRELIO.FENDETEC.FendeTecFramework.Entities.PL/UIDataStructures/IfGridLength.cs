/*
 * Plain data holder for a grid length: a value, a pixel count and a unit type, with a copy
 * constructor that copies all three.
 */
using EVRELIO.WELDATEC.Common;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures
{
    public class IfGridLength
    {
        private double lValue;
        private double lPixels;
        private IfGridUnitType lGridUnitType;

        public IfGridLength()
        { }

        /// <summary>
        /// Each setter stores its value as given. Nothing keeps Value, Pixels and GridUnitType
        /// consistent with one another, so a copy repeats any mismatch.
        /// </summary>
        public IfGridLength(IfGridLength ifGridLength)
        {
            this.Value = ifGridLength.Value;
            this.Pixels = ifGridLength.Pixels;
            this.GridUnitType = ifGridLength.GridUnitType;
        }

        public double Value
        {
            get
            {
                return this.lValue;
            }

            set
            {
                this.lValue = value;
            }
        }

        public double Pixels
        {
            get
            {
                return this.lPixels;
            }

            set
            {
                this.lPixels = value;
            }
        }

        public IfGridUnitType GridUnitType
        {
            get
            {
                return this.lGridUnitType;
            }

            set
            {
                this.lGridUnitType = value;
            }
        }
    }
}
