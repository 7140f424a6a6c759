namespace Autodesk.C4R.Management.Client.Model
{
    using System;

    /// <summary>
    /// Version of the store for the project.
    /// </summary>
    public enum ProjectVersion
    {
        /// <summary>
        /// No version was selected
        /// </summary>
        Undefined,

        /// <summary>
        /// First version
        /// </summary>
        V1,

        /// <summary>
        ///  Second version
        /// </summary>
        V2,

        /// <summary>
        /// Third version
        /// </summary>
        V3,

        /// <summary>
        /// Fourth version
        /// </summary>
        V4,

        /// <summary>
        /// Fifth version
        /// </summary>
        V5,

        /// <summary>
        /// Sixth version
        /// </summary>
        V6
    }
}
