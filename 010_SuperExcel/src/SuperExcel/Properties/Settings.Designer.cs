using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace SuperExcel.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(SettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.ConnectionString), DebuggerNonUserCode, DefaultSettingValue("server=localhost;User Id=root;database=excel;Persist Security Info=True")]
        public string excelConnectionString
        {
            get
            {
                return (string)this["excelConnectionString"];
            }
        }
    }
}
