/*
 * Stores one height as a double through a plain property, with no change notification, range check
 * or serialization attributes.
 */
namespace EVRELIO.WELDATEC.BririRio.Entities.PL.ScreenEntities
{
    public class ScreenBL
    {
        double height;

        public ScreenBL()
        {
            Height = Height;
        }

        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }


    }
}
