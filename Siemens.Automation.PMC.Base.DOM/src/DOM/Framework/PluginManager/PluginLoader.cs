/*
 * Loads plugin assemblies either by name or by compiling a C# or VB.NET source file in memory, and
 * records every loaded assembly and all its types in two lists. The constructor creates a separate
 * "Plugins" AppDomain with shadow copying rooted at the plugin directory, while loading and
 * compiling use static Assembly and CodeDom calls. Type lookups and CreateInstance search only the
 * recorded lists. Errors from the most recent CreateAssembly call stay readable through
 * CompilerErrors, and Unload tears down the separate domain.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.CodeDom.Compiler;

namespace Siemens.Automation.PMC.Base.DOM.Framework.PluginManager
{
    public class PluginLoader
    {
        protected AppDomain appDomain;
        protected ArrayList typeList = new ArrayList();
        protected ArrayList assemblyList = new ArrayList();
        private CompilerErrorCollection compilerErrors = null;

        public PluginLoader(string pluginDirectory)
        {
            // setup sub appDomain
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationName = "Plugins";
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            // Takes the last folder name of the directory part, e.g. "root\app\plugins\" gives
            // "root\app\plugins" and then "plugins"; without the trailing separator,
            // "root\app\plugins" gives "root\app" and then "app".
            setup.PrivateBinPath =
                Path.GetDirectoryName(pluginDirectory).
                    Substring(Path.GetDirectoryName(pluginDirectory).
                                  LastIndexOf(Path.DirectorySeparatorChar) + 1);
            // Shadow copies are cached in a "cache" subfolder of the plugin directory.
            setup.CachePath = Path.Combine(pluginDirectory, "cache" + Path.DirectorySeparatorChar);
            setup.ShadowCopyFiles = "true"; // this is case sensitive	
            setup.ShadowCopyDirectories = pluginDirectory;
            appDomain = AppDomain.CreateDomain("Plugins", null, setup);
        }

        /// <summary>
        /// Only the file name without extension is used, e.g. "root\plugins\Foo.dll" loads "Foo"
        /// through normal assembly probing. If GetTypes throws, the assembly stays in assemblyList
        /// with none of its types recorded.
        /// </summary>
        public void LoadAssembly(string fullFileName)
        {
            Path.GetDirectoryName(fullFileName);
            string assemblyName = Path.GetFileNameWithoutExtension(fullFileName);
            Assembly assembly = Assembly.Load(assemblyName);
            assemblyList.Add(assembly);
            foreach (Type type in assembly.GetTypes())
            {
                typeList.Add(type);
            }
        }

        /// <summary>
        /// The extension match is case sensitive, so ".CS" or ".VB" is rejected. The errors from an
        /// earlier call are cleared first, so a successful compile leaves CompilerErrors null.
        /// </summary>
        public Assembly CreateAssembly(string filename, IList references)
        {
            // reset errors
            compilerErrors = null;

            string extension = Path.GetExtension(filename);
            CodeDomProvider compiler = null;
            switch (extension)
            {
                case ".cs":		// C#
                    compiler = new CSharpCodeProvider();
                    break;
                case ".vb":		// VB.NET
                    compiler = new VBCodeProvider();
                    break;
                default:
                    throw new InvalidOperationException(
                        "Script files must have a .cs, .vb, or .js extension, for C#, Visual Basic.NET, or JScript respectively.");
            }

            // Builds an optimized library in memory without debug information, so no output file
            // is written.
            CompilerParameters options = new CompilerParameters();
            options.CompilerOptions = "/target:library /optimize";
            options.GenerateExecutable = false;
            options.GenerateInMemory = true;
            options.IncludeDebugInformation = false;

            // mscorlib and System are always referenced; caller references are added only if not
            // already present, so duplicates are skipped.
            options.ReferencedAssemblies.Add("mscorlib.dll");
            options.ReferencedAssemblies.Add("System.dll");
            // allow the script compilation to reference assemblies
            foreach (string reference in references)
            {
                if (!options.ReferencedAssemblies.Contains(reference))
                {
                    options.ReferencedAssemblies.Add(reference);
                }
            }

            // compile the script
            CompilerResults results = compiler.CompileAssemblyFromFile(options, new string[] { filename });

            // Only real errors count; a script that yields only warnings is accepted.
            if (results.Errors.HasErrors)
            {
                // The full error collection is kept so callers can read it through CompilerErrors
                // after catching the exception.
                compilerErrors = results.Errors;
                throw (new Exception(
                    "Compiler error(s) encountered and saved to AssemblyFactory.CompilerErrors"));
            }
            else
            {
                Assembly assembly = results.CompiledAssembly;
                assemblyList.Add(assembly);
                foreach (Type type in assembly.GetTypes())
                {
                    typeList.Add(type);
                }

                return assembly;
            }
        }

        /// <summary>
        /// Call once: appDomain is null afterwards, and AppDomain.Unload throws
        /// ArgumentNullException for null.
        /// </summary>
        public void Unload()
        {
            AppDomain.Unload(appDomain);
            appDomain = null;
        }

        /// <summary>
        /// Full names of all recorded assemblies, in load order.
        /// </summary>
        public string[] Assemblies
        {
            get
            {
                ArrayList nameList = new ArrayList();
                foreach (Assembly assembly in assemblyList)
                {
                    nameList.Add(assembly.FullName);
                }
                return (string[])nameList.ToArray(typeof(string));
            }
        }

        public string[] Types
        {
            get
            {
                ArrayList nameList = new ArrayList();
                foreach (Type type in typeList)
                {
                    nameList.Add(type.FullName);
                }
                return (string[])nameList.ToArray(typeof(string));
            }
        }

        public CompilerErrorCollection CompilerErrors
        {
            get
            {
                return compilerErrors;
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the FullName of each recorded type.
        /// </summary>
        public bool ManagesType(string typeName)
        {
            return (GetTypeByName(typeName) != null);
        }

        private Type GetTypeByName(string typeName)
        {
            foreach (Type type in typeList)
            {
                if (type.FullName == typeName)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// The loop does not stop at the first hit, so when several recorded assemblies define the
        /// type name, the last one wins. The type is created with exact-case lookup and the given
        /// binding flags and constructor arguments. A result that is not a MarshalByRefObject
        /// becomes an ArgumentException.
        /// </summary>
        public MarshalByRefObject CreateInstance(string typeName, BindingFlags bindingFlags, object[] constructorParams)
        {
            // determine the owning assembly for the given type
            // issue here is that the type passed in as typeName may derive from a type within another Assembly
            // so this is not as simple as assemblyForType = Type.GetType(typeName).Assembly
            Assembly assemblyForType = null;
            foreach (Assembly assembly in assemblyList)
            {
                if (assembly.GetType(typeName) != null)
                {
                    assemblyForType = assembly;
                }
            }

            if (assemblyForType == null)
            {
                throw new InvalidOperationException("Could not find owning assembly for type " + typeName);
            }

            MarshalByRefObject instance;
            instance = assemblyForType.CreateInstance(
                typeName,
                false,
                bindingFlags,
                null,
                constructorParams,
                null,
                null) as MarshalByRefObject;

            if (instance == null)
            {
                throw new ArgumentException("typeName must specify a Type that derives from MarshalByRefObject");
            }
            else
            {
                return instance;
            }
        }
    }
}
