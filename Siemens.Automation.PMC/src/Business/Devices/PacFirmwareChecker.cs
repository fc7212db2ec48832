using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices
{
  public class PacFirmwareChecker
  {
    /// <summary>
    /// Decides whether <see cref="versionToCheck" /> has a greater major version than all other versions stored in <see cref="knownVersions" />.
    /// </summary>
    public bool IsNewerInMajor(Version versionToCheck, List<Version> knownVersions)
    {
      int newest = knownVersions.Max(v => v.Major);

      return versionToCheck.Major > newest;
    }

    /// <summary>
    /// Decides whether <see cref="versionToCheck" /> has a greater minor version than all other versions stored in <see cref="knownVersions" />.
    /// </summary>
    public bool IsNewerInMinor(Version versionToCheck, List<Version> knownVersions)
    {
      if (IsNewerInMajor(versionToCheck, knownVersions))
      {
        return true;
      }
       
      // Because the major version is not newer, only known versions with the same major are
      // compared. If none exist, All returns true.
      var referenceKnownVersions = knownVersions.Where(kv => kv.Major == versionToCheck.Major);

      return referenceKnownVersions.All(v => v.Minor < versionToCheck.Minor);
    }

    /// <summary>
    /// Gets the newest version in the major of <see cref="versionToCheck" /> .
    /// If there is no version in <see cref="knownVersions" /> with that major,
    /// <see cref="versionToCheck" /> is returned.
    /// </summary>
    public Version GetNewestInMajor(Version versionToCheck, List<Version> knownVersions)
    {
      // With no known version in that major, the Max of the empty set is null, so versionToCheck
      // itself is returned.
      return knownVersions.Where(v => v.Major == versionToCheck.Major).Max() ?? versionToCheck;
    }
  }
}
