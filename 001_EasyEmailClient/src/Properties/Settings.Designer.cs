namespace EasyEmailClient.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sender@mail.example")]
        public string EmailAddress
        {
            get
            {
                return ((string)(this["EmailAddress"]));
            }
            set
            {
                this["EmailAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("outgoing.mail.example")]
        public string SmtpHostOutgoing
        {
            get
            {
                return ((string)(this["SmtpHostOutgoing"]));
            }
            set
            {
                this["SmtpHostOutgoing"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("110")]
        public string SmtpPortIncoming
        {
            get
            {
                return ((string)(this["SmtpPortIncoming"]));
            }
            set
            {
                this["SmtpPortIncoming"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public string SmtpPortOutgoing
        {
            get
            {
                return ((string)(this["SmtpPortOutgoing"]));
            }
            set
            {
                this["SmtpPortOutgoing"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("incoming.mail.example")]
        public string SmtpHostIncoming
        {
            get
            {
                return ((string)(this["SmtpHostIncoming"]));
            }
            set
            {
                this["SmtpHostIncoming"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sample User")]
        public string Name
        {
            get
            {
                return ((string)(this["Name"]));
            }
            set
            {
                this["Name"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Nasa")]
        public string Organization
        {
            get
            {
                return ((string)(this["Organization"]));
            }
            set
            {
                this["Organization"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReplayAddress
        {
            get
            {
                return ((string)(this["ReplayAddress"]));
            }
            set
            {
                this["ReplayAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sender@mail.example")]
        public string EmailReportError
        {
            get
            {
                return ((string)(this["EmailReportError"]));
            }
            set
            {
                this["EmailReportError"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("data source=W:\\C_Sharp_Prac\\Autore\\EasyEmailClient\\bin\\Debug\\EasyEmail.db")]
        public string EasyEmailConnectionString
        {
            get
            {
                return ((string)(this["EasyEmailConnectionString"]));
            }
        }
    }
}
