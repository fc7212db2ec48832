using System;
using System.Reflection;
using System.IO;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.Security.Principal;
using Siemens.Automation.PMC.Base.Math.PMCFormula;
using Siemens.Automation.PMC.Base.Math.Plugins;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using System.Text;
using log4net;

namespace Siemens.Automation.PMC.Base.Math {
    /// <summary>
    /// Process-wide singleton that compiles all formulas into one assembly file and runs it in a
    /// separate AppDomain, so the assembly can be unloaded and the file replaced on each Init.
    /// </summary>
    public class FormulaManager {

        protected AppDomain formulaManagerDomain = null;

        /// <summary>
        /// The proxy wih which the plugins can be completely accessed
        /// </summary>
        private CalculatorPluginManager calculator;

        /// <summary>
        /// Name of the plugin assembly name
        /// </summary>
        private static readonly string assemblyName = "FormulaManager";

        /// <summary>
        /// Name of the plugin assembly file name
        /// </summary>
        private static readonly string assemblyFileName = assemblyName + ".dll";

        /// <summary>
        /// One static lock guards the instance creation and every operation, so Init, Cleanup,
        /// IsValid and CalcByID on the singleton never run at the same time.
        /// </summary>
        private static readonly object SyncObj = new object();

        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        internal static string AssemblyDirectory;

        internal static string AssemblyFullPath;

        /// <summary>
        /// Volatile so the double-checked lock in Instance never hands out a reference before
        /// construction has finished.
        /// </summary>
        private static volatile Siemens.Automation.PMC.Base.Math.FormulaManager _instance;


        /// <summary>
        /// Static constructor
        /// </summary>
        static FormulaManager(){
             _instance = null;
            // Figure out where the plugin assembly is
            AssemblyDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            // get name of assembly itself
            AssemblyFullPath = Path.Combine(AssemblyDirectory, assemblyFileName);  
			logger.Info("AssemblyDirectory: " + AssemblyDirectory);
		    logger.Info("AssemblyFullPath: " + AssemblyFullPath);
        }

        private FormulaManager() {}

