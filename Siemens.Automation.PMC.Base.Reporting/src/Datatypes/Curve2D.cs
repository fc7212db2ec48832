/*
 * Serializable holders for 2D plot data: Point2D keeps one X/Y pair in public fields, and Curve2D
 * stores the given point array by reference and returns that same array from Points.
 */
using System;


namespace Siemens.Automation.PMC.Base.Reporting.Datatypes
{
    [Serializable]
    public class Point2D
    {
        public double X;
        public double Y;
        public Point2D(double X, double Y)
        {
            this.X = X; this.Y = Y;
        }

    }

    [Serializable]
	public class Curve2D
	{
        private Point2D[] myps;

        public  Point2D[] Points
        {
            get { return myps; }
        }

        private Curve2D()
        {

        }

        public Curve2D(Point2D[] ps)
        {
            myps = ps;
        }

	}
}
