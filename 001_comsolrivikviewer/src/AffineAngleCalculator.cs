namespace com.solrivik.viewer
{
    /// <summary>
    /// Reads the rotation out of a transform.
    /// </summary>
    internal sealed class AffineAngleCalculator
    {
        private AffineAngleCalculator()
        {
        }

        /// <summary>
        /// The angle in radians by which the transform turns the x axis. A pure scale gives 0;
        /// a rotation by 90 degrees gives PI/2.
        /// </summary>
        internal static double GetRotationAngle(java.awt.geom.AffineTransform transform)
        {
            return java.lang.Math.atan2(transform.getShearY(), transform.getScaleX());
        }
    }
}
