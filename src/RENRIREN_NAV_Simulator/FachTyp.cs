/*
 * Pairs a screen rectangle with a Teledata built from three given integers.
 */
using System.Drawing;

namespace RENRIREN_NAV_Simulator
{
    public class FachTyp
    {
        public Rectangle rect;
        public Teledata FachData;

        public FachTyp(int s, int f, int e, Rectangle r)
        {

            FachData = new Teledata(s,f,e);

            rect = r;
        }

    }
}
