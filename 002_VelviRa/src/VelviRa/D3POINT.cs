/*
 * Holds three double coordinates x, y and z as a plain value type with no locking.
 */
using System.Windows.Forms;

namespace VelviRa
{
    struct D3POINT
    {
        public double x;
        public double y;
        public double z;

        public D3POINT(double dblXIn, double dblYIn, double dblZIn)
        {
            x = dblXIn;
            y = dblYIn;
            z = dblZIn;
        }
    }
}
