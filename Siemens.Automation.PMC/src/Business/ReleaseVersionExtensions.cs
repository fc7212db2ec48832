/*
 * Maps release versions to project file format versions and compares release versions.
 * GetProjectFormatVersion tests groups from oldest to newest and returns the version of the first
 * group for which IsAnySet holds. New is handled first and yields 0.0, and a value that matches no
 * group throws. IsBefore orders releases by their numeric enum values.
 */
using System;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Release version extension methods
    /// </summary>
    internal static class ReleaseVersionExtensions
    {
        /// <summary>
        /// Gets the project format version of this <paramref name="releaseVersion"/>.
        /// </summary>
        /// <param name="releaseVersion">The release version.</param>
        /// <returns>The project format version.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="releaseVersion"/> is out of range.</exception>
        internal static Version GetProjectFormatVersion(this ProjectHandler.ReleaseVersion releaseVersion)
        {
            // Checked by equality before any group test, and yields Version 0.0.
            if (releaseVersion == ProjectHandler.ReleaseVersion.New)
                return new Version();

            // Six releases share format 1.0, so they read and write the same format.
            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V10 | ProjectHandler.ReleaseVersion.V11 | ProjectHandler.ReleaseVersion.V20 | ProjectHandler.ReleaseVersion.V21 | ProjectHandler.ReleaseVersion.V211 | ProjectHandler.ReleaseVersion.V22))
                return new Version(1, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V23))
                return new Version(2, 0);

            // Three 2.3.x releases share format 3.0.
            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V231 | ProjectHandler.ReleaseVersion.V2311 | ProjectHandler.ReleaseVersion.V2312))
                return new Version(3, 0);

            // From here on, each release maps to its own format version, one higher than the
            // previous group.
            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V30))
                return new Version(4, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V31))
                return new Version(5, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V32))
                return new Version(6, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V33))
                return new Version(7, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V34))
                return new Version(8, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V35))
                return new Version(9, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V36))
                return new Version(10, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V37))
                return new Version(11, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V38))
                return new Version(12, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V39))
                return new Version(13, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V310))
                return new Version(14, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V311))
                return new Version(15, 0);

            // V312 and V313 both return 16.0, so from V314 onward the format number is one less
            // than a strict one-per-release count would give.
            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V312))
                return new Version(16, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V313))
                return new Version(16, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V314))
                return new Version(17, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V315))
                return new Version(18, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V316))
                return new Version(19, 0);

            if (releaseVersion.IsAnySet(ProjectHandler.ReleaseVersion.V317))
                return new Version(20, 0);

            // Reached for any value matching none of the listed flags and not equal to New.
            throw new ArgumentOutOfRangeException(nameof(releaseVersion), releaseVersion, "Unknown release version");
        }

        internal static bool IsBefore(this ProjectHandler.ReleaseVersion lhs, ProjectHandler.ReleaseVersion rhs)
        {
            // Compares underlying numbers, so the result follows the numeric order declared in
            // ReleaseVersion; a combined-flag value is compared by its summed number.
            return lhs < rhs;
        }
    }
}
