namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	using System;

    /// <summary>
    /// extended Version with comparison and to string
    /// </summary>
    [Serializable]
    public class VersionSPC
    {
        /// <summary>
        /// System.Version is immutable, so every setter below replaces this field with a new
        /// instance instead of changing one part in place.
        /// </summary>
        private Version version;

        /// <summary>
        /// Initializes a new instance of the <see cref="Siemens.Automation.PMC.Base.DOM.Framework.VersionSPC"/> class followed to the version numbering of SPC3
        /// </summary>
        protected VersionSPC()
        {
            // All four parts are set to zero so Build and Revision read 0 rather than the -1 that
            // System.Version uses for an undefined part.
            this.version = new Version(0, 0, 0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Siemens.Automation.PMC.Base.DOM.Framework.VersionSPC"/> class followed to the version numbering of SPC3.
        /// </summary>
        /// <param name="major">Major version number.</param>
        /// <param name="minor">Minor version number.</param>
        /// <param name="build">Build version number.</param>
        /// <param name="revision">Revision version number.</param>
        public VersionSPC(int major, int minor, int build, int revision)
        {
            // System.Version throws ArgumentOutOfRangeException if any part is negative, so
            // callers must pass values of zero or more.
            this.version = new Version(major, minor, build, revision);
        }

        /// <summary>
        /// Gets or sets the value of the major property.
        /// </summary>
        /// <value>The major version number.</value>
        public int Major
        {
            get { return this.version.Major; }
            // Rebuilding from the current Minor, Build and Revision keeps them. A negative value
            // throws, and the old version stays unchanged.
            set { this.version = new Version(value, this.version.Minor, this.version.Build, this.version.Revision); }
        }

        /// <summary>
        /// Gets or sets the value of the minor property.
        /// </summary>
        /// <value>The minor version number.</value>
        public int Minor
        {
            get { return this.version.Minor; }
            set { this.version = new Version(this.version.Major, value, this.version.Build, this.version.Revision); }
        }

        /// <summary>
        /// Gets or sets the value of the build property.
        /// </summary>
        /// <value>The build version number.</value>
        public int Build
        {
            get { return this.version.Build; }
            set { this.version = new Version(this.version.Major, this.version.Minor, value, this.version.Revision); }
        }

        /// <summary>
        /// Gets or sets the value of the revision property.
        /// </summary>
        /// <value>The revision version number.</value>
        public int Revision
        {
            get { return this.version.Revision; }
            set { this.version = new Version(this.version.Major, this.version.Minor, this.version.Build, value); }
        }

        /// <summary>
        /// Converts the value of the current <see cref="T:System.Version"/> object to its equivalent <see cref="T:System.String"/> representation.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> representation of the value of the current <see cref="T:System.Version"/> object, as shown in the following table. Each component is separated by a period character ('.'). Square brackets ('[' and ']') indicate a component that will not appear in the returned string if the component is not defined:
        /// <see cref="P:System.Version.Major"/>
        /// .
        /// <see cref="P:System.Version.Minor"/>
        /// [.<see cref="P:System.Version.Build"/>
        /// [.<see cref="P:System.Version.Revision"/>
        /// ]]
        /// 
        /// </returns>
        public override string ToString()
        {
            return this.version.ToString();
        }

        /// <summary>
        /// checks if two VersionSPC's are equal
        /// </summary>
        /// <param name="a">first subject to compare</param>
        /// <param name="b">second subject to compare</param>
        /// <returns>if equal return true otherwise false</returns>
        public static bool PropertiesEquals(VersionSPC a, VersionSPC b)
        {
            // Neither argument may be null, because the property reads would throw. The order of
            // the checks does not change the result.
            return (a.Build == b.Build) &&
                   (a.Major == b.Major) &&
                   (a.Minor == b.Minor) && 
                   (a.Revision == b.Revision);
        }

        /// <summary>
        /// Checks whether the given object is a VersionSPC with the same version numbers
        /// </summary>
        /// <param name="obj">The object to compare with</param>
        /// <returns>true or false</returns>
        public bool IsEqual(object obj)
        {
            // The same reference is equal without comparing its parts.
            if (Object.ReferenceEquals(obj, this))
            {
                return true;
            }

            // A null or a different type is never equal. Subclasses of VersionSPC pass this check
            // and are compared by their numbers only.
            if (obj == null || !(obj is VersionSPC))
            {
                return false;
            }

            // The cast cannot give null here, because the type check above has already passed.
            return PropertiesEquals(obj as VersionSPC, this);
        }
    }
}
