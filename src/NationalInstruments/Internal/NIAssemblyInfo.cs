using System;

namespace NationalInstruments.Internal
{
    /// <summary>
    /// Provide versions in the pattern of A.B.C.D
    ///     Version A -> Major
    ///     Version B -> Minor
    ///     Version C -> Build 
    /// </summary>
    class NIAssemblyInfo
    {
        /// <summary>
        /// This value is configured per-plugin to drive the required products/services.
        /// </summary>
        public const string Version = "9.0.0.0";
        public const string ReadableFileVersion = "9.10.0f685";
        public const string FileVersion = "9.10.0.49837";
        public const string ProductVersion = "2023 Q4";
        public const int FileBuildYear = 2023;
    }
}
