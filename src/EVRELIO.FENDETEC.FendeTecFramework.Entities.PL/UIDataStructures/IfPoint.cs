/*
 * Mutable X, Y coordinate pair used for galnera positions, drop points and move offsets, with copy
 * and value constructors.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures
{
    public class IfPoint
    {
        double y;
        double x;

        public IfPoint()
        {}

        /// <summary>
        /// Copies both coordinates, so later edits to either point leave the other unchanged; a
        /// null argument throws.
        /// </summary>
        public IfPoint(IfPoint ifPoint)
        {
            this.X = ifPoint.X;
            this.Y = ifPoint.Y;
        }

        public IfPoint(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double Y
        {
            get
            {
                return this.y;
            }

            set
            {
                this.y = value;
            }
        }

        public double X
        {
            get
            {
                return this.x;
            }

            set
            {
                this.x = value;
            }
        }
    }
}
