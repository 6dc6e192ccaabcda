namespace CRC
{
    /// <summary>
    /// Represents the desired initial value for the register used to compute 
    /// the Cyclical Redundancy Check value 
    /// </summary>
    public enum InitialCrcValue
    {
        Zeros,
        /// <summary>
        /// The register starts at 0xFFFF, so a zero-length buffer yields a nonzero checksum.
        /// </summary>
        NonZero1 = 0xffff,
        NonZero2 = 0x1D0F
    }
}
