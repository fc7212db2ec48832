/*
 * Holds an ordered collection of LoadProfile entries for one LoadProfileId, with a running
 * summary: earliest and latest timestamp, and highest Oid. Entries come from raw device bytes,
 * from CSV rows, or from another collection. Every path goes through AddLoadProfile, which keeps
 * the summary current and drops entries whose Oid is already present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.VersionedLanguagePacks;
using log4net;

namespace Siemens.Automation.PMC.Business.LoadProfile
{
    public class LoadProfiles : IEnumerable<LoadProfile>
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected readonly List<LoadProfile> m_LoadProfiles = new List<LoadProfile>();

        public DateTime FirstDate { get; private set; }
        public DateTime LastDate { get; private set; }

        public LoadProfileId LoadProfileId { get; protected set; }

        public int Count
        {
            get{ return m_LoadProfiles.Count; }
        }
        
        public uint LastOid { get; private set; }

        public LoadProfileSourceType Source { get; set; }

        public LoadProfileType ProfileType { get; set; }

        public LoadProfiles(LoadProfileId loadProfileId, LoadProfileSourceType source, LoadProfileType profileType)
        {
            LastOid = 0;
            LoadProfileId = loadProfileId;
            Source = source;
            ProfileType = profileType;
        }

        public IEnumerator<LoadProfile> GetEnumerator()
        {
            return m_LoadProfiles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public LoadProfile this[int i]
        {
            get { return m_LoadProfiles[i]; }
        }

        /// <summary>
        /// Add data to loadprofile, called when load profile day is fetched from device
        /// </summary>
        public LoadProfile Add(byte[] data, LoadProfileDataVersion version, TimeZoneInfo timeZoneInfo)
        {
            var loadProfile = LoadProfile.Create(data, version, timeZoneInfo);
            if (!loadProfile.IsNullObject)
            {
                AddLoadProfile(loadProfile);
            }
            else
            {
                s_Logger.ErrorFormat("Error: LoadProfiles parsing failed while reading data to LoadProfiles:{0}", String.Join(" ", data));
            }
            return loadProfile;
        }

        /// <summary>
        /// Add more byte rows to add result
        /// </summary>
        public void AddRange(IEnumerable<byte[]> datas, LoadProfileDataVersion version, TimeZoneInfo timeZoneInfo)
        {
            foreach (var item in datas)
            {
                Add(item, version, timeZoneInfo);
            }
        }

        // called when loadprofile day from file is imported via csv importer
        public bool Add(string[] data, LoadProfileFormatVersion formatVersion, VersionedLanguagePack versionedLanguagePack, TimeZoneInfo timeZoneInfo, LoadProfileType profileType)
        {
            var loadProfile = LoadProfile.Create(data, formatVersion, LoadProfileId.Culture, versionedLanguagePack, timeZoneInfo, profileType);
            if (!loadProfile.IsNullObject)
            {
                AddLoadProfile(loadProfile);
                return true;
            }
            s_Logger.ErrorFormat("Error: LoadProfiles parsing failed while adding row to LoadProfiles:{0}", String.Join(" ", data));
            return false;
        }

        public void Add(LoadProfiles other)
        {
            if (other == null)
            {
                return;
            }
            // Goes through AddLoadProfile so the other collection's entries are checked for
            // duplicates and update the summary.
            other.ForEach(AddLoadProfile); //use Add method to modify summary attribute also
        }

        public void Reserve(int size)
        {
            // Setting the list capacity below the current Count throws
            // ArgumentOutOfRangeException, so size must be at least Count.
            m_LoadProfiles.Capacity = size;
        }

        protected void AddLoadProfile(LoadProfile loadProfile)
        {
            // The first entry sets all three summary values.
            if (!m_LoadProfiles.Any())
            {
                FirstDate = loadProfile.TimeStamp;
                LastDate = loadProfile.TimeStamp;
                LastOid = loadProfile.Oid;
            }
            else
            {
                // Checks for a duplicate with a linear scan, so adding n entries one by one costs
                // on the order of n squared comparisons.
                if (m_LoadProfiles.Any(x => x.Oid == loadProfile.Oid))
                {
                    return; //avoid duplicate loadprofile rows
                }

                LastOid = (loadProfile.Oid > LastOid) ? loadProfile.Oid : LastOid;

                // Because FirstDate is never later than LastDate, a timestamp can move at most one
                // of the two bounds.
                if (loadProfile.TimeStamp < FirstDate)
                {
                    FirstDate = loadProfile.TimeStamp;
                }
                else if (loadProfile.TimeStamp > LastDate)
                {
                    LastDate = loadProfile.TimeStamp;
                }
            }
            m_LoadProfiles.Add(loadProfile);
        }
    }
}
