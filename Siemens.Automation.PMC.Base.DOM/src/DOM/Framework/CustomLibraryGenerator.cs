/*
 * Builds a fresh custom library and saves it. CreateCustomLibrary deletes any existing
 * CustomLibrary folder under the local application data path and makes sure that path exists. It
 * then constructs the library with a name localized to the current UI culture.
 * GenerateCustomLibrary saves the result through ProjectFactory. Creation or save failures are
 * logged and end in a null result.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	public class CustomLibraryGenerator
	{

		public static readonly string CUSTOMLIBNAME = "CustomLibrary";
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		protected CustomLibrary customLibrary;

		public static CustomLibrary Generate()
		{
			CustomLibraryGenerator cGen = new CustomLibraryGenerator();
			return cGen.GenerateCustomLibrary();

		}

		private CustomLibrary GenerateCustomLibrary()
		{
			customLibrary = CreateCustomLibrary();

			if (customLibrary == null)
			{
				return null;
			}

			try
			{
				// Reached only with a non-null library; a save exception is caught below and turns
				// into null.
				ProjectFactory.Instance(null).SaveProjectBase(customLibrary);
				logger.Info("CustomLibrary successfully saved. Press any key to exit the application");
			}
			catch (Exception exp)
			{
				logger.Error("CustomLibrary could not be saved :" + exp.Message + " Press any key to exit the application");
				return null;
			}
			return customLibrary;
		}

		protected CustomLibrary CreateCustomLibrary()
		{
			CustomLibrary cLib = null;
			String dir = ProjectFactory.GetLocalApplicationDataPath();

			// delete the CustomLibrary folder under the local application data folder, of the logged on user
			try
			{
				// Recursive delete; any failure, including a missing folder, is ignored.
				System.IO.Directory.Delete(dir + "\\" + CUSTOMLIBNAME, true);
			}
			catch (Exception)
			{
				// Deleting of the CustomLibrary folder failed, as the folder might not exist
				// Hence swallow the exception, so that the application continues
			}
			
			if (!System.IO.Directory.Exists(dir))
			{
				System.IO.Directory.CreateDirectory(dir);
			}

			try
			{
				logger.Info("Creating a custom library for SIMATIC powercontrol...");
                cLib = new CustomLibrary(Datatypes.Enums.ProductTypeEnum.eProductTypeSinamicsMotor, CUSTOMLIBNAME, "", dir);

				// set name based on culture
				ResourceText rText = new ResourceText("CustomLibraryName");
				// The display name follows the current thread's UI culture, not the invariant one.
				cLib.Name = rText.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture);
				
				logger.Info(cLib.ToString() + " is successfully created.");
			}
			catch (Exception exp)
			{
				logger.Fatal(exp.Message, exp);
			}

			return cLib;
		}

	}
}
