/*
 * Builds a standard library of device entities from the registered device drivers and arranges
 * them into a hardware tree. Populate clears the three device lists and creates four folders. It
 * then walks every DriverInfo key of the project's driver factory and, by DeviceType, creates a
 * measuring device, a PAC device or a PAC module through the Create methods. Each result is added
 * to the library and to the matching list. CreateHardwareTree then reads those lists and folder
 * fields to hang one node per device under its folder node, so it must run after the lists are
 * filled. Drivers whose entity cannot be constructed are logged and left out.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;
using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Drivers;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Generator-class to create the SP-Config standard-library with
    /// all it's folders and devices
    /// </summary>
    public class SPConfigStdLibraryGenerator : ISPStdLibraryGenerator
    {
        /// <summary>
        /// Shared by all instances; messages are attributed to this generator type.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger( MethodInfo.GetCurrentMethod( ).DeclaringType );

        /// <summary>
        /// Library being filled by the current Populate call; CreateHardwareTree reads its HWTree.
        /// </summary>
        private StandardLibrary stdLib;
        /// <summary>
        /// Folder entities created in Populate and reused by CreateHardwareTree as parent nodes for
        /// the device groups.
        /// </summary>
        private Folder folder;
        private LocalizedFolder devicesFolder;
        private LocalizedFolder leistungsschalterFolder;
        private LocalizedFolder moduleDevicesFolder;

        /// <summary>
        /// Device lists collected per Populate call; each list becomes the children of one folder
        /// node.
        /// </summary>
        private List<PACMeasuringDevice> pacMeasuringDevices = new List<PACMeasuringDevice>( );

        private List<MeasuringDevice> measuringDevices = new List<MeasuringDevice>( );
        private List<DeviceModule> deviceModules = new List<DeviceModule>( );

        public SPConfigStdLibraryGenerator ( )
        {
        }

        /// <summary>
        /// generator entry-function, create the tree and add all it's elements
        /// </summary>
        /// <param name="stdLibrary">the standardlibrary-object</param>
        /// <param name="cultureInfo">culture-info</param>
        /// <returns>the filled standard-library-object</returns>
        public StandardLibrary Populate ( StandardLibrary stdLibrary, CultureInfo cultureInfo )
        {
            this.stdLib = stdLibrary;

            // The lists are cleared first so that a second Populate on the same generator does not
            // carry devices over from an earlier library.
            this.pacMeasuringDevices.Clear( );
            this.deviceModules.Clear( );
            this.measuringDevices.Clear( );

            this.devicesFolder = new LocalizedFolder( "SPConfigStdLibraryPACDevicesFolder", "PAC Series" );
            stdLib.AddEntity( this.devicesFolder );

            this.moduleDevicesFolder = new LocalizedFolder( "SPConfigStdLibraryPACModulesFolder", "PAC Modules" );
            stdLib.AddEntity( this.moduleDevicesFolder );

            // Only this folder takes its name from the resource text resolved for the given
            // culture; the other three are built from two fixed strings.
            ResourceText standardLibraryFolderText = new ResourceText( "StandardLibraryFolder" );
            this.folder = new Folder( standardLibraryFolderText.GetText( cultureInfo ), "Folder" );
            stdLib.AddEntity( this.folder );

            this.leistungsschalterFolder = new LocalizedFolder( "SPConfigStdLibraryLeistungsschalterFolder", "Leistungsschalter" );
            stdLib.AddEntity( this.leistungsschalterFolder );

            // Each registered driver is examined once, and driver types other than the three
            // handled here add nothing.
            foreach ( DriverInfo di in ProjectFactory.Instance( null ).DeviceDriverFactory.DeviceDrivers.Keys )
            {
                if ( di.DeviceType == DeviceEntityTypeEnum.MeasuringDevice )
                {
                    MeasuringDevice d = CreateMeasuringDevice( di );
                    // A null result means construction failed and was already logged, so this
                    // driver is skipped.
                    if ( d == null )
                        continue;

                    stdLib.AddEntity( d );
                    this.measuringDevices.Add( d );
                }
                else if ( di.DeviceType == DeviceEntityTypeEnum.PACDevice )
                {
                    PACMeasuringDevice o = CreatePACMeasuringDevice( di );
                    if ( o == null )
                        continue;

                    stdLib.AddEntity( o );
                    this.pacMeasuringDevices.Add( o );
                }

                // PACModule is tested in a separate if, but a driver has exactly one DeviceType,
                // so at most one branch runs per driver.
                if ( di.DeviceType == DeviceEntityTypeEnum.PACModule )
                {
                    DeviceModule module = CreateDeviceModule( di );
                    if ( module == null )
                        continue;

                    // The flag becomes true when a module with the same DriverInfoGuid is already
                    // collected, so only the first module per guid is kept. For example, two
                    // drivers sharing guid G yield one module: the second is built and then
                    // discarded.
                    bool add = false;
                    foreach ( DeviceModule m in deviceModules )
                        if ( module.DriverInfo.DriverInfoGuid == m.DriverInfo.DriverInfoGuid )
                            add = true;
                    if ( !add )
                    {
                        stdLib.AddEntity( module );
                        this.deviceModules.Add( module );
                    }

                }
            }
            // Must run only after all three lists are complete, since the tree is built from them.
            CreateHardwareTree( );

            return stdLib;
        }

        private void CreateHardwareTree ( )
        {
            // add the standard library stencil to the project
            try
            {
                // get or create the standard library:
                HardwareTree stdHwTree = stdLib.HWTree;

                // The general folder node is always added, even when empty. The three device
                // folders follow in this order and are attached only when they have at least one
                // child, although their folder entities remain in the library either way.
                stdHwTree.Root.Add( new BaseNode( this.folder ) );

                BaseNode pacFolder = new BaseNode( this.devicesFolder );
                foreach ( PACMeasuringDevice d in this.pacMeasuringDevices )
                {
                    pacFolder.Add( new BaseNode( d ) );
                }
                if ( this.pacMeasuringDevices.Count > 0 )
                    stdHwTree.Root.Add( pacFolder );

                BaseNode moduleFolder = new BaseNode( this.moduleDevicesFolder );
                foreach ( DeviceModule d in this.deviceModules )
                {
                    moduleFolder.Add( new BaseNode( d ) );
                }
                if ( this.deviceModules.Count > 0 )
                    stdHwTree.Root.Add( moduleFolder );

                BaseNode measuringDevicesFolder = new BaseNode( this.leistungsschalterFolder );
                foreach ( MeasuringDevice d in this.measuringDevices )
                {
                    measuringDevicesFolder.Add( new BaseNode( d ) );
                }
                if ( this.measuringDevices.Count > 0 )
                    stdHwTree.Root.Add( measuringDevicesFolder );

            }
            catch ( Exception ex )
            {
                // The error is logged and rethrown with throw, so the caller still sees the
                // original exception and stack trace.
                logger.Error( "HardwareTree could not be created " + ex.Message );
                throw;
            }

        }

        /// <summary>
        /// Wraps the constructor so that any exception becomes a logged error and a null return,
        /// which Populate treats as skipping this driver.
        /// </summary>
        private MeasuringDevice CreateMeasuringDevice ( DriverInfo di )
        {
            MeasuringDevice d = null;
            try
            {
                d = new MeasuringDevice( di.Name, di.Description, di );
            }
            catch ( Exception ex )
            {
                d = null;
                logger.Error( "MeasuringDevice " + di.ToString( ) + " could not be created " + ex.Message );
            }
            return d;
        }

        private PACMeasuringDevice CreatePACMeasuringDevice ( DriverInfo di )
        {
            PACMeasuringDevice d = null;
            try
            {
                d = new PACMeasuringDevice( di.Name, di.Description, di );
            }
            catch ( Exception ex )
            {
                d = null;
                logger.Error( "PACMeasuringDevice " + di.ToString( ) + " could not be created " + ex.Message );
            }
            return d;
        }

        private DeviceModule CreateDeviceModule ( DriverInfo di )
        {
            DeviceModule m = null;
            try
            {
                // The module is always created as a NetworkDeviceModule, whichever driver
                // describes it.
                m = new NetworkDeviceModule( di.Name, di.Description, di );
            }
            catch ( Exception ex )
            {
                m = null;
                logger.Error( "DeviceModule " + di.ToString( ) + " could not be created " + ex.Message );
            }
            return m;
        }

    }
}
