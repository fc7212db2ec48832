/*
 * Holds a four-part version number in a System.Version field, which is serialized through
 * DataContract under the member name VersionSPCVersion. Because System.Version is immutable, each
 * part setter builds a new Version from the three unchanged parts plus the new one. Equality is
 * checked part by part rather than by reference.
 */
using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// VersionPackage including 
    /// variables for Major Minor Build and Revision Number
    /// </summary>
    [DataContract(Name = "VersionSPC")]
    public class VersionSPC
    {
        [DataMember(Name = "VersionSPCVersion")]
        private System.Version version = null;

        protected VersionSPC()
        {
            this.version = new Version(0, 0, 0, 0);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="major">major number </param>
        /// <param name="minor">minor number</param>
        /// <param name="build">build number</param>
        /// <param name="revision">revision number</param>
        public VersionSPC(int major, int minor, int build, int revision)
        {
            // System.Version rejects negative parts with ArgumentOutOfRangeException, so this
            // constructor and the setters do too.
            this.version = new Version(major, minor, build, revision);
        }
        public Int32 Major
        {
            get { return this.version.Major; }
            set 
            { 
                this.version = new Version(value , this.version.Minor, this.version.Build, this.version.Revision); 
            }
        }
        public Int32 Minor
        {
            get { return this.version.Minor; }
            set 
            {
                this.version = new Version(this.version.Major, value, this.version.Build, this.version.Revision);
            }
        }
        public Int32 Build
        {
            get { return this.version.Build; }
            set 
            {
                this.version = new Version(this.version.Major, this.version.Minor, value, this.version.Revision);
            }
        }
        public Int32 Revision
        {
            get { return this.version.Revision; }
            set 
            {
                this.version = new Version(this.version.Major, this.version.Minor, this.version.Build, value);
            }
        }

        public override string ToString()
        {
            return version.ToString();
        }

        public static bool PropertiesEquals(VersionSPC a, VersionSPC b)
        {
            // Both arguments must be non-null; a null throws when its parts are read.
            return a.Build == b.Build
                 && a.Major == b.Major
                 && a.Minor == b.Minor
                 && a.Revision == b.Revision;
        }

        public bool IsEqual(object obj)
        {
            // The same reference counts as equal, while null or any other type gives false.
            if ((object)this == obj)
                return true;

            VersionSPC that = obj as VersionSPC;
            if (that == null)
                return false;

            return PropertiesEquals(that, this);
        }
    }
}
