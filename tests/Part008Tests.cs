using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Siemens.Common.Localization;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part008Tests
    {
        [Fact]
        public void SwitchCultureLoadsTheCulturesStringsAndRaisesCultureChanged()
        {
            // A culture package: <path>\de-DE\*.dll holding a "LocalizedResources" resource.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string cultureDir = Path.Combine(dir, "de-DE");
            Directory.CreateDirectory(cultureDir);
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("LangDe"), AssemblyBuilderAccess.Save, cultureDir);
            ModuleBuilder mb = ab.DefineDynamicModule("LangDe", "LangDe.dll");
            mb.DefineResource("LangDe.LocalizedResources.resources", "").AddResource("TEXT_EXPORTLIST", @"Liste\nexportieren");
            ab.Save("LangDe.dll");

            CultureChangedEventArgs raised = null;
            OnCultureChangeDelegate handler = (sender, e) => raised = e;
            LocalizationManager.PathList.Add(dir);
            LocalizationManager.OnCultureChanged += handler;
            try
            {
                LocalizationManager.SwitchCulture("de-DE");
                Assert.Equal("Liste" + Environment.NewLine + "exportieren", LocalizationManager.GetString("TEXT_EXPORTLIST"));
                Assert.Equal("en-US", raised.OldCultureId);
                Assert.Equal("de-DE", raised.NewCultureId);
                Assert.Equal("Ok", LocalizationManager.GetString("$Ok"));

                // en-US has no package here, so the key itself comes back.
                LocalizationManager.SwitchCulture("en-US");
                Assert.Equal("TEXT_EXPORTLIST", LocalizationManager.GetString("TEXT_EXPORTLIST"));
            }
            finally
            {
                LocalizationManager.OnCultureChanged -= handler;
                LocalizationManager.PathList.Remove(dir);
                LocalizationManager.LoadResources();
            }
        }
    }
}
