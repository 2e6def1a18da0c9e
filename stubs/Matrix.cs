// Stand-in for the host program's Matrix and Vector3 (VisualComponents.Create3D): a position and a rotation, with the
// rotation read back as W, P, R angles or as a quaternion.
using System;

namespace VisualComponents.Create3D
{
    public class Vector3
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; }
    }

    public class Matrix
    {
        private readonly double[,] r;

        /// <summary>
        /// The rotation is w about X, then p about Y, then r about Z, in degrees.
        /// </summary>
        public Matrix(double px, double py, double pz, double w, double p, double r)
        {
            Px = px;
            Py = py;
            Pz = pz;
            double cw = Math.Cos(w * Math.PI / 180), sw = Math.Sin(w * Math.PI / 180);
            double cp = Math.Cos(p * Math.PI / 180), sp = Math.Sin(p * Math.PI / 180);
            double cr = Math.Cos(r * Math.PI / 180), sr = Math.Sin(r * Math.PI / 180);
            this.r = new double[,]
            {
                { cr * cp, cr * sp * sw - sr * cw, cr * sp * cw + sr * sw },
                { sr * cp, sr * sp * sw + cr * cw, sr * sp * cw - cr * sw },
                { -sp, cp * sw, cp * cw }
            };
        }

        public double Px { get; }
        public double Py { get; }
        public double Pz { get; }

        /// <summary>
        /// X, Y and Z hold the rotations about X, Y and Z in degrees.
        /// </summary>
        public Vector3 GetWPR()
        {
            return new Vector3()
            {
                X = Math.Atan2(r[2, 1], r[2, 2]) * 180 / Math.PI,
                Y = Math.Atan2(-r[2, 0], Math.Sqrt(r[0, 0] * r[0, 0] + r[1, 0] * r[1, 0])) * 180 / Math.PI,
                Z = Math.Atan2(r[1, 0], r[0, 0]) * 180 / Math.PI
            };
        }

        /// <summary>
        /// X holds the scalar part, Y, Z and W the vector part (about the X, Y and Z axes).
        /// </summary>
        public Vector3 GetQuaternion()
        {
            double trace = r[0, 0] + r[1, 1] + r[2, 2];
            if (trace > 0)
            {
                double s = Math.Sqrt(trace + 1) * 2;
                return new Vector3() { X = s / 4, Y = (r[2, 1] - r[1, 2]) / s, Z = (r[0, 2] - r[2, 0]) / s, W = (r[1, 0] - r[0, 1]) / s };
            }
            if (r[0, 0] > r[1, 1] && r[0, 0] > r[2, 2])
            {
                double s = Math.Sqrt(1 + r[0, 0] - r[1, 1] - r[2, 2]) * 2;
                return new Vector3() { X = (r[2, 1] - r[1, 2]) / s, Y = s / 4, Z = (r[0, 1] + r[1, 0]) / s, W = (r[0, 2] + r[2, 0]) / s };
            }
            if (r[1, 1] > r[2, 2])
            {
                double s = Math.Sqrt(1 + r[1, 1] - r[0, 0] - r[2, 2]) * 2;
                return new Vector3() { X = (r[0, 2] - r[2, 0]) / s, Y = (r[0, 1] + r[1, 0]) / s, Z = s / 4, W = (r[1, 2] + r[2, 1]) / s };
            }
            double t = Math.Sqrt(1 + r[2, 2] - r[0, 0] - r[1, 1]) * 2;
            return new Vector3() { X = (r[1, 0] - r[0, 1]) / t, Y = (r[0, 2] + r[2, 0]) / t, Z = (r[1, 2] + r[2, 1]) / t, W = t / 4 };
        }
    }
}
