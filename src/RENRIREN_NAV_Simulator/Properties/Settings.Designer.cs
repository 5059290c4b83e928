namespace RENRIREN_NAV_Simulator.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool EtxStx
        {
            get
            {
                return ((bool)(this["EtxStx"]));
            }
            set
            {
                this["EtxStx"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bProtokoll
        {
            get
            {
                return ((bool)(this["bProtokoll"]));
            }
            set
            {
                this["bProtokoll"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c:\\")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string ProtokollPath
        {
            get
            {
                return ((string)(this["ProtokollPath"]));
            }
            set
            {
                this["ProtokollPath"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c:\\")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string LagerPath
        {
            get
            {
                return ((string)(this["LagerPath"]));
            }
            set
            {
                this["LagerPath"] = value;
            }
        }

        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte Saeule
        {
            get
            {
                return ((byte)(this["Saeule"]));
            }
            set
            {
                this["Saeule"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public byte Auftrag
        {
            get
            {
                return ((byte)(this["Auftrag"]));
            }
            set
            {
                this["Auftrag"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool bXXL
        {
            get
            {
                return ((bool)(this["bXXL"]));
            }
            set
            {
                this["bXXL"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bCO
        {
            get
            {
                return ((bool)(this["bCO"]));
            }
            set
            {
                this["bCO"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int Sprache
        {
            get
            {
                return ((int)(this["Sprache"]));
            }
            set
            {
                this["Sprache"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int nConnection
        {
            get
            {
                return ((int)(this["nConnection"]));
            }
            set
            {
                this["nConnection"] = value;
            }
        }
    }
}
