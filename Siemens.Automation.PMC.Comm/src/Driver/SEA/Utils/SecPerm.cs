using System;

namespace Siemens.Automation.PMC.Driver.SEA.Utils
{
    /// <summary>
    /// This class contains the methods used for checking and creating Security Keys.
    /// </summary>
    public class SecPerm
    {
        public SecPerm()
        {
        }

        #region Check methods

        /// <summary>
        /// This function checks the lock to see if its permitted for the key supplied.
        /// </summary>
        /// <param name="lLock">Current Lock on Feature</param>
        /// <param name="lKey">User Supplied Key</param>
        /// <returns>TRUE or FALSE</returns>
        public bool Check( long lLock, long lKey )
        {
            try
            {
                if ( ( ( lLock & lKey ) == lLock ) && ( ( lKey & 0x20000000080 ) == 0x20000000080 ) )
                {
                    if ( ( lKey & 0x400 ) == 0x400 )
                    {
                        // User account disabled
                        return false;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch ( System.Exception e )
            {
                e.Message.ToString( );
                return false;
            }
        }

        /// <summary>
        /// This function checks an array of locks to see if its permitted for the key supplied.
        /// </summary>
        /// <param name="alLock">Locks on Feature as an Array</param>
        /// <param name="lKey">User Supplied Key</param>
        /// <returns>TRUE or FALSE</returns>
        public bool Check( long[] alLock, long lKey )
        {
            try
            {
                foreach ( long l_lCheckLock in alLock )
                {
                    if ( Check( l_lCheckLock, lKey ) )
                    {
                        return ( true );
                    }
                }
                return false;
                
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This function checks whether a SourceID is valid
        /// </summary>
        /// <param name="eSourceID">The SourceID to check</param>
        /// <returns>TRUE or FALSE</returns>
        public bool IsValidSourceID( SourceID eSourceID )
        {
            try
            {
                return System.Enum.IsDefined( eSourceID.GetType( ), eSourceID );
            }
            catch ( Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// This function checks whether a key is valid
        /// </summary>
        /// <param name="lPermissions">The SecPermissions to check</param>
        /// <returns>TRUE or FALSE</returns>
        public bool IsValidKey( long lPermissions )
        {
            try
            {
                if ( ( lPermissions != 0 ) && ( ( lPermissions & 0x20000000080 ) == 0x20000000080 ) )
                {
                    return true;
                }
                return false;
            }
            catch ( Exception )
            {
                return false;
            }
        }
        #endregion

        #region Create methods
        /// <summary>
        /// This function creates a key.
        /// </summary>
        /// <param name="alPermissions">An array of Permissions to add to the key</param>
        /// <returns>A 64 bit key built up of the supplied permissions</returns>
        public long CreateKey( SecPermissions[] alPermissions )
        {
            try
            {
                if ( alPermissions.Length <= 0 )
                {
                    // At a minimum the base security value should be added to give a valid key
                    return ( (long) 0x20000000080 );
                }
                
                long lKey = 0;

                for ( int ctr = 0; ctr < alPermissions.Length; ctr++ )
                {
                    if ( alPermissions[ ctr ] != SecPermissions.BASE_SECURITY )
                    {
                        lKey = lKey | (long) alPermissions[ ctr ];
                    }
                }

                if ( lKey == 0 )
                {
                    return ( (long) 0x20000000080 );
                }
                else
                {
                    return ( lKey | (long) 0x20000000080 );
                }

            }
            catch ( Exception )
            {
                // In the event of an exception the base security value should be passed to give a valid key
                return ( (long) 0x20000000080 );
            }
        }

        /// <summary>
        /// This function creates a lock
        /// </summary>
        /// <param name="alPermissions">An array of Permissions to add to the lock</param>
        /// <returns>A 64 bit lock built up of the supplied permissions</returns>
        public long CreateLock( SecPermissions[] alPermissions )
        {
            try
            {
                if ( alPermissions.Length <= 0 )
                {
                    // No entries supplied in the permissions array, nothing is added to the lock
                    return ( 0 );
                }
                
                long lLock = 0;

                for ( int ctr = 0; ctr < alPermissions.Length; ctr++ )
                {
                    // Don't check for the base secury value - this will fail the check when the key is validated
                    if ( alPermissions[ctr] != SecPermissions.BASE_SECURITY )
                    {
                        lLock = lLock | (long)alPermissions[ctr];
                    }
                }

                if ( lLock == 0 )
                {
                    // Only the base security value was passed so the lock lLock variable will be set to 0
                    return ( 0 );
                }
                else
                {
                    return ( lLock );
                }

            }
            catch (Exception)
            {
                // In the event of an exception nothing should be passed so the lock cannot be validated by the check function
                return ( 0 );
            }
        }
        #endregion

    }
}
