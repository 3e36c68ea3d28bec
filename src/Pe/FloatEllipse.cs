/*
 * Holds an ellipse as centre, axis size and rotation angle, and converts field by field to and
 * from DrawingEllipse. It can also build an ellipse from a 2x2 covariance matrix. The matrix form
 * checks the shape and passes its diagonal and upper off-diagonal entry to the FromCovariance
 * overload with an out parameter, which does the eigenvalue work. The overload without isValid
 * calls that one and discards the flag.
 */
using System;

namespace Pe
{
    public struct FloatEllipse
    {
        public FloatPoint Center;

        public FloatSize Size;

        public float Angle;

        public FloatEllipse(FloatPoint center, FloatSize size, float angle = 0f)
        {
            Center = center;
            Size = size;
            Angle = angle;
        }

        public static explicit operator FloatEllipse(DrawingEllipse value)
        {
            return new FloatEllipse
            {
                Center = value.Center,
                Size = value.Axes,
                Angle = value.Angle
            };
        }

        public static explicit operator DrawingEllipse(FloatEllipse value)
        {
            return new DrawingEllipse
            {
                Center = value.Center,
                Axes = value.Size,
                Angle = value.Angle
            };
        }

        /// <summary>
        /// Only matrix[0,1] is read as the covariance; matrix[1,0] is never read or checked.
        /// </summary>
        public static FloatEllipse FromCovarianceMatrix(double[,] matrix, FloatPoint center = default(FloatPoint))
        {
            if (matrix.GetLength(0) != 2 || matrix.GetLength(1) != 2)
            {
                throw new ArgumentException("Matrix must be 2x2");
            }
            return FromCovariance(matrix[0, 0], matrix[0, 1], matrix[1, 1], center);
        }

        public static FloatEllipse FromCovariance(double varianceX, double covariance, double varianceY, FloatPoint center, out bool isValid)
        {
            double difference = varianceX - varianceY;
            double sum = varianceX + varianceY;
            double root = Math.Sqrt(difference * difference + 4.0 * covariance * covariance);
            // major and minor are the two eigenvalues of [[varX, cov], [cov, varY]]. For example,
            // varX 4, varY 1 and cov 0 give difference 3, root 3, major 4 and minor 1.
            double major = (sum + root) / 2.0;
            double minor = (sum - root) / 2.0;
            // Angle of the major eigenvector; for varX = varY and cov = 0, both Atan2 arguments are 0
            // and Atan2 returns 0.
            double angle = 0.5 * Math.Atan2(2.0 * covariance, difference);
            isValid = major > 0.0 && minor > 0.0;
            FloatEllipse ellipse = default(FloatEllipse);
            ellipse.Center = center;
            FloatSize size = default(FloatSize);
            // Each axis is 4 times the square root of its eigenvalue, so the example above yields
            // width 8 and height 4. A negative minor makes the height NaN, and isValid is false in
            // that case.
            size.SetWidth((float)Math.Sqrt(major) * 4f);
            size.SetHeight((float)Math.Sqrt(minor) * 4f);
            ellipse.Size = size;
            ellipse.Angle = (float)(angle * 180.0 / Math.PI);
            return ellipse;
        }

        public static FloatEllipse FromCovariance(double varianceX, double covariance, double varianceY, FloatPoint center = default(FloatPoint))
        {
            bool isValid;
            return FromCovariance(varianceX, covariance, varianceY, center, out isValid);
        }
    }
}