        public static Siemens.Automation.PMC.Base.Math.FormulaManager Instance {
            get {
                if (_instance == null) {
                    lock (SyncObj) {
                        if (_instance == null)
                            _instance = new Siemens.Automation.PMC.Base.Math.FormulaManager();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// The new domain gets unrestricted permissions through GetPermissionSet("Full"), so the
        /// domain separates loading but does not limit what the generated code may do.
        /// </summary>
        private void CreateAppDomain() {
		// create a new AppDomain
		logger.Info("Creating app domain");
            
        // setup the App Domain
        AppDomainSetup formulaManagerDomainSetup = new AppDomainSetup();
        // set the same base path
        formulaManagerDomainSetup.ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        // hardcoded otions for debug mode
        bool debugMode = false;
        // Constant false, so this shadow-copy block never runs.
        if (debugMode) {
            formulaManagerDomainSetup.ShadowCopyFiles = "true";
            formulaManagerDomainSetup.ShadowCopyDirectories = formulaManagerDomainSetup.ApplicationBase;

            string destDir = Path.Combine(formulaManagerDomainSetup.ApplicationBase, "Newtemp");
            if (!Directory.Exists(destDir)) {
                Directory.CreateDirectory(destDir);
            }
            formulaManagerDomainSetup.CachePath = destDir;
            formulaManagerDomainSetup.PrivateBinPath = formulaManagerDomainSetup.ApplicationBase;
        }

        // create the formula manager domain
            formulaManagerDomain = AppDomain.CreateDomain("FormulaManager_PlugInDomain", null, formulaManagerDomainSetup, FormulaManager.GetPermissionSet("Full"), null);
            logger.Info("Creating app domain successful with id: " + formulaManagerDomain.Id);
    }

        /// <summary>
        /// Unload the formula manager and the app domain
        /// </summary>
        private void UnloadAppDomainAndRemoveAssembly() {
            // release calculator
            if(this.calculator != null) {
                this.calculator = null;
            }

            // then unload app domain
            if(this.formulaManagerDomain != null) {
                logger.Info("Unloading appdomain with ID: " + this.formulaManagerDomain.Id + "...");
                AppDomain.Unload(this.formulaManagerDomain);
            }

			// Cleared even if no domain existed, so a repeated call is a no-op apart from the
			// delete.
			this.formulaManagerDomain = null;
            
            // remove old assembly
            try {
                logger.Info("Deleting assembly from disk: " + AssemblyFullPath);
                // File.Delete does not throw when the file is missing, so the first Init with no
                // file on disk succeeds.
                File.Delete(AssemblyFullPath);
                logger.Info("Deleting assembly successful.");
            }
            catch(System.IO.IOException ex) {
	            logger.Error("The File " + AssemblyFullPath + " is in use! Cannot remove formula assembly!");
                logger.Debug(ex);
                // Rethrown so Init stops before compiling over a locked file.
                throw;
            }
            catch(Exception) {
	            logger.Error("Could not remove " + AssemblyFullPath);
                throw;
            }
			logger.Info("Unloading appdomain successful");
        }

        /// <summary>
        /// Creates the instance of the plugin manager inside the new AppDomain
        /// and loads the plugin from the compiled assembly.
        /// </summary>
        /// <param name="qualifiedName">Qualified name of the assembly which shall be loaded</param>
        private void LoadAssembyIntoDomain(string qualifiedName)
        {
            // Failures are logged and swallowed; calculator then stays null and IsValid returns
            // false instead of Init throwing.
            try
            {
				logger.Info("Loading assembly into new AppDomain...");
	            // get the Type
	            Type t = typeof(CalculatorPluginManager);
	            // get domain dependent information
            	string assemblyName = t.Assembly.FullName;
	            string typeName = t.FullName;
                // create the calculator with the reference to the new AppDomain
                // instantiate a remote instance of plugin manager
                this.calculator = (CalculatorPluginManager)formulaManagerDomain.CreateInstanceAndUnwrap(assemblyName, typeName);
                // load the plugin manager
                this.calculator.LoadPlugIn(Formula.GENERATED_CLASSNAME + "," + qualifiedName);
                logger.Info("Loading assembly into new AppDomain successful.");
            } catch(Exception ex)
            {
                this.calculator = null;
                logger.Error("Loading assembly into new AppDomain FAILED.");
                logger.Debug(ex);
            }    
        }

        /// <summary>
        /// Returns if the formula manager is ok to calculate
        /// </summary>
        /// <returns>true if it is ok, false if formula manager is in 
        /// invalid state</returns>
        public bool IsValid() {
            // Reports only that the proxy exists, not that the formula ids the caller expects are
            // present.
            lock (SyncObj) {
                return this.calculator != null;
            }
        }

        public void Cleanup() {
            lock (SyncObj) {
                try {
                    this.UnloadAppDomainAndRemoveAssembly();
                } catch(Exception ex) {
                    logger.Error("Problem: " + ex);
                    logger.Debug(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Order matters: unload first to release the file, compile to the same path, then create a
        /// fresh domain and load. If compiling fails, the manager is left with no domain and no
        /// calculator.
        /// </summary>
        public void Init(Formula[] formulas) {
            lock (SyncObj) {
                try {
                    logger.Info("Initializing FormulaManager...");
                    UnloadAppDomainAndRemoveAssembly(); // remove all active formulas
                    string qualifiedName = CompileAssembly(FormulaManager.AssemblyFullPath, formulas); // compile new formulas
                    CreateAppDomain(); // create clean container for compiled formulas
                    LoadAssembyIntoDomain(qualifiedName);
                    logger.Info("Initializing FormulaManager successful.");
                } catch(Exception e) {
                    logger.Error("Initializing FormulaManager FAILED: " + e);
                    logger.Debug(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates a PermissionSet with the permissions for the specified trust level.
        /// </summary>
        /// <example>
        /// http://msdn.microsoft.com/en-us/library/bb397004(VS.80).aspx
        /// http://www.codeproject.com/cs/library/BakAppDomains.asp
        /// http://support.microsoft.com/default.aspx?scid=kb;en-us;829548
        /// </example>
        /// <returns>A PermissionSet object for use in the creation of restricted child appdomains.</returns>
        private static PermissionSet GetPermissionSet(string trustLevel) {

            // Unknown trust levels fall to an empty permission set; every branch then adds read
            // access to the application base.
            PermissionSet ps;
            switch(trustLevel) {
                case "Full":
                    ps = new PermissionSet(PermissionState.Unrestricted);
                    break;
                case "Intranet":
                    Evidence intranetEvidence = new Evidence(new object[] { new Zone(SecurityZone.Intranet) }, new object[0]);
                    ps = SecurityManager.ResolvePolicy(intranetEvidence);
                    break;
                case "Internet":
                    Evidence internetEvidence = new Evidence(new object[] { new Zone(SecurityZone.Internet) }, new object[0]);
                    ps = SecurityManager.ResolvePolicy(internetEvidence);
                    break;
                case "Custom":
                    ps = GetCustomPermissionSet();
                    break;
                default:
                    ps = new PermissionSet(PermissionState.None);
                    break;
            }

            // Give read spport to our directory
            string baseDir = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            ps.AddPermission(new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.PathDiscovery, baseDir));

            return ps;
        }

        /// <summary>
        /// Creates a custom permission set. Example code from http://msdn.microsoft.com/en-us/library/system.security.permissions.codeaccesspermission_class.aspx
        /// </summary>
        /// <returns>A custom PermissionSet.</returns>
        private static PermissionSet GetCustomPermissionSet() {
            PermissionSet ps = new PermissionSet(PermissionState.None);
            ps.AddPermission(new SecurityPermission(SecurityPermissionFlag.Execution));

            return ps;
        }

        /// <summary>
        /// Gets the strong name of an assembly, so that it can be added to the trust list.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns>The strong name of the assembly.</returns>
        private static StrongName GetStrongName(Assembly assembly) {
			// Strong names need a public key; for an unsigned assembly GetPublicKey gives no
			// usable key.
			AssemblyName n = assembly.GetName();
			byte[] key = n.GetPublicKey();      
			StrongNamePublicKeyBlob blob = new StrongNamePublicKeyBlob(key);
		
			return new StrongName(blob, n.Name, n.Version);
        }

        /// <summary>
        /// http://www.codeproject.com/cs/library/BakAppDomains.asp
        /// http://msdn.microsoft.com/en-us/library/microsoft.csharp.csharpcodeprovider.aspx
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="formulas"></param>
        /// <returns></returns>
        private string CompileAssembly(string filename, Formula[] formulas) {
            logger.Info("Compiling the code. Using " + filename + " as output");

            String siemensDataTypesDllPath = Path.Combine(FormulaManager.AssemblyDirectory, "Siemens.Automation.PMC.Base.Datatypes.dll");
                logger.Info("Compiling the code. Finding Siemens.Automation.PMC.Base.Datatypes.dll in " + siemensDataTypesDllPath);
            String siemensMathDllPath = Path.Combine(FormulaManager.AssemblyDirectory, "Siemens.Automation.PMC.Base.Math.dll");
            String siemensPluginManagerDllPath = Path.Combine(FormulaManager.AssemblyDirectory, "Siemens.Automation.PMC.Base.Math.PluginManager.dll"); 
            // note, we need access to Siemens.Automation.PMC.Base.Datatypes.dll
            // for declared types. once this dll is loaded into the
            // AppDomain these lines are not required.
            CodeDomProvider       comp = new CSharpCodeProvider();
            CompilerParameters    cp   = new CompilerParameters();

            cp.ReferencedAssemblies.Add("System.dll");
            cp.ReferencedAssemblies.Add("mscorlib.dll");
            cp.ReferencedAssemblies.Add(siemensDataTypesDllPath);
            cp.ReferencedAssemblies.Add(siemensMathDllPath);
            cp.ReferencedAssemblies.Add(siemensPluginManagerDllPath);
            cp.GenerateInMemory   = false;
            cp.OutputAssembly     = filename;
            // With Evidence null, the compiled assembly gets no extra evidence.
            cp.Evidence           = null;
            cp.CompilerOptions = "/optimize";

			CompilerResults cr =  comp.CompileAssemblyFromSource(cp,Formula.GenerateSourceCode(formulas));
            
            // Warnings are ignored; only errors stop loading, and the details go to the Debug log
            // only.
            if(cr.Errors.HasErrors) {
                logger.Debug(GetCompilerErrors(cr));
                throw new PMCException("Compilation failed. Check your formulas.");
            }

            logger.Info("Compiling the code successful.");
            return "FormulaManager, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null";
        }

        private static string GetCompilerErrors(CompilerResults cr) {
            if (!cr.Errors.HasErrors) {
                return "No errors.";
            }
            
            StringBuilder builder = new StringBuilder();
            builder.Append("Number of errors: ");
            builder.Append(cr.Errors.Count);
            builder.Append(System.Environment.NewLine);
            foreach(CompilerError err in cr.Errors) {
                builder.Append(err.Line.ToString());
                builder.Append(" - ");
                builder.Append(err.ErrorText);
                builder.Append(System.Environment.NewLine);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Throws NullReferenceException if Init has not succeeded, because calculator is then
        /// null; callers should check IsValid first.
        /// </summary>
        public double CalcByID(int index, double[] values) {
            lock (SyncObj) {
                try {
                    return this.calculator.CalcByID(index, values);
                } catch(UnknownFormulaException e) {
                    logger.Warn("Unknown formula: " + e);                    
                    throw;
                }
            }
        }
    }
}
