/*
 * Provides geometry helpers for integer screen points: the angle from one point to another in
 * degrees or radians, the straight-line distance, and points sampled along a segment. The methods
 * share no state and do not call each other, apart from the CalcMedida overloads. They differ on
 * vertical segments: angulo and angRadiano2 give fixed values, while angRadiano gives 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GalteVan
{
    public static class Calculos
    {
        /// <summary>
        /// Returns the direction from A to B in degrees, in the range [0, 360), counted
        /// counterclockwise as seen on screen, where y grows downward. For example, A=(0,10) and
        /// B=(10,0) gives quadrant 1 and atan(10/10) = 45.
        /// </summary>
        public static double angulo(int XA, int YA, int XB, int YB)
        {

            double lado1;
            double lado2;
            double retAng = 0;
            int quadrante = 0;

            // Quadrants follow the on-screen direction: 1 means B is right of A and not below it,
            // 2 means left and not below, 3 means left and below, and 4 means right and below.
            if (XA >= XB)
            {
                if (YA >= YB)
                    quadrante = 2;
                if (YA < YB)
                    quadrante = 3;
            }
            if (XA < XB)
            {
                if (YA >= YB)
                    quadrante = 1;
                if (YA < YB)
                    quadrante = 4;
            }
            lado2 = Math.Abs(XA - XB);
            lado1 = Math.Abs(YA - YB);

            // The arctangent of the absolute sides gives 0 to 90 degrees, which the quadrant then
            // mirrors. A vertical segment skips this step to avoid dividing by zero.
            if (lado2 != 0)
                retAng = ((Math.Atan(lado1 / lado2) * 180) / Math.PI);

            if (quadrante == 2)
                retAng = 180 - retAng;
            if (quadrante == 3)
                retAng = 180 + retAng;
            if (quadrante == 4)
                retAng = 360 - retAng;
            // Vertical segments are decided last and override the quadrant result: 270 when B is
            // below A, 90 when it is above. Identical points finally give 0.
            if (lado2 == 0 && YA < YB)
                retAng = 270;
            if (lado2 == 0 && YA >= YB)
                retAng = 90;
            if (XA == XB && YA == YB)
                retAng = 0;


            return retAng;

        }

        /// <summary>
        /// Returns only atan((YA-YB)/(XA-XB)), in (-π/2, π/2), so opposite directions give the same
        /// value. For example, A=(0,10) and B=(10,0) gives -π/4. Vertical segments give 0.
        /// </summary>
        public static double angRadiano(int XA, int YA, int XB, int YB)
        {
            double  lado1, lado2;
            lado2 = XA - XB;
            lado1 = YA - YB;

            if (lado2 != 0)
                return Math.Atan(lado1 / lado2);
            else
                return 0;
        }

        /// <summary>
        /// Same as angRadiano, except that vertical segments give 4.71 (about 3π/2) when YA &lt;
        /// YB, and 1.57 (about π/2) otherwise, including identical points.
        /// </summary>
        public static double angRadiano2(int XA, int YA, int XB, int YB)
        {
            double lado1, lado2;
            lado2 = XA - XB;
            lado1 = YA - YB;

            if (lado2 != 0)
                return Math.Atan(lado1 / lado2);
            else if (lado2 == 0 && YA < YB)
                return 4.71;
            else if (lado2 == 0 && YA >= YB)
                return 1.57;
            else
                return 0;
        }

        /// <summary>
        /// Converts each argument with Convert.ToInt32, so a null counts as 0 and a non-numeric
        /// string throws.
        /// </summary>
        public static double CalcMedida(object Xant, object Yant, object XPosterior, object YPosterior)
        {
            return CalcMedida(Convert.ToInt32(Xant), Convert.ToInt32(Yant), Convert.ToInt32(XPosterior), Convert.ToInt32( YPosterior));
        }

        /// <summary>
        /// Euclidean distance between the two points. For example, (0,0) and (3,4) gives sqrt(9+16)
        /// = 5.
        /// </summary>
        public static double CalcMedida(int x1, int y1, int x2, int y2)
        {
            return Math.Sqrt( Math.Abs( Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2)) );
        }

        /// <summary>
        /// Samples points every 4 pixels along the axis with the larger change. The other
        /// coordinate is found by linear interpolation and rounded with Convert.ToInt32. The end
        /// point is included only when that span is a multiple of 4. For example, (0,0) to (10,5)
        /// gives (0,0), (4,2) and (8,4).
        /// </summary>
        public static List<Point> PontosDaReta(int x1, int y1, int x2, int y2)
        {
            List<Point> lp = new List<Point>();

            // Identical points return an empty list. Otherwise the divisor (a or c) on the chosen
            // axis is never zero.
            if (x1 == x2 && y1 == y2) 
                return lp;
            else
            {
                Double a = x2 - x1;//área X do triângulo semelhante
                Double c = y2 - y1;//área y do triângulo semelhante
                if (Math.Abs(a) > Math.Abs(c))  //prioriza X, pois faz o uso dos pontos exatos que estão na tela, usando a redundância ele força os pontos a serem mais precisos
                {
                    if (x1 < x2)
                    {
                        for (int i = x1; i <= x2; i += 4)
                        {
                            lp.Add(new Point(i, Convert.ToInt32(y1 + (c * (i - x1) / a ) )));
                        }
                    }
                    else
                    {
                        for (int i = x1; i >= x2; i -= 4)
                        {
                            lp.Add(new Point(i, Convert.ToInt32(y1 + (c * (i - x1) / a))));
                        }
                    }
                }
                else
                {
                    if (y1 < y2)
                    {
                        for (int i = y1; i <= y2; i+=4)
                        {
                            lp.Add(new Point(Convert.ToInt32(x1 + (a * (i - y1) / c) ),i));
                        }
                    }
                    else
                    {
                        for (int i = y1; i >= y2; i-=4)
                        {
                            lp.Add(new Point(Convert.ToInt32(x1 + (a * (i - y1) / c)), i));
                        }
                    }
                }
                return lp;
            }
        }
    }
}
