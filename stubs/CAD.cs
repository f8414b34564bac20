// Stand-in for the host CAD program's API: only the members that the plug-in calls.
// The host itself is not rebuilt here.
using System.Collections.Generic;
namespace CamBam.CAD
{
    /// <summary>
    /// A drawing: keeps what is added to it.
    /// </summary>
    public class CADFile
    {
        public List<Polyline> Entities = new List<Polyline>();
        //---------------------------------------------------------------------
        public void Add(Polyline p)
        {
            Entities.Add(p);
        }
    }
    // ---------------------------------------------------
    public class Polyline
    {
        public List<double[]> Points = new List<double[]>();
        public bool Closed;
        //---------------------------------------------------------------------
        public void Add(double x, double y, double z)
        {
            Points.Add(new double[] { x, y, z });
        }
    }
}
