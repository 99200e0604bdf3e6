namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// The type of instruction set.
    /// </summary>
    public enum InstructionSetType
    {
        /// <summary>
        /// The instruction is unknown.
        /// </summary>
        Unknown = 0x0,

        /// <summary>
        /// Armv4 instruction set.
        /// </summary>
        Armv4 = 0x5010000,

        /// <summary>
        /// Armv4f instruction set.
        /// </summary>
        Armv4fp = 0x5010001,

        /// <summary>
        /// Armv4i instruction set.
        /// </summary>
        Armv4i = 0x5020000,

        /// <summary>
        /// Armv4if instruction set.
        /// </summary>
        Armv4ifp = 0x5020001,

        /// <summary>
        /// Armv4t instruction set.
        /// </summary>
        Armv4t = 0x5030000,

        /// <summary>
        /// Armv4tf instruction set.
        /// </summary>
        Armv4tfp = 0x5030001,

        /// <summary>
        /// Sh4 instruction set.
        /// </summary>
        Sh4 = 0x4020001,

        /// <summary>
        /// MipsII instruction set.
        /// </summary>
        MipsII = 0x1020000,

        /// <summary>
        /// MipsIIf instruction set.
        /// </summary>
        MipsIIfp = 0x1020001,

        /// <summary>
        /// MipsIV instruction set.
        /// </summary>
        MipsIV = 0x1030000,

        /// <summary>
        /// MipsIVf instruction set.
        /// </summary>
        MipsIVfp = 0x1030001,

        /// <summary>
        /// X86 instruction set.
        /// </summary>
        X86 = 0x10001,
    }

    /// <summary>
    /// The type of processor architecture.
    /// </summary>
    public enum ProcessorArchitectureType
    {

        /// <summary>
        /// Intel x86
        /// </summary>
        Intel = 0,
        /// <summary>
        /// MIPS
        /// </summary>
        Mips = 1,
        /// <summary>
        /// Alpha
        /// </summary>
        Alpha = 2,
        /// <summary>
        /// PowerPC
        /// </summary>
        PowerPC = 3,
        /// <summary>
        /// Hitachi SH
        /// </summary>
        ShX = 4,
        /// <summary>
        /// ARM
        /// </summary>
        Arm = 5,
        /// <summary>
        /// Values run on from Arm and keep the numbering contiguous, so the numbers must not be
        /// reordered or reused.
        /// </summary>
        Ia64 = 6,
        Alpha64 = 7,
        /// <summary>
        /// Unknown sits apart at 0xffff rather than following the sequence, so new architectures
        /// can take 8 and up without clashing.
        /// </summary>
        Unknown = 0xffff,
    }

    /// <summary>
    /// Floating-point support: NOFP is 0 and FP is 1, matching the low digit of each
    /// InstructionSetType value, e.g. Armv4 0x5010000 and Armv4fp 0x5010001.
    /// </summary>
    enum ProcessorFeatureType
    {
        /// <summary>
        /// As the first member, NOFP is also the default value of this enum.
        /// </summary>
        NOFP,
        FP
    }
}
