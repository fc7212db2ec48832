/*
 * Extension methods that decide whether a combination of firmware versions hits a known
 * consistency problem, and that describe the modules involved. SAR0574, SAR0591 and SAR0639BDS are
 * checked against BDS, COM060 and optional ETU versions. SAR0639TD is checked against a pair of
 * versions. Callers pass version strings in object arrays, and every check cuts them to
 * major.minor before comparing. RelatedDevice lists the modules for a problem, and GetMessage and
 * GetVersion turn each module into its resource text and its major.minor version string.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    static class ConsistencyProblemsExtension
    {
        /// <summary>
        /// These are the problems that Match checks against BDS, COM060 and ETU versions;
        /// RelatedDevice yields BDS and COM060 for each of them.
        /// </summary>
        public static IEnumerable<ConsistencyProblem> GetBDSConsistencyProblems()
        {
            yield return ConsistencyProblem.SAR0574;
            yield return ConsistencyProblem.SAR0591;
            yield return ConsistencyProblem.SAR0639BDS;
        }

        /// <summary>
        /// This is the only problem that Break tests and that the final branch of Match tests.
        /// </summary>
        public static IEnumerable<ConsistencyProblem> GetTDConsistencyProblems()
        {
            yield return ConsistencyProblem.SAR0639TD;
        }

        /// <summary>
        /// Checks if a consistency problem appears after an update
        /// </summary>
        /// <param name="versions">first old version, then new version</param>
        public static bool Break(this ConsistencyProblem consitencyProblem, params object[] versions)
        {
            Version oldBm5 = new Version(new Version((string)versions[0]).ToString(2));
            Version newBm5 = new Version(new Version((string)versions[1]).ToString(2));
            
            // Only SAR0639TD is checked and any other flag returns false. Example: old 3.0 and new
            // 3.1 cross the boundary and return true, while old 3.1 and new 3.2 return false.
            if (consitencyProblem.IsSet(ConsistencyProblem.SAR0639TD))
            {
                if (oldBm5 <= new Version(3, 0) && newBm5 >= new Version(3, 1))
                {
                    return true;
                }
            }
            return false;
        }

        
        /// <summary>
        /// Checks for which consistency problems which update can't be performed
        /// </summary>
        /// <param name="versions">first BDS, second COM060, third ETU</param>
        public static bool Match(this ConsistencyProblem consitencyProblem, params object[] versions)
        {
            // Missing, null, empty or non-string first entries return false instead of throwing,
            // because the as-cast yields null for a non-string.
            if (versions.Length < 2 || string.IsNullOrEmpty(versions[0] as string) || string.IsNullOrEmpty(versions[1] as string))
            {
                return false;
            }


            Version verBDS = new Version(new Version((string)versions[0]).ToString(2));// only major and minor version is relevant for compatibility check
            Version verCom060 = new Version(new Version((string)versions[1]).ToString(2));// only major and minor version is relevant for compatibility check
            // An absent third entry counts as 0.0, so the ETU clauses of SAR0639BDS cannot match
            // without it. A third entry that is present is cast and parsed like the others.
            Version verEtu = new Version(new Version(versions.Length > 2 ? (string)versions[2] : "0.0.0.0").ToString(2));// only major and minor version is relevant for compatibility check

            // Each set flag is tested in turn and the first hit returns true, so a combined value
            // reports whether any of its problems matches.
            if (consitencyProblem.IsSet(ConsistencyProblem.SAR0574))
            {
                // Example: BDS "1.0.2" and COM060 "1.1" become 1.0 and 1.1 and match; a BDS of 1.1
                // never matches here.
                if (verBDS == new Version(1, 0) && verCom060 > new Version(1, 0))
                {
                    return true;
                }
            }

            if (consitencyProblem.IsSet(ConsistencyProblem.SAR0591))
            {
                // Example: BDS 2.0 with COM060 2.1 matches; BDS 2.1 with COM060 2.1 does not.
                if (verBDS < new Version(2, 1) && verCom060 >= new Version(2, 1))
                {
                    return true;
                }
            }

            // Example: BDS 2.0 with COM060 3.0 matches the second clause whatever the ETU version.
            if (consitencyProblem.IsSet(ConsistencyProblem.SAR0639BDS))
            {
                // BDS <= 2.1, Com060 <= 2.1, ETU >= 3.1
                // BDS <= 2.1, Com060 >= 3.0
                // BDS >= 3.0, Com060 <= 2.1, ETU >= 3.1
                if (verBDS <= new Version(2, 1) && verCom060 <= new Version(2, 1) && verEtu >= new Version(3, 1) ||
                   verBDS <= new Version(2, 1) && verCom060 >= new Version(3, 0) ||
                   verBDS >= new Version(3, 0) && verCom060 <= new Version(2, 1) && verEtu >= new Version(3, 1))
                {
                    return true;
                }
            }
            
            // Re-reads the first two entries, so for SAR0639TD the second entry is taken as the TD
            // version; the values equal verBDS and verCom060.
            Version verBDS_TD = new Version(new Version((string)versions[0]).ToString(2));// only major and minor version is relevant for compatibility check
            Version verTd = new Version(new Version((string)versions[1]).ToString(2));// only major and minor version is relevant for compatibility check

            if (consitencyProblem.IsSet(ConsistencyProblem.SAR0639TD))
            {
                // Example: 3.0 and 3.1 match, the same boundary that Break uses.
                if (verBDS_TD <= new Version(3, 0) && verTd >= new Version(3, 1))
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Returns Device that are affected by the consistency problem
        /// </summary>
        [ItemNotNull]
        public static IEnumerable<ConsistencyProblemModules> RelatedDevice(this ConsistencyProblem consistencyProblem)
        {
            // Modules come out in a fixed order; if a BDS-group flag and SAR0639TD are both set,
            // ETU is yielded twice.
            if (consistencyProblem.IsSet(ConsistencyProblem.SAR0574) || consistencyProblem.IsSet(ConsistencyProblem.SAR0591) || consistencyProblem.IsSet(ConsistencyProblem.SAR0639BDS))
            {
                yield return ConsistencyProblemModules.BDS;
                yield return ConsistencyProblemModules.COM060;

                if (consistencyProblem.IsSet(ConsistencyProblem.SAR0639BDS))
                {
                    yield return ConsistencyProblemModules.ETU;
                }
            }

            if (consistencyProblem.IsSet(ConsistencyProblem.SAR0639TD))
            {
                yield return ConsistencyProblemModules.TD;
                yield return ConsistencyProblemModules.ETU;
            }
        }

        [NotNull]
        public static string GetMessage(this ConsistencyProblemModules module)
        {
            // Maps a module to its localized firmware label, with BDS giving the FirmwareCOM800
            // text; any value outside the four cases throws.
            switch (module)
            {
                case ConsistencyProblemModules.BDS:
                    return Resource.FirmwareCOM800;
                case ConsistencyProblemModules.COM060:
                    return Resource.FirmwareCOM060;
                case ConsistencyProblemModules.ETU:
                    return Resource.FirmwareETU;
                case ConsistencyProblemModules.TD:
                    return Resource.FirmwareTD500;
                default:
                    throw new ArgumentOutOfRangeException("module");
            }
        }

        [NotNull]
        public static string GetVersion(this ConsistencyProblemModules module, [NotNull] string versionBds,[NotNull] string versionCom, [NotNull] string versionEtu)
        {
            switch (module)
            {
                case ConsistencyProblemModules.BDS:
                    return new Version(versionBds).ToString(2);
                case ConsistencyProblemModules.COM060:
                    return new Version(versionCom).ToString(2);
                case ConsistencyProblemModules.ETU:
                    return new Version(versionEtu).ToString(2);
                default:
                    throw new ArgumentOutOfRangeException("module");
            }
        }

        [NotNull]
        public static string GetVersion(this ConsistencyProblemModules module, [NotNull] string versionTd, [NotNull] string versionEtu)
        {
            // This is the TD-side overload: only TD and ETU are valid, and BDS or COM060 throw.
            switch (module)
            {
                case ConsistencyProblemModules.TD:
                    return new Version(versionTd).ToString(2);
                case ConsistencyProblemModules.ETU:
                    return new Version(versionEtu).ToString(2);
                default:
                    throw new ArgumentOutOfRangeException("module");
            }
        }
    }
}
