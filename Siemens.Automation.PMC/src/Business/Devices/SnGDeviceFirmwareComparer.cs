/*
 * Orders firmware version strings by their numbers when both contain two four-part versions joined
 * by '-' or '_', and otherwise falls back to a culture-invariant, case-insensitive text
 * comparison.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    internal class SnGDeviceFirmwareComparer : IComparer<string>
    {
        public int Compare( string lhs, string rhs )
        {
            var regex = new Regex( @"^.*?(\d{1,2})\.(\d{1,2})\.(\d{1,2})\.(\d{1,2})[-_](\d{1,2})\.(\d{1,2})\.(\d{1,2})\.(\d{1,2}).*$" );

            var lhsMatch = regex.Match( lhs );

            if ( lhsMatch.Success )
            {
                var rhsMatch = regex.Match( rhs );

                if ( rhsMatch.Success )
                {
                    // Group 0 is the whole match and is skipped, leaving eight integers; parsing
                    // makes "09" and "9" equal values before the arrays are compared.
                    var lhsVersion = lhsMatch.Groups.Cast<Group>().Skip( 1 ).Select( x => int.Parse( x.Value ) ).ToArray();
                    var rhsVersion = rhsMatch.Groups.Cast<Group>().Skip( 1 ).Select( x => int.Parse( x.Value ) ).ToArray();

                    return lhsVersion.StructuralCompare( rhsVersion );
                }
            }

            return string.Compare(lhs, rhs, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
