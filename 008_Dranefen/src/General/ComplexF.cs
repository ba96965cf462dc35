/*
 * A mutable complex-number struct with public float parts and component-wise addition and
 * subtraction.
 */
namespace Dranefen.General
{
    /// <summary>
    /// Simple representation of a complex number.
    /// </summary>
    public struct ComplexF
    {
        public float Real;
        public float Imaginary;

        public ComplexF(float real, float imaginary)
        {
            this.Real = real;
            this.Imaginary = imaginary;
        }

        public static ComplexF operator +(ComplexF c1, ComplexF c2)
        {
            // Adds parts separately, for example (1, 2) + (3, -1) gives (4, 1).
            return new ComplexF(c1.Real + c2.Real, c1.Imaginary + c2.Imaginary);
        }

        public static ComplexF operator -(ComplexF c1, ComplexF c2)
        {
            return new ComplexF(c1.Real - c2.Real, c1.Imaginary - c2.Imaginary);
        }
    }
}
