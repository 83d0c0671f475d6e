//------------------------------------------------------------------------------
// Window positions kept per user. A stored NaN, the default, leaves a window at its own
// startup location.
//------------------------------------------------------------------------------

namespace TormeLia.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double AddAxisWindowLocationLeft {
            get {
                return ((double)(this["AddAxisWindowLocationLeft"]));
            }
            set {
                this["AddAxisWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double AddAxisWindowLocationTop {
            get {
                return ((double)(this["AddAxisWindowLocationTop"]));
            }
            set {
                this["AddAxisWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double AddButtonWindowLocationLeft {
            get {
                return ((double)(this["AddButtonWindowLocationLeft"]));
            }
            set {
                this["AddButtonWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double AddButtonWindowLocationTop {
            get {
                return ((double)(this["AddButtonWindowLocationTop"]));
            }
            set {
                this["AddButtonWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double ChangeAxisWindowLocationLeft {
            get {
                return ((double)(this["ChangeAxisWindowLocationLeft"]));
            }
            set {
                this["ChangeAxisWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double ChangeAxisWindowLocationTop {
            get {
                return ((double)(this["ChangeAxisWindowLocationTop"]));
            }
            set {
                this["ChangeAxisWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double ChangeButtonWindowLocationLeft {
            get {
                return ((double)(this["ChangeButtonWindowLocationLeft"]));
            }
            set {
                this["ChangeButtonWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double ChangeButtonWindowLocationTop {
            get {
                return ((double)(this["ChangeButtonWindowLocationTop"]));
            }
            set {
                this["ChangeButtonWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double ApplyTemplateWindowLocationLeft {
            get {
                return ((double)(this["ApplyTemplateWindowLocationLeft"]));
            }
            set {
                this["ApplyTemplateWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double ApplyTemplateWindowLocationTop {
            get {
                return ((double)(this["ApplyTemplateWindowLocationTop"]));
            }
            set {
                this["ApplyTemplateWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double DesktopFipWindowLocationLeft {
            get {
                return ((double)(this["DesktopFipWindowLocationLeft"]));
            }
            set {
                this["DesktopFipWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double DesktopFipWindowLocationTop {
            get {
                return ((double)(this["DesktopFipWindowLocationTop"]));
            }
            set {
                this["DesktopFipWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double EditScriptsWindowLocationLeft {
            get {
                return ((double)(this["EditScriptsWindowLocationLeft"]));
            }
            set {
                this["EditScriptsWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double EditScriptsWindowLocationTop {
            get {
                return ((double)(this["EditScriptsWindowLocationTop"]));
            }
            set {
                this["EditScriptsWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double EventObserverWindowLocationLeft {
            get {
                return ((double)(this["EventObserverWindowLocationLeft"]));
            }
            set {
                this["EventObserverWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double EventObserverWindowLocationTop {
            get {
                return ((double)(this["EventObserverWindowLocationTop"]));
            }
            set {
                this["EventObserverWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double EventTreeWindowLocationLeft {
            get {
                return ((double)(this["EventTreeWindowLocationLeft"]));
            }
            set {
                this["EventTreeWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double EventTreeWindowLocationTop {
            get {
                return ((double)(this["EventTreeWindowLocationTop"]));
            }
            set {
                this["EventTreeWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double VariableObserverWindowLocationLeft {
            get {
                return ((double)(this["VariableObserverWindowLocationLeft"]));
            }
            set {
                this["VariableObserverWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double VariableObserverWindowLocationTop {
            get {
                return ((double)(this["VariableObserverWindowLocationTop"]));
            }
            set {
                this["VariableObserverWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double VariableTreeWindowLocationLeft {
            get {
                return ((double)(this["VariableTreeWindowLocationLeft"]));
            }
            set {
                this["VariableTreeWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double VariableTreeWindowLocationTop {
            get {
                return ((double)(this["VariableTreeWindowLocationTop"]));
            }
            set {
                this["VariableTreeWindowLocationTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double WebFipWindowLocationLeft {
            get {
                return ((double)(this["WebFipWindowLocationLeft"]));
            }
            set {
                this["WebFipWindowLocationLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NaN")]
        public double WebFipWindowLocationTop {
            get {
                return ((double)(this["WebFipWindowLocationTop"]));
            }
            set {
                this["WebFipWindowLocationTop"] = value;
            }
        }
    }
}
